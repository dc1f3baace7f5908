/*
 * Ends live-event stages whenever any entity is marked Dead. A dead commander triggers the event
 * game over. Finished waves with no live enemies spawn a reward chest entity and grant a key; two
 * seconds later, the chest is banked and the event stage is completed. Both paths set STAGE_ENDED
 * and turn off fast forward.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
	public class LiveEventEndStageSystem : IReactiveSystem, IInitializeSystem, ISetPool
	{
        private Pool pool;

        public LiveEventEndStageSystem ()
        {
        }

        public TriggerOnEvent trigger {
            get {
                return GameMatcher.Dead.OnEntityAdded();
            }
        }

        public void Execute (List<Entity> entities)
        {
            // Returning once STAGE_ENDED is set keeps later Dead events from ending the same stage
            // again.
            if (pool.gameStatus.value == GameStatus.STAGE_ENDED)
            {
                return;
            }

			if (pool.commanderEntity.isDead) 
			{
				pool.ReplaceGameStatus (GameStatus.STAGE_ENDED);

				Main.GetInstance ().EventGameOver ();

				GameServices.GetAudioService().PlayEffect("levellost");

				pool.enableFastForward = false;
			}
			else
			{
                bool isFinished = PlayerUtils.AreWavesFinished();
                bool isEnemyCleared = pool.GetGroup (Matcher.AllOf(GameMatcher.Enemy)
                                                           .NoneOf(GameMatcher.Dead)).count == 0;
                if (isFinished && isEnemyCleared && pool.commanderEntity.health.value > 0) {
                    string chestPrefab = "BW_Chest_InGame";
                    // The initial "BW_Chest_InGame" is always replaced: a "diamond" reward type
                    // gives the diamond chest, and any other type gives the gold chest.
                    if (LiveEventUtils.GetRewardType (LiveEventUtils.GetStageIndex ()) == "diamond") {
                        chestPrefab = "BW_Chest_Diamond";
                    } else {
                        chestPrefab = "BW_Chest_Gold";
                    }
                    Pools.sharedInstance.game.CreateEntity()
                            .AddChestDropped(chestPrefab);

                    StageUtils.GiveKey();
                    pool.enableFastForward = false;

                    pool.ReplaceGameStatus (GameStatus.STAGE_ENDED);

                    Util.DelayedCall (2.0f, delegate {
                        UpdateStageChest ();
                        StageUtils.RewardEventChest ();

                        Main.GetInstance ().CompleteEventStage ();
                    });
                }
            }
        }

        public void Initialize() {

        }

        public void SetPool (Pool pool)
        {
            this.pool = pool;
        }

        /// <summary>
        /// Sums currencyReward over every Enemy entity, dead or not, and adds it to the chest of
        /// the current event stage.
        /// </summary>
        private void UpdateStageChest() {
            Group enemyGroup = pool.GetGroup (GameMatcher.Enemy);

            int reward = 0;

            foreach (Entity enemyEntity in enemyGroup.GetEntities()) {
                reward += enemyEntity.enemy.data.currencyReward;
            }

			StageUtils.AddSoftCurrenyToEventChest(LiveEventUtils.GetStageIndex(), reward);
        }
    }
}
