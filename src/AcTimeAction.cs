/*
 * Shared clock for timed actions. Each update adds Time.deltaTime to m_delta, turns it into
 * m_percent, handles repeats and applies the optional ease. Subclasses call base.updateAction
 * first and then read m_percent.
 */
using UnityEngine;

public class AcTimeAction : AcAction
{
    protected float m_duration;

    protected float m_delta;
    protected float m_percent;
    protected AcEase.BaseEase m_Ease;

    private AcTimeAction()
    {
        this.m_duration = 0;
        this.m_delta = 0;
        this.m_percent = 0;

    }

    protected AcTimeAction(float duration)
    {
        this.m_duration = duration;
        // A zero duration becomes 0.0001 seconds, so computing the percent never divides by zero.
        if (this.m_duration == 0)
        {
            m_duration = 0.0001f;
        }
        this.m_delta = 0;
        this.m_percent = 0;
    }

    public AcTimeAction SetEase(AcEase.BaseEase e)
    {
        m_Ease = e;
        return this;
    }

    public override void recover()
    {
        base.recover();
        m_delta = 0;
        m_percent = 0;
    }

    protected override void updateAction()
    {
        base.updateAction();
        m_delta += Time.deltaTime;

        m_percent = m_duration == 0 ? 1 : m_delta / m_duration;

        // Something happened! We need to change the Percent;
        if (m_percent >= 1)
        {
            m_loops++;
            //finish
            if (m_loops == m_MaxLoops)
            {
                // On the last pass, percent is clamped to 1 so the target lands exactly on its end
                // value; m_delta is left at or above the duration, so finish turns true.
                m_percent = 1;
            }
            else
            {
                // A non-final pass carries leftover time into the next pass and skips whole
                // durations that a long frame covered. For example, with duration 1 and three
                // loops, a delta of 2.5 counts loops 1 and 2 and continues at percent 0.5.
                onRepeat();

                if (m_duration != 0)
                {
                    //1.Set Rest_Delta
                    m_delta -= m_duration;

                    //2.If Rest_Delta > duration, we need to do some new stuff
                    while (m_delta > m_duration)
                    {
                        m_loops++;

                        if (m_loops == m_MaxLoops)
                        {
                            m_percent = 1;
                            EasePercent();
                            return;
                        }
                        else
                        {
                            m_delta -= m_duration;
                        }
                    }

                    //3. Set Percent.
                    m_percent = m_delta / m_duration;
                }
            }


        }

        EasePercent();

    }

    private void EasePercent()
    {
        if (m_Ease != null)
            m_percent = m_Ease.ProcessPercent(m_percent);
    }
    protected virtual void onRepeat()
    {

    }

    public override bool finish()
    {
        return this.m_delta >= m_duration;
    }
}
