/*
 * Decides whether the power-up buttons are highlighted and queues tutorial reminders when enemies
 * come close. On each batch of game status additions, it runs a check for every entity that lacks
 * a status or is at WAITING_INPUT. The check collects enemies whose bottom row lies in the last
 * three rows of the grid, may add a reminder trigger, and sends the highlight flag to the UI.
 */
using System.Collections.Generic;
using Entitas;
using System.Linq;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class HighlightPowerUpSystem : IMultiReactiveSystem, ISetPool
    {
        Pool pool;
        bool highlightPowerUps;

        public TriggerOnEvent[] triggers
        {
            get
            {
                return new [] {
                    GameMatcher.GameStatus.OnEntityAdded()
                };
            }
        }

        public void SetPool(Pool pool)
        {
            this.pool = pool;
        }

        public void Execute(List<Entity> entities)
        {
            foreach (Entity entity in entities)
            {
                // The check runs once per qualifying entity, so several such entities in one batch
                // repeat the same work.
                if (!entity.hasGameStatus || entity.gameStatus.value.Equals(GameStatus.WAITING_INPUT))
                    CheckBottomIndexY();
            }
        }

        void CheckBottomIndexY()
        {
            highlightPowerUps = false;
            var grid = pool.grid;
            var bottomEnemies = pool.GetEntities(GameMatcher.Enemy).Where((e) =>
            {
                // With the 10-row grid made at start, (10 - 1) - 3 = 6, so enemies whose bottom
                // index is 7, 8 or 9 count as near.
                return GridUtils.GetBottomIndexY(e) > (grid.size.height - 1) - 3;
            }).ToArray();
            if (bottomEnemies.Length > 0)
                highlightPowerUps = true;

            if (highlightPowerUps)
            {
                // Stages 5 to 9 add the meteor reminder when at least three enemies are near and
                // the strike can be cast. Stage 10 and up instead count every enemy, needing 22 or
                // more for the lightning reminder.
                if (StageUtils.GetStage() >= 5 && StageUtils.GetStage() < 10)
                
                {
                    if (bottomEnemies.Length >= 3 && StageUtils.CanCastMeteorStrike())
                        TutorialController.context.AddTrigger ("meteor_barrage_reminder");
                }

                else if (StageUtils.GetStage() >= 10)
                {
                    var enemies = pool.GetEntities (GameMatcher.Enemy);
                    if (enemies.Length >= 22 && StageUtils.CanCastLightningStrike())
                        TutorialController.context.AddTrigger ("lightning_strike_reminder");
                    
                }


            }

            // This is sent on every check, so the highlight switches off again once no enemy is
            // near.
            UiUtils.UpdatePowerUpHighlightStatus (highlightPowerUps);
        }
    }
}
