/*
 * Closes the spawning phase when the status becomes ENEMIES_SPAWNING. It clears the SpawnLane flag
 * on all spawn lanes and resets their special-enemy spawn ratio to 100. It also clears the
 * NewSpawnedEnemy flag on freshly spawned enemies, then moves the game status to
 * ENEMIES_ADVANCING.
 */
using Entitas;
using System.Collections.Generic;

namespace BrataRen.Bounzy {
	public class EndSpawnSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {
		Pool _pool;
		Group _spawnLanes;
		Group _enemies;

		public void SetPool (Pool pool) {
			_pool = pool;
			_spawnLanes = _pool.GetGroup (Matcher.AllOf (GameMatcher.SpawnLane));
			_enemies = _pool.GetGroup (Matcher.AllOf (GameMatcher.NewSpawnedEnemy));
		}

		public void Execute (List<Entity> entities) {
			if (!_pool.gameStatus.value.Equals (GameStatus.ENEMIES_SPAWNING)) {
				return;
			}

			foreach (var lane in _spawnLanes.GetEntities ()) {
				// Clearing the flag also removes the lane from _spawnLanes, so the next spawn
				// phase must mark lanes again.
				lane.isSpawnLane = false;
				lane.ReplaceSpecialEnemySpawnRatio (100);
			}

			foreach (var enemy in _enemies.GetEntities ()) {
				enemy.isNewSpawnedEnemy = false;
			}

			_pool.gameStatusEntity.ReplaceGameStatus (GameStatus.ENEMIES_ADVANCING);
		}

		public TriggerOnEvent trigger {
			get {
				return GameMatcher.GameStatus.OnEntityAdded ();
			}
		}
	}
}
