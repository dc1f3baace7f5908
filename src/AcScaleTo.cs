/*
 * Scales the target to an absolute localScale over the duration, blending each axis from the scale
 * read at start; z defaults to 1.
 */
using UnityEngine;

public class AcScaleTo : AcTimeAction
{

    protected Transform m_tragetTransform;


    protected float m_startX;
    protected float m_startY;
    protected float m_startZ;

    protected float m_endX;
    protected float m_endY;
    protected float m_endZ;

    public AcScaleTo(float duration, float x,float y,float z = 1.0f) : base(duration)
    {
        this.m_endX = x;
        this.m_endY = y;
        this.m_endZ = z;
    }

    public override void runWidthTarget(GameObject target)
    {
        base.runWidthTarget(target);
        this.m_tragetTransform = target.GetComponent<Transform>();
        this.m_startX = m_tragetTransform.localScale.x;
        this.m_startY = m_tragetTransform.localScale.y;
        this.m_startZ = m_tragetTransform.localScale.z;
    }

    protected override void updateAction()
    {
        base.updateAction();

        // Linear blend by the eased percent: start 1, end 2 and percent 0.5 give 1.5. Start values
        // are re-read each time the action is started, as a looping queue does.
        m_tragetTransform.localScale = new Vector3(m_startX+m_percent*(m_endX - m_startX),
                                                   m_startY+m_percent*(m_endY - m_startY),
                                                   m_startZ+m_percent*(m_endZ - m_startZ));
    }
}
