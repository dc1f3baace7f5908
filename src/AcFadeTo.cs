/*
 * On start, every Graphic on the target and its active children begins a CrossFadeAlpha toward
 * m_end that ignores time scale, and Unity UI runs the fade itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class AcFadeTo : AcTimeAction
{
    protected float m_start;
    protected float m_end;

    public AcFadeTo(float duration, float a) : base(duration)
    {
        m_end = a;
    }

    public override void runWidthTarget(GameObject target)
    {
        base.runWidthTarget(target);

        Graphic[] imgs = target.GetComponentsInChildren<Graphic>();

        for (int i = 0; i < imgs.Length; i++)
        {
            imgs[i].CrossFadeAlpha(m_end, m_duration, true);
        }
    }

    /// <summary>
    /// Only advances the inherited timer, which decides when a queue may move on.
    /// </summary>
    protected override void updateAction()
    {
        base.updateAction();
    }
}
