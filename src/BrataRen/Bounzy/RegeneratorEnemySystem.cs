/*
 * Heals regenerator enemies each time the status becomes ENEMIES_ADVANCING: every live Enemy with
 * a Regenerator gains a share of its stored maximum health, never going above that maximum, and
 * its view shows the heal.
 */
using System.Collections.Generic;
using Entitas;
using Random = UnityEngine.Random;
using BrataRen.Framework.Services.AudioService;
using UnityEngine;

namespace BrataRen.Bounzy {

    [Game]
    public class RegeneratorComponent : IComponent {
        /// <summary>
        /// Maximum health the heal is capped at, and the base the ratio is applied to.
        /// </summary>
        public int health;
        public float regenerationRatio;
    }

    [Game]
    public class RegeneratorEnemyComponent : IComponent { }


    public class RegeneratorEnemySystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {

        Pool _pool;
        Group _enemies;

        public void Execute(List<Entity> entities) {

            if (_pool.gameStatus.value == GameStatus.ENEMIES_ADVANCING) {
                bool didSoundEffect = false;
                foreach (Entity entity in _enemies.GetEntities()) {
                    int maxHealth = entity.regenerator.health;
                    // Example: maximum 100, ratio 0.15 gives 15; at health 90 only 10 is missing,
                    // so 10 is healed; at full health nothing happens.
                    int healAmount = (int)(maxHealth * entity.regenerator.regenerationRatio);
                    int reducedHealth = maxHealth - entity.health.value;
                    int actualHealAmount = Mathf.Min(reducedHealth, healAmount);
                    if (actualHealAmount > 0) {
                        entity.view.controller.Animate("special");
                        ((EnemyViewController)entity.view.controller).SetHealText(actualHealAmount);
                        // The health component's value is raised directly.
                        entity.health.value += actualHealAmount;

                        // The healing sound plays once per pass, however many enemies heal.
                        if (!didSoundEffect) {
                            didSoundEffect = true;
                            IAudio audio = GameServices.GetAudioService();
                            audio.PlayEffect("darkhealing", 1, 1, false);
                        }
                    }
                }
            }

        }

        public void SetPool(Entitas.Pool pool) {

            _pool = pool;
            _enemies = pool.GetGroup(Matcher.AllOf(GameMatcher.Enemy,GameMatcher.Regenerator).NoneOf(GameMatcher.Dead));

        }

        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
    }
}
