/*
 * Applies each enemy's health bar color once it holds View, Enemy and EnemyHealthBarColor, passing
 * the color to the EnemyViewController on the view's object.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy {
    [Game]
    public class EnemyHealthBarColorComponent : IComponent {
        public Color value;
    }

    public class EnemyHealthBarColorSystem : IReactiveSystem, IReactiveExecuteSystem {

        public TriggerOnEvent trigger { get { return Matcher.AllOf(GameMatcher.View, GameMatcher.Enemy, GameMatcher.EnemyHealthBarColor).OnEntityAdded(); } }

        public void Execute(List<Entity> entities) {
            foreach (Entity entity in entities) {
                // The controller is looked up on the view's root object itself, not on its
                // children.
                entity.view.controller.gameObject.GetComponent<EnemyViewController>().SetHealthBarColor(entity.enemyHealthBarColor.value);
            }
        }
    }
}
