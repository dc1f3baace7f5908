/*
 * Fills every non-boss spawn lane with a standard enemy at row 0 when the status switches to
 * ENEMIES_SPAWNING, skipping lanes where GridUtils.CanPlace reports no room for the enemy's size.
 * Each new enemy is tagged NewSpawnedEnemy, which the special-enemy systems look for when deciding
 * what to convert.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class CreateStandardEnemiesSystem : IReactiveSystem, ISetPool {
		private Pool _pool;
		private Group _lanes;

		public CreateStandardEnemiesSystem() {}

		public void SetPool(Pool pool) {
			_pool = pool;
			_lanes = _pool.GetGroup(Matcher.AllOf(GameMatcher.SpawnLane).NoneOf(GameMatcher.BossLane));
		}

		public void Execute(List<Entity> entities) {
			if (!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING)) {
				return;
			}
			foreach (var laneEntity in _lanes.GetEntities()) {
				var data = EnemyFactory.CreateForStage(PlayerUtils.GetGame().world.stage.level, "standard");
				var index = new Index(laneEntity.lane.index, 0);
				if (GridUtils.CanPlace(_pool, index, data.size)) {
					CreateEnemy(PlayerUtils.GetGame().world.stage, data, index);
				}
			}
		}

		private void CreateEnemy(StageData stage, EnemyData data, Index index) {
			// The node starts at (-1, -1) with no cells and is then handed to GridUtils.Place with
			// the lane's row-0 index and the data size. Color and wave come from the current
			// stage.
			var entity = _pool.CreateEntity().AddEnemy(data).AddNode(new Index(-1, -1), new Index[] {})
				.AddColor(RegionFactory.Instance.GetEnemyColor(stage.level)).AddWave(stage.currentWaveIndex)
				.AddEnemyVisualInfo(EnemyVisualFactory.Instance.GetEnemyVisual("standard"), "standard");
			entity.isNewSpawnedEnemy = true;
			GridUtils.Place(_pool, entity, index, data.size);
		}

		public TriggerOnEvent trigger {
			get { return GameMatcher.GameStatus.OnEntityAdded(); }
		}
	}
}
