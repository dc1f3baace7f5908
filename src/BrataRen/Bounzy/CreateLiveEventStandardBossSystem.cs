/*
 * During enemy spawning, creates the live event region's boss at row 0 of each boss lane, if the
 * grid can hold the boss's size there. The boss's type name comes from the current event's region
 * data. Every boss lane loses its boss flag afterwards, whether or not the boss was placed.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Spawns the live event region's boss enemy in each boss lane.
    /// </summary>
    public class CreateLiveEventStandardBossSystem : IReactiveSystem, ISetPool
    {
		Pool _pool;
		Group _lanes;

		public void SetPool(Pool pool)
		{
			_pool = pool;
			_lanes = _pool.GetGroup(Matcher.AllOf(GameMatcher.BossLane));
		}

		public TriggerOnEvent trigger {
			get {
				return GameMatcher.GameStatus.OnEntityAdded ();
			}
		}

		public void Execute (List<Entity> entities) {
			if (!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING))
			{
				return;
			}
			else
			{
				foreach (var laneEntity in _lanes.GetEntities())
				{					
					// The type name is "boss_" plus the region's boss value, so a boss of ghost
					// gives boss_ghost.
					var enemyData = LiveEventEnemyFactory.CreateForStage(StageUtils.GetStage(), string.Format("boss_{0}", EventRegionFactory.Instance.GetEventRegionDataById(LiveEventUtils.GetEventId()).boss));
					var index = new Index (laneEntity.lane.index, 0);
					if (GridUtils.CanPlace (_pool, index, enemyData.size)) {
						CreateEnemy (PlayerUtils.GetGame ().world.stage, enemyData, index);
					}
					// Clearing the flag lets groups that exclude BossLane, such as the spawn-lane
					// groups, include this lane if it is also a spawn lane.
					laneEntity.isBossLane = false;
				}
			}
		}

		void CreateEnemy(StageData stage, EnemyData data, Index index)
		{
            // NewSpawnedEnemy plus BossEnemy puts the entity into the boss groups of the
            // boss-variant systems. The node starts at (-1,-1) with no cells and is then passed to
            // GridUtils.Place with the real index.
            var enemyEntity = _pool.CreateEntity()
                .AddEnemy(data)
                .AddNode(new Index(-1, -1), new Index[0])
                .AddColor(RegionFactory.Instance.GetEnemyColor(stage.level))
                .AddWave(stage.currentWaveIndex)
                .AddEnemyVisualInfo(EnemyVisualFactory.Instance.GetEnemyVisual(data.type), data.type)
                .IsNewSpawnedEnemy(true)
                .IsBossEnemy(true);

			GridUtils.Place(_pool, enemyEntity, index, data.size);
		}
	}
}
