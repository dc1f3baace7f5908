/*
 * Advances the stage to its next wave whenever the game status is replaced with ENEMIES_SPAWNING;
 * other status changes are ignored.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
	public class AdvanceWaveSystem : IReactiveSystem, ISetPool
	{
        private Pool _pool;

        public AdvanceWaveSystem ()
        {
        }

        public void SetPool (Pool pool)
        {
            _pool = pool;
        }

        public TriggerOnEvent trigger {
            get {
                return GameMatcher.GameStatus.OnEntityAdded ();
            }
        }

        public void Execute (List<Entity> entities)
        {
            if (!_pool.gameStatus.value.Equals (GameStatus.ENEMIES_SPAWNING)) {
                return;
            }

			// This is checked before AdvanceWave, so the trigger fires for the status change that
			// starts from wave index 0.
			if (PlayerUtils.GetGame().world.stage.currentWaveIndex == 0) {
				TutorialController.context.AddTrigger ("first_wave_spawned");
			}

            PlayerUtils.AdvanceWave ();

        }
    }
}
