/*
 * Turns mage animation request entities into animator triggers. When a request's name differs from
 * the last trigger fired, it resets the previous trigger and the new one, then sets the new one.
 * Every request entity is destroyed after handling, so each request fires once.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class MageAnimationSystem : IReactiveSystem, IInitializeSystem, ISetPool
    {
        string lastTrigger;

        Pool pool;

        public TriggerOnEvent trigger
        {
            get
            {
                return CommonMatcher.MageAnimation.OnEntityAdded();
            }
        }
        public void Execute(List<Entity> entities)
        {
            foreach (Entity entity in entities)
            {
                // A repeat of the last name is skipped, so the same trigger is never set twice in
                // a row. lastTrigger must be initialised by Initialize first.
                if (!lastTrigger.Equals(entity.mageAnimation.name))
                {
                    if (!lastTrigger.Equals(string.Empty))
                        MageController.GetMageAnimator().ResetTrigger(lastTrigger);
                    // Resetting before setting clears any pending copy of the same trigger, so it
                    // fires only once.
                    MageController.GetMageAnimator().ResetTrigger(entity.mageAnimation.name);
                    MageController.GetMageAnimator().SetTrigger(entity.mageAnimation.name);
                    lastTrigger = entity.mageAnimation.name;
                }
                pool.DestroyEntity(entity);
            }
        }

        public void Initialize()
        {
            lastTrigger = string.Empty;
        }

        public void SetPool(Pool pool)
        {
        this.pool = pool;
    }
    }
}
