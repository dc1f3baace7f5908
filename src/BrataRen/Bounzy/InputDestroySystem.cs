/*
 * Destroys every entity that gains the InputDestroy flag, using the pool handed over through
 * SetPool. A flagged entity therefore lasts only until this system's next execution.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    public class InputDestroySystem : IReactiveSystem, ISetPool
    {
        Pool pool;

        public TriggerOnEvent trigger
        {
            get
            {
                return InputMatcher.InputDestroy.OnEntityAdded();
            }
        }

        public void Execute(List<Entity> entities)
        {
            foreach(Entity entity in entities)
                pool.DestroyEntity(entity);
        }

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }
    }
}
