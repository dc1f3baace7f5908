/*
 * Decides how a regular stage ends whenever any entity is marked Dead. If the commander is dead,
 * it ends the stage as a loss, banks the chest, and either offers a retry on early stages or shows
 * game over. Otherwise it checks whether all waves are done and no live enemies remain. If so, it
 * ends the stage as a win and grants a key when a chest was dropped. The win path completes after
 * a delay through FinishGame.
 */
using System;
using System.Collections.Generic;
using Entitas;
using BrataRen.Framework;
using BrataRen.Framework.Services;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class EndStageSystem : IReactiveSystem, IInitializeSystem, ISetPool
    {
        private Pool pool;

        GameObject key;

        /// <summary>
        /// Collects each key object that StartKeyEarnAnimation puts under the chest panel.
        /// </summary>
        private List<GameObject> particles;

        GameObject chestPanel;

        private bool keyEarned;

        public TriggerOnEvent trigger { 
            get {
                return GameMatcher.Dead.OnEntityAdded ();
            }
        }

        public void Execute (List<Entity> entities)
        {
            // The trigger entities are not inspected; the commander's own Dead flag picks the loss
            // path, whichever entity died.
            if (pool != null && pool.commanderEntity != null && pool.commanderEntity.isDead) {
                pool.ReplaceGameStatus (GameStatus.STAGE_ENDED);

                if (pool.commanderEntity.hasHitWave)
                {
                    StageUtils.SetDeathWave (pool.commanderEntity.hitWave.value);
                }

                // Stages below 3 reset XP and take back a dropped chest before the retry; later
                // stages raise the stage_failed trigger and go to game over.
                if (PlayerUtils.GetCurrentStage() < 3)
                {
                    UpdateStageChest ();
                    StageUtils.RewardChest();

                    Main.GetInstance().TryAgain();
                    PlayerUtils.SetXPTo(0);

                    if (StageUtils.IsChestDropped()) {
                        PlayerUtils.RemoveLastChest ();
                        StageUtils.SetChestDropped (false);
                    }
                }
                else
                {
                    TutorialController.context.AddTrigger("stage_failed");

                    UpdateStageChest();
                    StageUtils.RewardChest();

                    Main.GetInstance().GameOver();
                }

                GameServices.GetAudioService().PlayEffect("levellost");
                pool.enableFastForward = false;


            }
            else
            {
                bool isFinished = PlayerUtils.AreWavesFinished();
                // Counts living enemies only: entities with Enemy and without Dead.
                bool isEnemyCleared = pool.GetGroup (Matcher.AllOf(GameMatcher.Enemy)
                                                           .NoneOf(GameMatcher.Dead)).count == 0;
                // If live enemies remain, the stage can still count as cleared when
                // GameManager.Instance.AllInType returns true for the two listed enemy types.
                if (!isEnemyCleared)
                {
                    var enemies = new List<ConstData.enemyType>();
                    enemies.Add(ConstData.enemyType.et_shitou);
                    enemies.Add(ConstData.enemyType.et_huoyuansu);
                    isEnemyCleared = GameManager.Instance.AllInType(enemies);
                }

                // The STAGE_ENDED check keeps later Dead events from ending the same stage twice.
                if (isFinished && isEnemyCleared && pool.gameStatus.value != GameStatus.STAGE_ENDED && pool.commanderEntity.health.value > 0)
                {
                    pool.ReplaceGameStatus (GameStatus.STAGE_ENDED);
                    pool.enableFastForward = false;

                    if (StageUtils.GetStage() == 2)
                    {
                        TutorialController.context.AddTrigger("second_stage_completed");
                    }

                    if (StageUtils.IsChestDropped ())
                    {
                        UpdateStageChest ();
                        StageUtils.RewardChest ();
                        StartKeyEarnAnimation ();
                        StageUtils.GiveKey();

                        // A 1.75-second delay leaves time for the key animation; without a chest,
                        // the stage completes after 0.25 seconds.
                        FinishGame (1.75f);
                    }
                    else
                    {
                        FinishGame (0.25f);
                    }
                }
            }
        }

        /// <summary>
        /// After the delay, marks a review request from stage 50 upward, then completes and
        /// advances the stage. The stage number is read before AdvanceStage runs.
        /// </summary>
        public void FinishGame(float delay) {
            Util.DelayedCall (delay, delegate {
                if (PlayerUtils.GetCurrentStage() >= 50)
                {
                    GameServices.GetReviewRequestService().MarkForReview();
                }

                Main.GetInstance ().CompleteStage ();

                PlayerUtils.AdvanceStage ();
            });
        }

        public void Initialize() {
            particles = new List<GameObject> ();
            chestPanel = GameObject.FindGameObjectWithTag("ChestPanel");
        }

        public void SetPool (Pool pool)
        {
            this.pool = pool;
        }

        /// <summary>
        /// Plays the key sound, then either schedules the key_gained trigger or marks the
        /// KeyIntroduction tutorial completed. Next it takes a key object from the pool, resets its
        /// scale and position, parents it under the chest panel and activates it. Execute calls
        /// this after setting STAGE_ENDED, so from there the delayed trigger is scheduled.
        /// </summary>
        private void StartKeyEarnAnimation() {
            GameServices.GetAudioService().PlayEffect("keydropped");

			if (pool.gameStatus.value.Equals (GameStatus.STAGE_ENDED)) {
				LeanTween.delayedCall (Constants.KEY_GAIN_TUTORIAL_DELAY, TriggerKeyGainTutorial);
			}
			else 
			{
				foreach (var tutorial in PlayerUtils.GetTutorials())
				{
					if (tutorial.id.Equals("KeyIntroduction"))
					{
						tutorial.isCompleted = true;
					}
				}
			}

            key = ObjectPool.GetInstance ().GetObject("BW_Key_InGame");

            key.transform.localScale = Vector3.one;
            key.transform.position = new Vector3 (0, 0, 0);
            // Initialize may have found no panel, so it is looked up again here.
            if (chestPanel == null) {
                chestPanel = GameObject.FindGameObjectWithTag ("ChestPanel");
            }

            key.gameObject.transform.SetParent (chestPanel.gameObject.transform);
            particles.Add(key);
            key.gameObject.SetActive (true);
        }

		private void TriggerKeyGainTutorial ()
		{
			TutorialController.context.AddTrigger ("key_gained");
		}

        /// <summary>
        /// Adds the currencyReward of every enemy not marked Dead to the chest. For example, living
        /// enemies worth 5 and 3 plus a dead one worth 4 add 8.
        /// </summary>
        private void UpdateStageChest() {
            Group enemyGroup = pool.GetGroup (GameMatcher.Enemy);

            int reward = 0;

            foreach (Entity enemyEntity in enemyGroup.GetEntities()) {
                if (enemyEntity.isDead) {
                    continue;
                }

                reward += enemyEntity.enemy.data.currencyReward;
            }

            StageUtils.AddSoftCurrencyToChest(reward);
        }
    }
}
