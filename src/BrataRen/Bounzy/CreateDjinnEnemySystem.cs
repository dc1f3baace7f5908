/*
 * Rolls, lane by lane, whether the newly spawned ordinary enemy in a spawn lane's front cell
 * becomes a djinn. Each lane carries a special-enemy spawn ratio. A failed roll lowers it, which
 * raises the next chance. A success converts the enemy and sets the ratio to 0, so the lane is
 * skipped afterwards. The odds and the cap come from the djinn EnemySpawnProbability entity.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy {
	public class CreateDjinnEnemySystem : IReactiveSystem, ISetPool 
	{
		Pool _pool;
		Group _enemies;
		Group _lanes;
		Group _fellowEnemies;
		Group _spawnProbabilities;

		bool _exceedsMaxLimit;
		bool _canSpawn;
		public CreateDjinnEnemySystem() {}

		public void SetPool(Pool pool)
		{
			_pool = pool;
			// Enemies marked special or Chest are excluded, so an enemy already converted by
			// another special-enemy system is not converted again.
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy).NoneOf(GameMatcher.SpecialEnemy, GameMatcher.Chest));
			_lanes = _pool.GetGroup(Matcher.AllOf(GameMatcher.SpawnLane).NoneOf(GameMatcher.BossLane));
			// Living djinn enemies, counted against the concurrency cap.
			_fellowEnemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.DjinnEnemy).NoneOf(GameMatcher.Dead));
			_spawnProbabilities = _pool.GetGroup(Matcher.AllOf(GameMatcher.EnemySpawnProbability));
		}

		public void Execute(List<Entity> entities)
		{
			if(!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING))
				return;
			
			foreach (Entity ln in _lanes.GetEntities()) 
			{
				if(ln.specialEnemySpawnRatio.ratio <= 0) continue;
				
				foreach(Entity en in _enemies.GetEntities())
				{
					if(_pool.grid.nodes[ln.lane.index, 0] == en)
					{						
						SpawnProbability probability = GetSpawnProbability("djinn");

						// With maxConcurrentAmount 2 and two djinn alive, no conversion happens
						// and the lane ratio still drops.
						_exceedsMaxLimit = (_fellowEnemies.GetEntities().Length >= probability.maxConcurrentAmount);
						// Integer Range excludes its top, so the chance is threshold over ratio.
						// With ratio 100 and probability.ratio 0.2 the threshold is 20, a 20%
						// chance. A miss lowers the ratio to 80, so the next chance is 20/80, or
						// 25%.
						_canSpawn = UnityEngine.Random.Range(0, ln.specialEnemySpawnRatio.ratio) < probability.ratio * 100;

						if(_canSpawn && !_exceedsMaxLimit) {
							ChangeEnemy(en, ln);
						}else {
							ln.specialEnemySpawnRatio.ratio -= (int)(probability.ratio * 100);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the first probability entity whose type matches, or the default value when none
		/// does.
		/// </summary>
		private SpawnProbability GetSpawnProbability(string type) {
			foreach (Entity e in _spawnProbabilities.GetEntities()) {
				if(e.enemySpawnProbability.probability.type == type) {
					return e.enemySpawnProbability.probability;
				}
			}

			return default(SpawnProbability);
		}

		private void ChangeEnemy(Entity enemyEntity, Entity laneEntity) {
			EnemyData data = EnemyFactory.CreateForStage(PlayerUtils.GetGame().world.stage.level, "djinn");
			enemyEntity.ReplaceEnemy(data);
			enemyEntity.ReplaceEnemyVisualInfo(EnemyVisualFactory.Instance.GetEnemyVisual(data.type),"djinn");
			enemyEntity.isSpecialEnemy = true;
			enemyEntity.isDjinn = true;
			enemyEntity.isDjinnEnemy = true;
			enemyEntity.AddLastPositionIndex(0);

			// Zeroing the lane ratio makes the ratio check in each special-enemy system skip this
			// lane.
			laneEntity.specialEnemySpawnRatio.ratio = 0;
		}

		public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
	}
}
