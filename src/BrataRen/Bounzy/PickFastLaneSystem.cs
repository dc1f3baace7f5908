/*
 * Runs once at initialization and marks two adjacent lanes as fast. It only does this when the
 * status is already ENEMIES_SPAWNING and the stage's region is named "Fast".
 */
using Entitas;

namespace BrataRen.Bounzy {
	public class PickFastLaneSystem : IInitializeSystem, ISetPool {
		Pool _pool;
		Group _lanes;

		public void SetPool (Pool pool) {
			_pool = pool;
			_lanes = _pool.GetGroup (Matcher.AllOf (GameMatcher.Lane));
		}

		public void Initialize () {
			if (!_pool.gameStatus.value.Equals (GameStatus.ENEMIES_SPAWNING)) {
				return;
			}

			if (!RegionFactory.Instance.GetRegionNameForStage (PlayerUtils.GetGame ().world.stage.level).Equals ("Fast")) {
				return;
			}

            // Unity's integer Random.Range excludes its upper bound, so slotIndex is 0 to 4 and
            // slotIndex + 1 stays within 5. For example, 4 marks lanes 4 and 5.
            int slotIndex = UnityEngine.Random.Range(0, 5);

			foreach (var lane in _lanes.GetEntities ()) {
				if (lane.lane.index == slotIndex || lane.lane.index == slotIndex + 1) {
					lane.isFastLane = true;
				}
			}
		}


	}
}
