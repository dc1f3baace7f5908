/*
 * Reactive system triggered when an input entity gains a FingerHeldUp component; its Execute
 * leaves the collected entities untouched.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    public class FingerHeldUpSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger
        {
            get
            {
                return InputMatcher.FingerHeldUp.OnEntityAdded();
            }
        }

        public void Execute(List<Entity> entities)
        {

        }
    }
}
