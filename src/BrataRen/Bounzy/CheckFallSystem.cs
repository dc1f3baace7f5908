/*
 * Starts a new enemy spawn when the game status is set to WAITING_INPUT and no Enemy entities
 * exist, by replacing the status with ENEMIES_SPAWNING; nothing happens once the stage has ended.
 */
using BrataRen.Framework.Context;
using Entitas;
using Entitas.CodeGenerator;
using System.Collections.Generic;

namespace BrataRen.Bounzy {
	public class CheckFallSystem : IReactiveSystem,ISetPool, IReactiveExecuteSystem {

		Pool pool;

		public void SetPool(Pool pool) {
			this.pool = pool;
		}

		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }

		public void Execute(List<Entity> entities) {

			if (pool.gameStatus.value.Equals(GameStatus.STAGE_ENDED)) {
				return;
			}

			foreach (Entity e in entities) {
				// After the first replacement the status is no longer WAITING_INPUT, so the status
				// changes at most once per Execute.
				if (pool.GetGroup(GameMatcher.Enemy).count == 0 && pool.gameStatus.value.Equals(GameStatus.WAITING_INPUT)) {  
					pool.ReplaceGameStatus(GameStatus.ENEMIES_SPAWNING);
				}
			}

		}

	}
}
