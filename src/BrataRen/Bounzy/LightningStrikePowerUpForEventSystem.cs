/*
 * Runs the lightning strike power-up as a frame-counted sequence and deals damage from the event
 * damage value. While nothing is animating, Execute polls for a LightningStrikePowerUp entity.
 * When it finds one, it destroys the entity, sets status to POWERUP, and snapshots and shuffles
 * the enemies present. Each enemy then passes through three stages, one bolt interval apart: a
 * bolt from the mage, a hit effect with the get-hit animation, then the damage. At the end frame,
 * pooled effects go back, WAITING_INPUT is restored and the power-up buttons are enabled; a game
 * END event returns live bolts early.
 */
using System;
using System.Collections.Generic;
using Entitas;
using BrataRen.Bounzy;
using BrataRen.Framework.Bridge;
using BrataRen.Framework.Context;
using BrataRen.Framework.Services.AudioService;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class LightningStrikePowerUpForEventSystem : IExecuteSystem, ISetPools, IInitializeSystem, ITearDownSystem
    {
        private Pool gamePool;
        private Pool commonPool;

        private int tick;
        /// <summary>
        /// Frame at which the sequence ends. It is replaced on each activation by 5 +
        /// tickBtwLightnigns * enemy count + 20.
        /// </summary>
        private int tickForAnimationEnd = 85;
        /// <summary>
        /// Frames between stages. Execute acts only on frames where tick is a multiple of this
        /// value.
        /// </summary>
        public int tickBtwLightnigns = 3;

        private GameData game;
        private Animator heroAnim;

        private GameObject lightning1;
        private GameObject lightning2;

        private bool isAnimating;
        /// <summary>
        /// Every bolt and hit effect shown during the sequence, handed back to the pool in one pass
        /// at the end.
        /// </summary>
        public List<GameObject> particles;
        public List<Entity> enemyList;

        /// <summary>
        /// The same effects, kept so OnEndGame can cancel their tweens and return them early.
        /// </summary>
        private List<GameObject> lightnings;
        private List<LTDescr> tweens;
        private bool cancelDelayedCalls;


        /// <summary>
        /// Write-only: each assignment appends the tween to tweens rather than replacing a value.
        /// </summary>
        private LTDescr Tweens { set { tweens.Add(value); } }


        public void Initialize()
        {

            particles = new List<GameObject>();
            game = (GameData)BrataRen.Framework.Context.Context.GetInstance().GetData("game_context", "game_data");
            // Needs an object tagged Hero in the scene. Without one the lookup gives null and
            // GetComponent throws.
            heroAnim = GameObject.FindGameObjectWithTag("Hero").GetComponent<Animator>();

            EventBridge<GameEvent>.AddListener(GameEvent.END, OnEndGame);
        }

        public void SetPools(Pools pools)
        {
            gamePool = pools.game;
            commonPool = pools.common;
        }

        public void Execute()
        {

            // Only one sequence runs at a time, because new power-up entities are looked for only
            // while idle.
            if (isAnimating)
            {
                tick++;

                // Resetting tick to 0 here makes the tick >= 5 block skip this frame. The hero's
                // attack flag is cleared ten frames earlier, in the branch below.
                if (tick == tickForAnimationEnd)
                {
                    if(gamePool.hasGameStatus)
                        gamePool.ReplaceGameStatus(GameStatus.WAITING_INPUT);
                    tick = 0;
                    isAnimating = false;

                    ReturnParticles();
                    UiUtils.EnablePowerUpButtons();
                }

                else if (tick == tickForAnimationEnd - 10)
                    FinishLightningStrikeAnimation();

                // Example with 3 frames apart and 4 enemies. Acting frames 6, 9, 12 give index 0,
                // 1, 2. Frame 6 bolts enemy 0; frame 9 bolts enemy 1 and shows the hit on enemy 0;
                // frame 12 also damages enemy 0. Frame 21 damages enemy 3, the last, and the
                // sequence ends at 37.
                if (tick >= 5)
                {
                    int index = (tick - 5) / tickBtwLightnigns;

                    if (index < enemyList.Count && tick % tickBtwLightnigns == 0)
                        AnimateBigLightningStrike(enemyList[index]);
                    if (index < enemyList.Count + 1 && tick % tickBtwLightnigns == 0 && index >= 1)
                        PerformLightningStrikeDamageAnimation(enemyList[index - 1]);

                    // Damage trails the bolt by two stages. The Count + 2 bound lets the last
                    // enemy still be damaged after its bolt and hit.
                    if (index < enemyList.Count + 2 && tick % tickBtwLightnigns == 0 && index >= 2)
                        PerformLightningStrike(enemyList[index - 2]);

                }

            }
            else
                DestroyLightningStrikes();



        }

        private void DestroyLightningStrikes()
        {
            var entities = gamePool.GetGroup(GameMatcher.LightningStrikePowerUp).GetEntities();

            // The lists are rebuilt only on activation, so an idle frame leaves the last
            // sequence's effects reachable by OnEndGame.
            if (entities.Length > 0)
            {
                tweens = new List<LTDescr>();
                lightnings = new List<GameObject>();
                cancelDelayedCalls = false;
            }

            // If several entities are found in one frame, each is destroyed. Each pass rebuilds
            // the enemy list and end frame, so the last pass wins, and each pass plays the sound.
            foreach (var entity in entities)
            {


                gamePool.ReplaceGameStatus(GameStatus.POWERUP);

                isAnimating = true;
                gamePool.DestroyEntity(entity);



                enemyList = new List<Entity>(gamePool.GetGroup(GameMatcher.Enemy).GetEntities());

                Util.Shuffle<Entity>(enemyList);



                // Example: 4 enemies at 3 frames apart gives 5 + 12 + 20 = 37, which is 16 frames
                // after the last damage. With no enemies the sequence still lasts 25 frames.
                tickForAnimationEnd = 5 + tickBtwLightnigns * enemyList.Count + 20;

                GameServices.GetAudioService().PlayEffect("lightningstrike", 1, 1, false);
            }
        }

        private void AnimateBigLightningStrike(Entity enemy)
        {
            GameObject tempObject = ObjectPool.GetInstance().GetObject("lightning3");

            Vector3 magePosition = new Vector3(commonPool.magePosition.position.x - 0.6f, commonPool.magePosition.position.y + 1.7f, 15f);

            Vector3 enemyPos = enemy.view.controller.position;

            particles.Add(tempObject);
            tempObject.transform.position = new Vector3(0, 0, 0) + (magePosition + enemyPos) / 2;

            // Scale grows by 1 per 8.5 units of distance. A target 8.5 away gives (0.7, 1, 1) once
            // the width is cut to 70 percent.
            Vector3 size = Vector3.one / 8.5f * Vector3.Magnitude(magePosition - enemy.view.controller.position);
            tempObject.transform.localScale = new Vector3(size.x * 7 / 10, size.y, size.z);

            // Atan2 gives the origin-to-enemy angle in degrees. Subtracting 90 turns the sprite's
            // up axis onto that line, so an enemy straight above gives 0.
            tempObject.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(enemyPos.y - magePosition.y, enemyPos.x - magePosition.x) * 180.0f / 3.14159f - 90);
            tempObject.SetActive(true);

            lightnings.Add(tempObject);
        }

        private void PerformLightningStrikeDamageAnimation(Entity enemy)
        {

            GameObject tempObject = ObjectPool.GetInstance().GetObject("lightning4");

            tempObject.transform.position = enemy.view.controller.position;

            Vector3 size;

            // Enemies of type superstrong get a hit effect twice as large.
            if (enemy.enemy.data.type.Equals("superstrong"))
                size = Vector3.one * 2.8f;
            else
                size = Vector3.one * 1.4f;

            tempObject.transform.localScale = size;

            tempObject.gameObject.SetActive(true);

            enemy.view.controller.gameObject.GetComponent<EnemyViewController>().Animate("gethit");

            particles.Add(tempObject);
            lightnings.Add(tempObject);
        }

        private void PerformLightningStrike(Entity enemy)
        {
            enemy.health.ApplyDamage(new Damage(StageUtils.GetLightningStrikeDamageForEvent(), 1));
        }

        private void FinishLightningStrikeAnimation()
        {
            heroAnim.SetBool("Attack", false);
        }

        private void ReturnParticles()
        {
            foreach (GameObject particle in particles)
                ObjectPool.GetInstance().ReturnObject(particle);

            particles.Clear();
        }

        /// <summary>
        /// Cancels LeanTween tweens on each shown effect and returns it to the pool. The null check
        /// covers END arriving before any activation.
        /// </summary>
        public void OnEndGame(Dictionary<string, object> data)
        {
            cancelDelayedCalls = true;

            if (lightnings != null)
            {
                for (int i = 0; i < lightnings.Count; i++)
                {
                    LeanTween.cancel(lightnings[i]);
                    ObjectPool.GetInstance().ReturnObject(lightnings[i]);
                }
                lightnings.Clear();
            }
        }

        public void TearDown()
        {

            EventBridge<GameEvent>.RemoveListener(GameEvent.END, OnEndGame);
        }
    }
}
