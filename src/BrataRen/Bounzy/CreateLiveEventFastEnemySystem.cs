/*
 * Turns a newly spawned standard enemy at row 0 of a live event lane into a fast enemy. It runs
 * whenever a GameStatus component is added, but acts only while the status is ENEMIES_SPAWNING. A
 * lane flagged as a fast lane always converts its enemy. Any other lane converts only when the
 * lane is clear, a random roll succeeds and the fast-enemy cap allows it. A missed roll lowers the
 * lane ratio, and a conversion sets it to 0.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Observes newly spawned enemies and changes the enemy's type
    /// to "fast" if the lane is marked as a fast lane.
    /// Also randomly creates "fast" enemies using lane ratios.
    /// This system only effects the live event regions.
    /// </summary>
    public class CreateLiveEventFastEnemySystem : IReactiveSystem, ISetPool
    {
		Pool _pool;
		/// <summary>
		/// _fellowEnemies holds the living fast enemies and is used only to enforce
		/// maxConcurrentAmount.
		/// </summary>
		Group _enemies, _lanes, _fellowEnemies, _spawnProbabilities;

		public void SetPool(Pool pool)
		{
			_pool = pool;

			// Excluding SpecialEnemy keeps an enemy that another special-enemy system already
			// converted from being picked again.
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy).NoneOf(GameMatcher.SpecialEnemy, GameMatcher.Chest));
			_lanes = _pool.GetGroup(Matcher.AllOf(GameMatcher.SpawnLane).NoneOf(GameMatcher.BossLane));
			_fellowEnemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.FastEnemy).NoneOf(GameMatcher.Dead));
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
					// Lanes with a ratio of 0 or less get no roll, for example a lane whose enemy
					// was just converted.
					if (laneEntity.specialEnemySpawnRatio.ratio <= 0)
					{
						continue;
					}
					foreach (Entity enemyEntity in _enemies.GetEntities())
					{
						// An enemy belongs to this lane only if it occupies row 0 of the lane's
						// column.
						if (_pool.grid.nodes[laneEntity.lane.index, 0] == enemyEntity)
						{
							if (laneEntity.isFastLane)
							{
								ChangeEnemy(enemyEntity, laneEntity);
								// On a fast lane the first matching enemy is converted without any
								// roll or cap check, and the break leaves only the enemy loop.
								break;
							}
							else
							{
								if (GridUtils.IsLaneClear(laneEntity.lane.index))
								{
									var fastEnemy = GetSpawnProbability("fast");
									_exceedsMaxLimit = _fellowEnemies.GetEntities().Length >= fastEnemy.maxConcurrentAmount;
									// Worked case: a lane ratio of 100 and a fast ratio of 0.2
									// give a threshold of 20, roughly a one-in-five chance. A miss
									// drops the lane ratio to 80, so the next roll is about 20 in
									// 80.
									_canSpawn = Random.Range(0, laneEntity.specialEnemySpawnRatio.ratio) < fastEnemy.ratio * 100;
									if (_canSpawn && !_exceedsMaxLimit)
									{
										ChangeEnemy(enemyEntity, laneEntity);
									}
									else
									{
										laneEntity.specialEnemySpawnRatio.ratio -= (int) (fastEnemy.ratio * 100);
									}
								}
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
			var data = LiveEventEnemyFactory.CreateForStage(StageUtils.GetStage(), "fast");

			enemyEntity.ReplaceEnemy(data);
			enemyEntity.ReplaceEnemyVisualInfo(EnemyVisualFactory.Instance.GetEnemyVisual(data.type), "fast");
			enemyEntity.isSpecialEnemy = true;
			enemyEntity.isFastEnemy = true;

			TutorialController.context.AddTrigger(string.Format("{0}_enemy_spawned", data.type));

			laneEntity.specialEnemySpawnRatio.ratio = 0;
		}
	}
}
