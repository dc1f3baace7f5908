/*
 * Reactive system triggered when an input entity gains a FingerSet component; its Execute leaves
 * the collected entities untouched.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    public class FingerSetSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger
        {
            get
            {
                return InputMatcher.FingerSet.OnEntityAdded();
            }
        }

        public void Execute(List<Entity> entities)
        {

        }
    }
}
