/*
 * During ENEMIES_SPAWNING, sets the shield flag on every newly spawned boss whose enemy data type
 * is boss_shielded. It reacts to GameStatus being added and returns early for any other status.
 */
using System;
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
	public class CreateLiveEventShieldedBossSystem : IReactiveSystem, ISetPool  {
		private Pool _pool;
		private Group _enemies;

		public CreateLiveEventShieldedBossSystem() {}

		public void SetPool(Pool pool) {
			_pool = pool;
			// Matches the NewSpawnedEnemy and BossEnemy pair that CreateStandardBossSystem sets on
			// each boss it places.
			_enemies = _pool.GetGroup(Matcher.AllOf(GameMatcher.NewSpawnedEnemy, GameMatcher.BossEnemy));
		}

		public void Execute(List<Entity> entities) {
			if (!_pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING)) {
				return;
			}
			foreach (var enemyEntity in _enemies.GetEntities()) {
				if (enemyEntity.enemy.data.type == "boss_shielded") {
					enemyEntity.isShield = true;
				}
			}
		}

		public TriggerOnEvent trigger {
			get { return GameMatcher.GameStatus.OnEntityAdded(); }
		}
	}
}
