/*
 * When spawning starts on the wave whose index equals waveCount, marks every current spawn lane as
 * a boss lane.
 */
using Entitas;
using System.Collections.Generic;

namespace BrataRen.Bounzy {
	public class PickBossLaneSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {
		Pool _pool;
		Group _lanes;

		public void SetPool (Pool pool) {
			_pool = pool;
			_lanes = _pool.GetGroup (Matcher.AllOf (GameMatcher.SpawnLane));
		}

		public void Execute (List<Entity> entities) {
			// The stage is read before the status check, so GetGame runs on every reaction.
			StageData stage = PlayerUtils.GetGame ().world.stage;
			if (!_pool.gameStatus.value.Equals (GameStatus.ENEMIES_SPAWNING)) {
				return;
			}

			if (stage.currentWaveIndex != stage.waveCount) {
				return;
			}

			foreach (var lane in _lanes.GetEntities ()) {
				lane.isBossLane = true;
			}
		}

		public TriggerOnEvent trigger {
			get {
				return GameMatcher.GameStatus.OnEntityAdded ();
			}
		}
	}
}
