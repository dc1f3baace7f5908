/*
 * Runs child actions one after another on the queue's own target. Starting the queue starts the
 * first child, and each update drives only the current child. When that child reports finish, it
 * is recovered and the next child is started. After the last child a loop is counted, and the
 * queue finishes when the count equals m_MaxLoops; otherwise it restarts from the first child.
 */
using System.Collections.Generic;
using UnityEngine;

public class AcQueue : AcAction
{

    protected bool m_finish;
    protected int m_index;
    protected List<AcAction> m_actions;

    public AcQueue()
    {
        this.m_finish = false;
        this.m_index = 0;
        this.m_actions = new List<AcAction>();
    }

    public int ActionCount {
        get { return this.m_actions.Count; }
    }

    public void addAction(AcAction action)
    {
        this.m_actions.Add(action);
    }

    /// <summary>
    /// Resets every child together with the queue, so the whole sequence can start again from the
    /// first child.
    /// </summary>
    public override void recover()
    {
        foreach (AcAction ac in m_actions)
        {
            ac.recover();
        }
        this.m_finish = false;
        this.m_index = 0;
        this.m_loops = 0;
    }

    public override void runWidthTarget(GameObject target)
    {
        base.runWidthTarget(target);

        if (this.m_actions.Count > 0) {
            this.m_finish = false;
            this.m_index = 0;
            this.m_actions[m_index].runWidthTarget(target);
        }
        else
        {
            // An empty queue is finished as soon as it starts.
            m_finish = true;
        }
    }

    protected override void updateAction()
    {
        base.updateAction();

        if (!this.m_finish) {
            this.m_actions[m_index].update();
            // when some action finished
            if (this.m_actions[m_index].finish())
            {
                //recover some action;
                this.m_actions[m_index].recover();

                this.m_index++;
                // if the index out of range && loop is end
                if (this.m_index >= this.m_actions.Count)
                {
                    this.m_loops++;
                    //Finish if the Loop is end.
                    if (m_loops == m_MaxLoops)
                    {
                        this.m_finish = true;
                        return;
                    }
                    //Or from zero.
                    this.m_index = 0;
                }

                // The next child starts during this frame but first advances on the following
                // update.
                this.m_actions[m_index].runWidthTarget(this.m_target);
            }
        }
    }

    protected virtual void onRepeat()
    {

    }

    public override bool finish()
    {
        return this.m_finish;
    }
}
