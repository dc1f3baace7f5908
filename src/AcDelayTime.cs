/*
 * Changes nothing and only lets its duration elapse, so in a queue it holds back the next action.
 */
using UnityEngine;

public class AcDelayTime : AcTimeAction
{
    public AcDelayTime(float duration)
        : base(duration)
    {
    }
}
