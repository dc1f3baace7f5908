/*
 * Delivers queued tutorial entities. When the status becomes WAITING_INPUT and the commander is
 * alive, each Tutorial entity's id is sent to the tutorial controller and the entity is marked
 * Dead.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    public class TutorialSystem : IReactiveSystem, ISetPool
    {
        private Pool pool;

        public TutorialSystem()
        {

        }

        public TriggerOnEvent trigger
        {
            get
            {
                return GameMatcher.GameStatus.OnEntityAdded();
            }
        }

        public void Execute (List<Entity> entities)
        {
            if (pool.commanderEntity != null && pool.commanderEntity.health.value > 0 && pool.gameStatus.value == GameStatus.WAITING_INPUT) {
                Entity[] tutorialEntities = pool.GetEntities(GameMatcher.Tutorial);

                foreach (Entity tutorialEntity in tutorialEntities) {
                    TutorialController.context.AddTrigger (tutorialEntity.tutorial.id);
                    // Marking Dead also raises the Dead event that EndStageSystem and
                    // LiveEventEndStageSystem react to.
                    tutorialEntity.IsDead(true);
                }
            }
        }

        public void SetPool (Pool pool)
        {
            this.pool = pool;
        }
    }
}
