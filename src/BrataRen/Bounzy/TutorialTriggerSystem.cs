/*
 * On each switch to WAITING_INPUT, queues the tutorial for power-up 0 or 1 when the current stage
 * equals that power-up's unlock stage. TutorialSystem delivers the queued entries.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    public class TutorialTriggerSystem : IReactiveSystem, ISetPool
    {
        private Pool pool;

        public TutorialTriggerSystem ()
        {
        }

        public TriggerOnEvent trigger {
            get {
                return GameMatcher.GameStatus.OnEntityAdded ();
            }
        }

        public void Execute (List<Entity> entities)
        {
            GameStatus gameStatus = pool.gameStatus.value;

            // Only WAITING_INPUT is handled; other statuses do nothing.
            switch (gameStatus) 
            {
                case GameStatus.WAITING_INPUT:

                    if (StageUtils.GetStage() == PowerUpFactory.Instance.GetPowerUpUnlockStage(0))
                    {
                        pool.CreateEntity().AddTutorial("powerup1_tutorial_started");
                    }
                    // This is not an else-if, so if both power-ups unlock on the same stage, both
                    // tutorials are queued.
                    if (StageUtils.GetStage() == PowerUpFactory.Instance.GetPowerUpUnlockStage(1))
                    {
                        pool.CreateEntity().AddTutorial("powerup2_tutorial_started");
                    }
                    break;
            }
        }

        public void SetPool (Pool pool)
        {
            this.pool = pool;
        }
    }
}
