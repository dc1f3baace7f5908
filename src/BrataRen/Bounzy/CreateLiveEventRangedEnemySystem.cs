/*
 * Converts newly spawned standard enemies at row 0 of live event lanes into ranged enemies while
 * enemies are spawning. A lane with a positive ratio rolls against the configured ranged ratio,
 * and the roll only counts while living ranged enemies stay below the configured maximum. On
 * success, the enemy gets ranged data, visuals and flags, and the lane ratio goes to 0. On a miss,
 * the lane ratio shrinks by the ranged share.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Observes newly spawned enemies and changes the enemy's type to ranged.
    /// This system only effects the live event regions.
    /// </summary>
    public class CreateLiveEventRangedEnemySystem : IReactiveSystem, ISetPool
    {
		Pool _pool;
		Group _enemies, _lanes, _fellowEnemies, _spawnProbabilities;

		public void SetPool(Pool pool)
		{
			_pool = pool;

			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy).NoneOf(GameMatcher.SpecialEnemy, GameMatcher.Chest));
			_lanes = _pool.GetGroup(Matcher.AllOf(GameMatcher.SpawnLane).NoneOf(GameMatcher.BossLane));
			// Living ranged enemies, excluding dead ones, used for the concurrency cap.
			_fellowEnemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.RangedEnemy).NoneOf(GameMatcher.Dead));
			_spawnProbabilities = _pool.GetGroup(Matcher.AllOf(GameMatcher.EnemySpawnProbability));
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
				foreach (Entity laneEntity in _lanes.GetEntities())
				{
					if (laneEntity.specialEnemySpawnRatio.ratio <= 0)
					{
						continue;
					}
					foreach (Entity enemyEntity in _enemies.GetEntities())
					{
						if (_pool.grid.nodes[laneEntity.lane.index, 0] == enemyEntity)
						{
							var rangedEnemy = GetSpawnProbability("ranged");
							_exceedsMaxLimit = _fellowEnemies.GetEntities().Length >= rangedEnemy.maxConcurrentAmount;
							// Example: a lane ratio of 50 and a ranged ratio of 0.1 give a
							// threshold of 10. A miss leaves the lane at 40.
							_canSpawn = Random.Range(0, laneEntity.specialEnemySpawnRatio.ratio) < rangedEnemy.ratio * 100;
							if (_canSpawn && !_exceedsMaxLimit)
							{
								ChangeEnemy(enemyEntity, laneEntity);
							}
							else
							{
								// The cast truncates: a ranged ratio of 0.155 scales to 15.5, and
								// only 15 is subtracted.
								laneEntity.specialEnemySpawnRatio.ratio -= (int) (rangedEnemy.ratio * 100);
							}
						}
					}
				}
			}
		}

		SpawnProbability GetSpawnProbability(string type)
		{
			foreach (var probability in _spawnProbabilities.GetEntities())
			{
				if (probability.enemySpawnProbability.probability.type == type)
				{
					return probability.enemySpawnProbability.probability;
				}
			}
			return new SpawnProbability();
		}

		bool _exceedsMaxLimit, _canSpawn;
		void ChangeEnemy(Entity enemyEntity, Entity laneEntity)
		{
			var data = LiveEventEnemyFactory.CreateForStage(StageUtils.GetStage(), "ranged");

			enemyEntity.ReplaceEnemy(data);
			enemyEntity.ReplaceEnemyVisualInfo(EnemyVisualFactory.Instance.GetEnemyVisual(data.type), "ranged");
			enemyEntity.isSpecialEnemy = true;
			enemyEntity.isRangedEnemy = true;
			// Both isRangedEnemy and isRanged are set, so code that keys on either flag sees the
			// enemy.
			enemyEntity.isRanged = true;

			laneEntity.specialEnemySpawnRatio.ratio = 0;

			TutorialController.context.AddTrigger(string.Format("{0}_enemy_spawned", data.type));
		}
	}
}
