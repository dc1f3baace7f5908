/*
 * On start, each Graphic on the target and its active children begins a Unity UI CrossFadeColor to
 * m_end over m_duration, including alpha and ignoring time scale; the inherited timer only decides
 * finish.
 */
using UnityEngine;
using UnityEngine.UI;

public class AcColorTo : AcTimeAction
{

    protected Color m_start;
    protected Color m_end;


    public AcColorTo(float duration, Color a) : base(duration)
    {
        this.m_end = a;
    }

    public override void runWidthTarget(GameObject target)
    {
        base.runWidthTarget(target);

        Graphic[] imgs = target.GetComponentsInChildren<Graphic>();

        for (int i = 0; i < imgs.Length; i++)
        {
            imgs[i].CrossFadeColor(m_end, m_duration, true, true);
        }
    }
}
