/*
 * Reactive system triggered when an input entity gains a FingerHeldDown component; its Execute
 * leaves the collected entities untouched.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    public class FingerHeldDownSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger
        {
            get
            {
                return InputMatcher.FingerHeldDown.OnEntityAdded();
            }
        }

        public void Execute(List<Entity> entities)
        {

        }
    }
}
