/*
 * Upgrades some newly spawned ordinary enemies to shielded ones once the status becomes
 * ENEMIES_SPAWNING. Lanes are scanned one by one. For a lane whose special ratio is above zero,
 * its row-0 enemy is converted when a random draw under that ratio falls below the shielded
 * probability times 100 and the count of living shielded enemies is under maxConcurrentAmount.
 * Otherwise the lane's ratio shrinks by that same amount.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class CreateShieldedEnemySystem : IReactiveSystem, ISetPool  {
		private Pool _pool;
		private Group _enemies;
		private Group _lanes;

		private Group _fellowEnemies;
		private Group _spawnProbabilities;
		private bool _exceedsMaxLimit;
		private bool _canSpawn;

		public CreateShieldedEnemySystem() {}

		public void SetPool(Pool pool) {
			_pool = pool;
			// Excluding SpecialEnemy and Chest keeps chests and already converted enemies out, so
			// an enemy made special by one of these systems is not converted again.
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy).NoneOf(GameMatcher.SpecialEnemy, GameMatcher.Chest));
			_lanes = _pool.GetGroup(Matcher.AllOf(GameMatcher.SpawnLane).NoneOf(GameMatcher.BossLane));
			_fellowEnemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.ShieldedEnemy).NoneOf(GameMatcher.Dead));
			_spawnProbabilities = _pool.GetGroup(Matcher.AllOf(GameMatcher.EnemySpawnProbability));
		}

		public void Execute(List<Entity> entities) {
			if (!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING)) {
				return;
			}
			foreach (var laneEntity in _lanes.GetEntities()) {
				if (laneEntity.specialEnemySpawnRatio.ratio <= 0) {
					continue;
				}
				foreach (var enemyEntity in _enemies.GetEntities()) {
					if (_pool.grid.nodes[laneEntity.lane.index, 0] == enemyEntity) {
						var probability = GetSpawnProbability("shielded");
						_exceedsMaxLimit = _fellowEnemies.GetEntities().Length >= probability.maxConcurrentAmount;
						// The draw is made even when the cap is already reached, but it only
						// decides the outcome when the cap is not reached.
						_canSpawn = UnityEngine.Random.Range(0, laneEntity.specialEnemySpawnRatio.ratio) < probability.ratio * 100f;
						if (_canSpawn && !_exceedsMaxLimit) {
							ChangeEnemy(enemyEntity, laneEntity);
						} else {
							laneEntity.specialEnemySpawnRatio.ratio -= (int)(probability.ratio * 100f);
						}
					}
				}
			}
		}

		private SpawnProbability GetSpawnProbability(string type) {
			foreach (var e in _spawnProbabilities.GetEntities()) {
				if (e.enemySpawnProbability.probability.type == type) {
					return e.enemySpawnProbability.probability;
				}
			}
			return default(SpawnProbability);
		}

		private void ChangeEnemy(Entity enemyEntity, Entity laneEntity) {
			var data = EnemyFactory.CreateForStage(PlayerUtils.GetGame().world.stage.level, "shielded");
			enemyEntity.ReplaceEnemy(data);
			enemyEntity.ReplaceEnemyVisualInfo(EnemyVisualFactory.Instance.GetEnemyVisual(data.type), "shielded");
			enemyEntity.isSpecialEnemy = true;
			enemyEntity.isShieldedEnemy = true;
			// Both flags are set: isShieldedEnemy feeds the concurrent count, and isShield is the
			// flag the live-event shielded boss system also uses.
			enemyEntity.isShield = true;
			laneEntity.specialEnemySpawnRatio.ratio = 0;
			TutorialController.context.AddTrigger(data.type + "_enemy_spawned");
		}

		public TriggerOnEvent trigger {
			get { return GameMatcher.GameStatus.OnEntityAdded(); }
		}
	}
}
