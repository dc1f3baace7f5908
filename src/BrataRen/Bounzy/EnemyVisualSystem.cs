/*
 * Dresses an enemy view once the entity holds View, Enemy and EnemyVisual: the view's
 * EnemyViewController gets the visual key and the enemy data, and the entity is then offered to
 * the game manager's unhit check.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy {
    [Game]
    public class EnemyVisualComponent : IComponent {
        /// <summary>
        /// Visual key chosen when the enemy is created; the type field is not read by this system.
        /// </summary>
        public string key;
        public string type;
    }

    public class EnemyVisualSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {

        Pool pool;

        public TriggerOnEvent trigger { get { return Matcher.AllOf(GameMatcher.View, GameMatcher.Enemy, GameMatcher.EnemyVisual).OnEntityAdded(); } }

        public void SetPool(Pool pool) {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities) {
            foreach (Entity entity in entities) {
                EnemyViewController controller = entity.view.controller.gameObject.GetComponent<EnemyViewController>();
                if (controller != null) {
                    controller.SetVisual(entity.enemyVisual.key,entity.enemy.data);
                    GameManager.Instance.CheckAddUnhitUser(entity);
                }
            }
        }
    }
}
