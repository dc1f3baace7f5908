/*
 * Tints enemy views once an entity holds View, Enemy and Color together: the first Painter found
 * on its view object or its children paints the stored color, and views without a Painter are left
 * as they are.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy {
    [Game]
    public class ColorComponent : IComponent {
        public Color value;
    }

    public class EnemyColorSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {

        Pool pool;

        public TriggerOnEvent trigger { get { return Matcher.AllOf(GameMatcher.View, GameMatcher.Enemy, GameMatcher.Color).OnEntityAdded(); } }

        public void SetPool(Pool pool) {
            // Stores the shared game pool rather than the argument.
            this.pool = Pools.sharedInstance.game;
        }

        public void Execute(List<Entity> entities) {
            foreach (Entity entity in entities) {
                Painter painter = entity.view.controller.gameObject.GetComponentInChildren<Painter>();
                if(painter != null) {
                    painter.Paint(entity.color.value);
                }
            }
        }
    }
}
