/*
 * Rotates the target to absolute Euler angles over the duration, interpolating each axis from the
 * angles read at start.
 */
using UnityEngine;
public class AcRotateTo : AcTimeAction
{

    protected Transform m_tragetTransform;

    protected float m_startX;
    protected float m_startY;
    protected float m_startZ;

    protected float m_endX;
    protected float m_endY;
    protected float m_endZ;

    public AcRotateTo(float duration, float x, float y, float z) : base(duration)
    {
        this.m_endX = x;
        this.m_endY = y;
        this.m_endZ = z;
    }

    public override void runWidthTarget(GameObject target)
    {
        base.runWidthTarget(target);

        this.m_tragetTransform = target.GetComponent<Transform>();
        this.m_startX = m_tragetTransform.localEulerAngles.x;
        // localEulerAngles comes back in 0..360, so when the target is below 180, a start above
        // 180 is lowered by 360 to keep the turn short. For example, start 350 and end 10 become
        // -10 to 10, a 20-degree turn instead of 340.
        if (m_endX < 180)
        {
            m_startX = m_startX > 180 ? m_startX - 360 : m_startX;
        }
        this.m_startY = m_tragetTransform.localEulerAngles.y;
        if (m_endY < 180)
        {
            m_startY = m_startY > 180 ? m_startY - 360 : m_startY;
        }
        this.m_startZ = m_tragetTransform.localEulerAngles.z;
        if (m_endZ < 180)
        {
            m_startZ = m_startZ > 180 ? m_startZ - 360 : m_startZ;
        }
    }

    protected override void updateAction()
    {
        base.updateAction();

        m_tragetTransform.localRotation
            = Quaternion.Euler(m_startX + m_percent * (m_endX - m_startX), m_startY + m_percent * (m_endY - m_startY), m_startZ + m_percent * (m_endZ - m_startZ));
    }
}
