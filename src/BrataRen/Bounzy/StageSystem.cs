/*
 * Runs every frame to settle a regular stage. Once the commander is dead, it banks the chest,
 * records the death wave, and either retries or ends the game. Otherwise it waits until all waves
 * have spawned, no enemies or units remain and any key animation is done. It then rewards the
 * chest, completes the stage and advances. Any frame that skips the death path also moves
 * PLAYER_ATTACK_OVER on to ENEMIES_SPAWNING.
 */
using Entitas;
using BrataRen.Framework;
using BrataRen.Framework.Services;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class StageSystem : IExecuteSystem, ISetPool
    {
        private Pool pool;
        /// <summary>
        /// This is set after the death path runs, so a dead commander is rewarded once; later
        /// frames fall through to the other branch.
        /// </summary>
        private bool isRewarded;

        public void SetPool (Pool pool)
        {
            this.pool = pool;
        }

        public void Execute ()
        {
            // Game data comes from the shared context under "game_context" and "game_data"; the
            // cast expects a GameData.
            GameData gameData = (GameData)BrataRen.Framework.Context.Context.GetInstance().GetData("game_context", "game_data");

            bool isDead = pool.commanderEntity.isDead;
            if (isDead && !isRewarded) {
                // if player is dead
                UpdateStageChest();
                StageUtils.RewardChest();

                if (pool.commanderEntity.hasHitWave)
                {
                    StageUtils.SetDeathWave (pool.commanderEntity.hitWave.value);
                }

                // Stage levels below 3 retry with XP reset and any dropped chest withdrawn,
                // clearing the chest flag on the stage data directly. Later levels raise
                // stage_failed and end the game.
                if (gameData.player.stageLevel < 3) {
                    Main.GetInstance().TryAgain();
                    PlayerUtils.SetXPTo(0);

                    if (StageUtils.IsChestDropped()) {
                        PlayerUtils.RemoveLastChest ();
                        gameData.world.stage.isChestDropped = false;
                    }
                } else {
                    TutorialController.context.AddTrigger("stage_failed");
                    Main.GetInstance().GameOver();
                }

                Debug.Log ("Chest Set Is Rewarded");
                isRewarded = true;
                GameServices.GetAudioService().PlayEffect("levellost");
                pool.enableFastForward = false;

                pool.ReplaceGameStatus (GameStatus.STAGE_ENDED);

            } else {
                // if player has not dead yet
                bool isWaveFinished = gameData.world.stage.currentWaveIndex >= gameData.world.stage.waveCount;
                // These counts include entities marked Dead, so dead ones still in the pool hold
                // off completion.
                bool isEnemyCleared = pool.GetGroup (GameMatcher.Enemy).count == 0;
                bool isUnitCleared = pool.GetGroup (GameMatcher.Unit).count == 0;
                // When no chest was dropped, the key animation is not waited on.
                bool isAnimationFinished = StageUtils.IsKeyAnimationFinished() || !StageUtils.IsChestDropped();
                if (isWaveFinished && isEnemyCleared && isUnitCleared && isAnimationFinished) {
                    if (gameData.world.stage.level == 1)
                    {
                        TutorialController.context.AddTrigger("first_stage_completed");
                    }
                    else if (gameData.world.stage.level == 2)
                    {
                        TutorialController.context.AddTrigger("second_stage_completed");
                    }

                    if (PlayerUtils.GetCurrentStage() >= 50)
                    {
                        GameServices.GetReviewRequestService().MarkForReview();
                    }

                    UpdateStageChest();
                    StageUtils.RewardChest();

                    Main.GetInstance().CompleteStage();

                    PlayerUtils.AdvanceStage();

                    if (pool.gameStatus.value == GameStatus.PLAYER_ATTACK_OVER) {
                        pool.ReplaceGameStatus (GameStatus.ENEMIES_SPAWNING);
                    }
                    pool.enableFastForward = false;

                    Debug.Log("NEXT STAGE: " + gameData.world.stage.level);
                } else {
                    // not finish yet
                    if (pool.gameStatus.value == GameStatus.PLAYER_ATTACK_OVER) {
                        pool.ReplaceGameStatus (GameStatus.ENEMIES_SPAWNING);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the currencyReward of every enemy not marked Dead to the stage chest.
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
