/*
 * Reactive system triggered when an input entity gains a FingerDown component; its Execute leaves
 * the collected entities untouched.
 */
using System.Collections.Generic;
using Entitas;


namespace BrataRen.Bounzy
{
    public class FingerDownSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger
        {
            get
            {
                return InputMatcher.FingerDown.OnEntityAdded();
            }
        }

        public void Execute(List<Entity> entities)
        {

        }
    }
}
