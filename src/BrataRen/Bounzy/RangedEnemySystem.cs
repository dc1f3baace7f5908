/*
 * Makes ranged enemies fire when the status becomes ENEMIES_ATTACK_OVER. Each live RangedEnemy
 * whose origin row is above 1 plays an attack animation and launches a pooled fireball that grows
 * in place, then drops to the wall, where it damages the commander and plays a wall-hit effect.
 * Pending damage is added to a running total at launch and taken off on impact. Fireballs in
 * flight are tracked so TearDown can return them to the object pool, and a fireball no longer
 * tracked deals no damage when its tween completes.
 */
using Entitas;
using System;
using UnityEngine;
using BrataRen.Framework.Services.AudioService;
using System.Collections.Generic;
using TMPro;

namespace BrataRen.Bounzy {
    [Game]
    public class RangedComponent : IComponent { }

    [Game]
    public class RangedEnemyComponent : IComponent { }

    public class RangedEnemySystem : IReactiveSystem, ISetPool, ITearDownSystem, IReactiveExecuteSystem {

        Pool _pool;
        Group _enemies;
        /// <summary>
        /// Fireballs still in flight; membership decides whether an arriving fireball still hits.
        /// </summary>
        List<GameObject> _fireballs = new List<GameObject>();

        public void Execute(List<Entity> entities) {

            if (_pool.gameStatus.value == GameStatus.ENEMIES_ATTACK_OVER) {
                foreach (Entity enemy in _enemies.GetEntities()) {
                    // Enemies at origin rows 0 and 1 do not fire.
                    if (enemy.node.origin.y > 1) {
                        RangeAttack(enemy);
                    }
                }
            }

        }

        void RangeAttack(Entity entity) {

            entity.view.controller.Animate("attack");
            GameObject fireball = ObjectPool.GetInstance().GetObject("Fire");
            fireball.transform.position = entity.view.controller.position;
            // Starts invisible at the enemy and is scaled up after 0.3 s over 0.6 s.
            fireball.transform.localScale = Vector3.zero;
            fireball.SetActive(true);
            _fireballs.Add(fireball);

            IAudio audio = GameServices.GetAudioService();
            audio.PlayEffect("enemyfire", 1, 1, false);

            Damage dmg = new Damage(entity.enemy.data.damage, 0);
            StageUtils.AddRangedEnemyDamageToHappen(dmg.value);

            Vector3 slotPos = GridSystem.GetWorldGridPosition(entity.node.indices);
            // Point on the wall line under the enemy's column, used for the damage text.
            Vector3 horizontalPos = new Vector3(slotPos.x, -9f, 0);

            Util.DelayedCall(0.3f, delegate {
                LeanTween.scale(fireball, Vector3.one, 0.6f);
            });
            Util.DelayedCall(0.6f, delegate {
                // The drop starts at 0.6 s and lasts 1 s, so impact comes about 1.6 s after
                // launch.
                LeanTween.moveY(fireball, -9.2f, 1f).setEase(LeanTweenType.easeInQuad).setOnComplete(() => {
                    if (_fireballs.Contains(fireball)) {
                        // Without a commander the fireball is only returned to the pool, with no
                        // damage.
                        if (this._pool.isCommander) {
                            FloatingTextManager.CreateFloatingText("-" + dmg.value, horizontalPos, 0.75f, 160, 1.5f, new Vector2(350, 200), Color.red, null, 100, TextAlignmentOptions.Center);
                            this._pool.commanderEntity.health.ApplyDamage(dmg);
                            StageUtils.GiveDamageWithEnemies("projectile", dmg.value);
                            EnemyHitsWallAnimation(fireball.transform.position);
                            StageUtils.AddRangedEnemyDamageToHappen(dmg.value * -1);
                        }
                        _fireballs.Remove(fireball);
                        ObjectPool.GetInstance().ReturnObject(fireball);
                    }
                });
            });

        }

        void EnemyHitsWallAnimation(Vector3 pos) {

            GameObject particleEffect = ObjectPool.GetInstance().GetObject("enemy_hit_wall_particle");

            IAudio audio = GameServices.GetAudioService();
            audio.PlayEffect("walldamage", 1, 1, false);
            particleEffect.transform.localScale = Vector3.one;
            float lifeTime = particleEffect.GetComponent<ParticleSystem>().main.duration;
            // Subtracting a negative offset puts the effect 1.2 units above the impact point.
            particleEffect.transform.position = pos - new Vector3(0, -1.2f, 0);
            particleEffect.transform.localEulerAngles = new Vector3(0, 0, 0);
            particleEffect.SetActive(true);

            // The effect returns to the pool after its particle system's main duration.
            Util.DelayedCall(lifeTime, delegate {
                ObjectPool.GetInstance().ReturnObject(particleEffect);
            });
        }

        public void SetPool(Pool pool) {

            _pool = pool;
            _enemies = pool.GetGroup(Matcher.AllOf(GameMatcher.RangedEnemy).NoneOf(GameMatcher.Dead));

        }

        public void TearDown() {
            if (_fireballs != null && _fireballs.Count > 0) {
                _fireballs.ForEach(delegate (GameObject f) {
                    ObjectPool.GetInstance().ReturnObject(f);
                });
                _fireballs.Clear();
                _fireballs = new List<GameObject>();
            }
        }

        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
    }
}
