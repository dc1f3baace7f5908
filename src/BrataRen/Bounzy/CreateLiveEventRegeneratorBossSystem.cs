/*
 * When the status becomes ENEMIES_SPAWNING, gives each newly spawned boss of type boss_regenerator
 * a Regenerator component built from its own enemy data. Any other status is ignored.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class CreateLiveEventRegeneratorBossSystem : IReactiveSystem, ISetPool  {
		private Pool _pool;
		private Group _enemies;

		public CreateLiveEventRegeneratorBossSystem() {}

		public void SetPool(Pool pool) {
			_pool = pool;
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy, GameMatcher.BossEnemy));
		}

		public void Execute(List<Entity> entities) {
			if (!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING)) {
				return;
			}
			foreach (var enemyEntity in _enemies.GetEntities()) {
				if (enemyEntity.enemy.data.type == "boss_regenerator") {
					// Regenerator receives the boss's health and heal values, in that order, read
					// from the enemy data already on the entity.
					enemyEntity.AddRegenerator(enemyEntity.enemy.data.health, enemyEntity.enemy.data.heal);
				}
			}
		}

		public TriggerOnEvent trigger {
			get { return GameMatcher.GameStatus.OnEntityAdded(); }
		}
	}
}
