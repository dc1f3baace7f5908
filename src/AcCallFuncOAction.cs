/*
 * Instant action: starting it calls the stored callback, if any, with the target, and finish is
 * always true, so a queue moves past it on its first update.
 */
using System;
using UnityEngine;


public class AcCallFuncOAction : AcAction
{
    System.Action<GameObject> m_func;

    public AcCallFuncOAction(System.Action<GameObject> ac)
    {
        this.m_func = ac;
    }

    public override void runWidthTarget(GameObject target)
    {
        base.runWidthTarget(target);

        if (m_func != null)
        {
            m_func(target);

        }
    }

    public override bool finish()
    {
        return true;
    }
}
