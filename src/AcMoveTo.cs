/*
 * Moves the target to an absolute position over the duration, interpolating from the position read
 * at start. UI objects use anchoredPosition x and y; other objects use localPosition including z.
 */
using UnityEngine;

public class AcMoveTo : AcTimeAction
{

    protected Transform m_T;
    protected RectTransform m_RT;
    protected float m_startX;
    protected float m_startY;
    protected float m_startZ;

    protected float m_endX;
    protected float m_endY;
    protected float m_endZ;
    protected bool m_b2D = true;

    public AcMoveTo(float duration, float x, float y, float z = 0) : base(duration)
    {
        this.m_endX = x;
        this.m_endY = y;
        this.m_endZ = z;
    }
    public AcMoveTo(float duration, Vector3 pos) : base(duration)
    {
        this.m_endX = pos.x;
        this.m_endY = pos.y;
        this.m_endZ = pos.z;
    }
    public override void runWidthTarget(GameObject target)
    {
        base.runWidthTarget(target);

        // Start values are captured here, so starting the action again, as a looping queue does,
        // moves it from wherever the object is at that moment.
        this.m_RT = target.GetComponent<RectTransform>();
        if (m_RT != null)
        {
            m_b2D = true;
            m_startX = m_RT.anchoredPosition.x;
            m_startY = m_RT.anchoredPosition.y;
            m_startZ = 0.0f;
        }
        else
        {
            m_T = target.GetComponent<Transform>();
            m_startX = m_T.localPosition.x;
            m_startY = m_T.localPosition.y;
            m_startZ = m_T.localPosition.z;
            m_b2D = false;
        }
  
    }

    protected override void updateAction()
    {
        base.updateAction();
        if (m_b2D)
        {
            // Linear blend by the eased percent: start 0, end 100 and percent 0.25 give 25. A back
            // or elastic ease pushes percent past 1 and the object past the end.
            m_RT.anchoredPosition = new Vector2(m_startX + m_percent * (m_endX - m_startX),
                                                m_startY + m_percent * (m_endY - m_startY));
        }
        else
        {
            m_T.localPosition = new Vector3(m_startX + m_percent * (m_endX - m_startX),
                                            m_startY + m_percent * (m_endY - m_startY),
                                            m_startZ + m_percent * (m_endZ - m_startZ));
        }
    }
}
