/*
 * Reactive system triggered when an input entity gains a FingerSwipe component; its Execute leaves
 * the collected entities untouched.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    public class FingerSwipeSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger
        {
            get
            {
                return InputMatcher.FingerSwipe.OnEntityAdded();
            }
        }

        public void Execute(List<Entity> entities)
        {

        }
    }
}
