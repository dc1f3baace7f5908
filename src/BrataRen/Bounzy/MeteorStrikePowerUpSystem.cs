/*
 * Runs the meteor strike power-up, with damage from the regular stage value. When idle, Execute
 * looks for a MeteorStrikePowerUp entity. On finding one, it destroys the entity, sets POWERUP and
 * starts a frame counter. On frame 5, six meteors are set 2 units apart below the mage. After
 * random delays they fly to the enemy GridUtils.GetFirstEnemy reports for their index, or straight
 * up to y 15. Landings deal damage, go back to the pool and are counted. The attack finishes when
 * both the counter hits 100 and six landings are counted; restoration then waits two frames.
 */
using System;
using System.Collections.Generic;
using Entitas;
using BrataRen.Bounzy;
using BrataRen.Framework.Bridge;
using BrataRen.Framework.Context;
using BrataRen.Framework.SceneAttach;
using BrataRen.Framework.Services.AudioService;
using UnityEngine;


namespace BrataRen.Bounzy
{
    public class MeteorStrikePowerUpSystem : IExecuteSystem, ISetPools, IInitializeSystem, ITearDownSystem
    {
        private Pool gamePool;
        private Pool commonPool;

        private int tick;
        /// <summary>
        /// One of two gates for ending the attack. The other is six landed meteors.
        /// </summary>
        private int tickForAnimationEnd = 100;

        private GameData game;
        private Animator heroAnim;

        private bool isAnimating;
        public List<GameObject> particles;
        private List<GameObject> meteors;
        private List<LTDescr> tweens;
        private bool cancelDelayedCalls;
        /// <summary>
        /// Number of landings so far. The sixth sets isAnimationEnded.
        /// </summary>
        private int endedAttackCount;
        private bool isAnimationEnded;


        /// <summary>
        /// Appends each assigned descriptor to tweens, so OnEndGame can cancel every recorded
        /// tween.
        /// </summary>
        private LTDescr Tweens { set { tweens.Add(value); } }


        public void Initialize()
        {

            particles = new List<GameObject>();
            game = (GameData)BrataRen.Framework.Context.Context.GetInstance().GetData("game_context", "game_data");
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

            if (isAnimating)
            {
                tick++;

                // isAnimating must be false before this attempt for the ending to go ahead if
                // every meteor has already landed.
                if (tick == tickForAnimationEnd)
                {
                    tick = 0;
                    isAnimating = false;

                    AttemptEndingMeteorAttack();
                }
                else if (tick == 5)
                    CreateMeteorStrike();


            }
            else
                DestroyMeteors();


        }

        private void DestroyMeteors()
        {
            var entities = gamePool.GetGroup(GameMatcher.MeteorStrikePowerUp).GetEntities();

            // Returning early keeps the counters of the last attack when no power-up entity is
            // waiting.
            if (entities.Length <= 0) return;

            endedAttackCount = 0;
            isAnimationEnded = false;

            tweens = new List<LTDescr>();
            meteors = new List<GameObject>();
            // Cleared on each activation so this attack's delayed launches are not blocked.
            cancelDelayedCalls = false;

            foreach (var entity in entities)
            {


                gamePool.ReplaceGameStatus(GameStatus.POWERUP);

                isAnimating = true;
                gamePool.DestroyEntity(entity);

                GameServices.GetAudioService().PlayEffect("meteorstrikestart", 1, 1, false);
            }
        }

        private void AttemptEndingMeteorAttack()
        {
            // Whichever of the two conditions becomes true second triggers the ending. Frame 100
            // arriving before the sixth landing leaves the landing to finish it, and the reverse
            // also holds.
            if (!isAnimating && isAnimationEnded)
            {
                // Two frames later the coroutine returns effects, sets WAITING_INPUT if a status
                // exists and enables the buttons.
                SceneAttachment.AttachCoroutine(PerformAfter(2, () =>
                {

                    ReturnParticles();

                    if (gamePool.hasGameStatus)
                        gamePool.ReplaceGameStatus(GameStatus.WAITING_INPUT);

                    UiUtils.EnablePowerUpButtons();
                }));
            }
        }

        private void FinishMeteorStrikeAnimation()
        {
            GameServices.GetAudioService().PlayEffect("meteorstrikehit", 1, 1, false);
            heroAnim.SetBool("Attack", false);

            // All six meteors reach this once they land, whether or not they hit an enemy.
            if (++endedAttackCount >= 6)
            {
                isAnimationEnded = true;
                AttemptEndingMeteorAttack();
            }
        }

        private void PerformMeteorStrikeDamageAnimation(Entity enemy)
        {
            // The pooled Meteor4 is fetched on every call. It is positioned, activated and added
            // to particles only when the enemy has a view.
            GameObject tempObject = ObjectPool.GetInstance().GetObject("Meteor4");

            tempObject.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);

            if (enemy != null && enemy.hasView)
            {
                tempObject.transform.position = enemy.view.controller.position;
                tempObject.gameObject.SetActive(true);
                particles.Add(tempObject);
                enemy.view.controller.gameObject.GetComponent<EnemyViewController>().Animate("gethit");

            }


        }

        private void PerformMeteorStrike(Entity enemy)
        {
            if (enemy != null && enemy.hasView)
            {
                // Skipped for enemies whose view is gone; in that case no hit event is raised
                // either.
                enemy.health.ApplyDamage(new Damage(StageUtils.GetMeteorStrikeDamage(), 0));
                GameEvents.RaiseHitEnemyEvent();
            }
        }

        private void ReturnParticles()
        {
            foreach (GameObject particle in particles)
                ObjectPool.GetInstance().ReturnObject(particle);

            particles.Clear();
        }

        private void CreateMeteorStrike()
        {
            // Index i sets start x to -5 + 2i, giving -5 through 5. Start y is 5 below the mage.
            for (int i = 0; i < 6; i++)
            {

                Entity leadingEnemy = GridUtils.GetFirstEnemy(gamePool, i);

                GameObject meteor1 = ObjectPool.GetInstance().GetObject("Meteor3");
                // Tracked before launching, so OnEndGame can return meteors still pending or
                // flying.
                meteors.Add(meteor1);
                Vector3 startPos = new Vector3(-5 + 2 * i, commonPool.magePosition.position.y - 7 + 2, 0);
                meteor1.transform.position = startPos;

                // Delay of 0 to 1 second before launch, spreading the six landings.
                float delay = UnityEngine.Random.Range(0f, 1f);


                if (leadingEnemy != null && leadingEnemy.hasView)
                {

                    Vector3 enemyGridPosition = GridUtils.GetFirstEnemyPosition(gamePool, i);

                    Vector3 enemyPos = leadingEnemy.view.controller.position;
                    // The angle combines the grid y with the view x. The flight ends at the grid x
                    // and y, with the view's z.
                    meteor1.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(enemyGridPosition.y - startPos.y, enemyPos.x - startPos.x) * 180.0f / 3.14159f - 90);
                    // Every iteration has its own locals, so each delayed call launches its own
                    // meteor. The flag check keeps launches from running after the game has ended.
                    Tweens = LeanTween.delayedCall(delay, () =>
                    {
                        if (!cancelDelayedCalls)
                            LaunchMeteor(leadingEnemy, meteor1, enemyGridPosition, enemyPos, startPos, false);
                    });
                }
                else
                {
                    // A vertical target at y 15 makes the angle 90 - 90 = 0.
                    Vector3 enemyPos = new Vector3(startPos.x, 15, 0);
                    meteor1.transform.localEulerAngles = new Vector3(0, 0, Mathf.Atan2(enemyPos.y - startPos.y, enemyPos.x - startPos.x) * 180.0f / 3.14159f - 90);
                    Tweens = LeanTween.delayedCall(delay, () =>
                    {
                        if (!cancelDelayedCalls)
                            LaunchMeteor(leadingEnemy, meteor1, new Vector3(), enemyPos, startPos, true);
                    });
                }

            }
        }

        private void LaunchMeteor(Entity enemy, GameObject meteor, Vector3 enemyGridPosition, Vector3 enemyPos, Vector3 startPos, bool blankArea)
        {

            meteor.SetActive(true);

            if (!blankArea)
            {
                // Duration is the vertical distance over 17. Rising from y -5 to y 12 takes 1
                // second.
                Tweens = LeanTween.move(meteor, new Vector3(enemyGridPosition.x, enemyGridPosition.y, enemyPos.z), (enemyGridPosition.y - startPos.y) / 17).setOnComplete(() =>
                {

                    if (enemy != null)
                    {
                        PerformMeteorStrikeDamageAnimation(enemy);
                        PerformMeteorStrike(enemy);
                    }

                    // Removal on landing leaves in meteors only those OnEndGame still needs to
                    // return.
                    meteors.Remove(meteor);
                    ObjectPool.GetInstance().ReturnObject(meteor);
                    FinishMeteorStrikeAnimation();
                });
            }
            else
            {
                Tweens = LeanTween.move(meteor, enemyPos, (enemyPos.y - startPos.y) / 17).setOnComplete(() =>
                {
                    meteors.Remove(meteor);
                    ObjectPool.GetInstance().ReturnObject(meteor);
                    FinishMeteorStrikeAnimation();
                });

            }

        }

        /// <summary>
        /// One frame passes per yield, so work runs after the requested number of frames.
        /// </summary>
        System.Collections.IEnumerator PerformAfter(int frames, Action work)
        {
            for (int i = 0; i < frames; i++)
                yield return null;

            // continue executing
            work();
        }

        /// <summary>
        /// Blocks pending delayed launches, cancels each recorded tween by id and returns unlanded
        /// meteors. Effects are returned last, if the list exists.
        /// </summary>
        public void OnEndGame(Dictionary<string, object> data)
        {
            cancelDelayedCalls = true;

            if (tweens != null)
            {
                for (int i = 0; i < tweens.Count; i++)
                {
                    LeanTween.cancel(tweens[i].id);
                }
                tweens.Clear();
            }


            if (meteors != null)
            {
                for (int i = 0; i < meteors.Count; i++)
                {
                    ObjectPool.GetInstance().ReturnObject(meteors[i]);
                }
                meteors.Clear();
            }

            if (particles != null)
                ReturnParticles();

        }

        public void TearDown()
        {

            EventBridge<GameEvent>.RemoveListener(GameEvent.END, OnEndGame);
        }
    }
}
