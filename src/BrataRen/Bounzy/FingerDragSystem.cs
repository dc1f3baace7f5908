/*
 * Reactive system triggered when an input entity gains a FingerDrag component; its Execute leaves
 * the collected entities untouched.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    public class FingerDragSystem : IReactiveSystem
    {
        public TriggerOnEvent trigger
        {
            get
            {
                return InputMatcher.FingerDrag.OnEntityAdded();
            }
        }

        public void Execute(List<Entity> entities)
        {

        }
    }
}
