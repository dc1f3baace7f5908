/*
 * Base of a frame-driven action system. runWidthTarget binds an action to a GameObject, then
 * update is called once per frame and forwards to updateAction only while Active. Owners poll
 * finish to know when to move on, and subclasses override these hooks and call the base versions
 * first.
 */
using UnityEngine;


public class AcAction
{
    public int actionTag;
    protected GameObject m_target;
    protected UIBaseItem m_item;

    /// <summary>
    /// Counts the passes completed so far; the timed and queue subclasses increment it and stop
    /// once it equals m_MaxLoops.
    /// </summary>
    protected int m_loops;
    protected bool m_active = true;

    //@Brief Control if the ActionTimeInterval will repeat some times.
    protected int m_MaxLoops = 1;


    public AcAction()
    {
        this.m_MaxLoops = 1;
        this.m_loops = 0;
    }

    //! this action can repeat
    public AcAction setRepeat(int times)
    {
        this.m_MaxLoops = times;
        m_loops = 0;
        return this;
    }

    public bool Active
    {
        get { return m_active; }
        set { this.m_active = value; }
    }

    public virtual void runWidthTarget(GameObject target)
    {
        m_target = target;
        m_item = m_target.GetComponent<UIBaseItem>();
    }

    public void update()
    {
        if (!m_active)
        {
            return;
        }

        updateAction();
    }

    protected virtual void updateAction()
    {
            
    }
    public virtual void recover()
    {
        this.m_loops = 0;
    }

    public virtual bool finish()
    {
        return false;
    }
        
    /// <summary>
    /// Builds a two-step AcQueue that scales around normal with z fixed at 1. Tag 1 goes to
    /// (x+offset, y-offset) and then (x-offset, y+offset); any other tag runs the reverse order.
    /// For example, normal (1,1) with offset 0.05 and tag 1 gives (1.05,0.95) and then (0.95,1.05).
    /// </summary>
    public static AcAction createBSAction(Vector3 normal, int tag, float offset = 0.05f, float time = 1f)
    {
        AcQueue bs = new AcQueue();
        if (tag == 1)
        {
            bs.addAction(new AcScaleTo(time, normal.x + offset, normal.y - offset, 1f));
            bs.addAction(new AcScaleTo(time, normal.x - offset, normal.y + offset, 1f));
        }
        else
        {
            bs.addAction(new AcScaleTo(time, normal.x - offset, normal.y + offset, 1f));
            bs.addAction(new AcScaleTo(time, normal.x + offset, normal.y - offset, 1f));
        }
        return bs;
    }

}
