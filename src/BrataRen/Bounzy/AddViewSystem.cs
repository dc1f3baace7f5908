/*
 * Turns each entity that gains a Prefab component into a pooled view object. Execute fetches the
 * object by prefab name, parents it under the container built in Initialize and applies any Scale.
 * It then links the object to the entity, stores its controller as the View component and hides
 * it. Initialize must run before Execute so the container exists. TearDown resets every viewed
 * entity's controller and hands its object back to the object pool.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class AddViewSystem : IReactiveSystem, IInitializeSystem, ITearDownSystem, ISetPool
    {
        public Transform _container;
		private Pool pool;

        public TriggerOnEvent trigger {
            get {
                return GameMatcher.Prefab.OnEntityAdded();
            }
        }

		public void SetPool (Pool pool)
		{
			this.pool = pool;
		}

        public void Initialize() {
            _container = new GameObject("Game Views").transform;
        }

        public void Execute (List<Entity> entities) {
            foreach(Entity entity in entities) {
                GameObject viewGO = ObjectPool.GetInstance().GetObject(entity.prefab.name);
                // Passing false for worldPositionStays keeps the pooled object's local transform
                // instead of adjusting it to the container.
                viewGO.transform.SetParent(_container, false);

                if (entity.hasScale) {
                    viewGO.transform.localScale = entity.scale.value;
                }

                viewGO.Link(entity, pool);
                entity.AddView(viewGO.GetComponent<IViewController>());

                if (entity.isShield) {
                    if (entity.hasView && entity.hasEnemy) {
                        entity.view.controller.gameObject.GetComponent<EnemyViewController>().AddShield();
                    }
                }

                entity.view.controller.Show(false);
            }
        }

        public void TearDown() {
            foreach(Entity entity in pool.GetGroup(GameMatcher.View).GetEntities()) {
                entity.view.controller.Reset();
                ObjectPool.GetInstance().ReturnObject(entity.view.controller.gameObject);
            }
        }
    }
}
