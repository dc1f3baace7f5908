/*
 * During enemy spawning, places one standard enemy at row 0 of every non-boss spawn lane where
 * GridUtils.CanPlace accepts the enemy's size. Each new entity carries NewSpawnedEnemy, which
 * makes it a candidate for the special-enemy systems that match new enemies at row 0.
 */
using System.Collections.Generic;
using Entitas;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Spawns standard enemies in each lane.
    /// </summary>
    public class CreateLiveEventStandardEnemiesSystem : IReactiveSystem, ISetPool
    {
		Pool _pool;
		Group _lanes;

		public void SetPool(Pool pool)
		{
			_pool = pool;
			_lanes = _pool.GetGroup(Matcher.AllOf(GameMatcher.SpawnLane).NoneOf(GameMatcher.BossLane));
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
					var enemyData = LiveEventEnemyFactory.CreateForStage(StageUtils.GetStage(), "standard");
					var index = new Index (laneEntity.lane.index, 0);
					// A lane where the enemy does not fit at this index gets no entity on this
					// run.
					if (GridUtils.CanPlace (_pool, index, enemyData.size)) {
						CreateEnemy (PlayerUtils.GetGame ().world.stage, enemyData, index);
					}
				}
			}
		}

		void CreateEnemy(StageData stage, EnemyData data, Index index)
		{
            // The color comes from the live event name, unlike the boss system, which uses the
            // stage level.
            var enemyEntity = _pool.CreateEntity()
                .AddEnemy(data)
                .AddNode(new Index(-1, -1), new Index[0])
                .AddColor(EventRegionFactory.Instance.GetEnemyColor(LiveEventUtils.GetEventName()))
                .AddWave(stage.currentWaveIndex)
                .AddEnemyVisualInfo(EnemyVisualFactory.Instance.GetEnemyVisual("standard"), "standard")
                .IsNewSpawnedEnemy(true);
            GridUtils.Place(_pool, enemyEntity, index, data.size);
		}
	}
}
