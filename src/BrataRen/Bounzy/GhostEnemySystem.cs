/*
 * On every ENEMIES_ADVANCING status, flips the ghost state of each living enemy with a Ghost
 * component. It then passes the new state to that enemy's EnemyViewController, so ghost mode
 * alternates from one advance to the next.
 */
using Entitas;

using System.Collections.Generic;
using BrataRen.Framework.Context;
using UnityEngine;

using BrataRen.Framework.Services;
using BrataRen.Framework.Services.AudioService;

namespace BrataRen.Bounzy {
	public class GhostEnemySystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {
		Pool _pool;
		Group _enemies;

		public void Execute (List<Entity> entities) {
			if (_pool.gameStatus.value == GameStatus.ENEMIES_ADVANCING) {
				foreach (var enemy in _enemies.GetEntities ()) {
					enemy.ghost.isActive = !enemy.ghost.isActive;
					
					// Assumes the view controller of every ghost enemy is an EnemyViewController;
					// the cast throws otherwise.
					var controller = ((EnemyViewController)(enemy.view.controller));
					controller.SetGhostMode (enemy.ghost.isActive);
				}
			}
		}

		public void SetPool (Pool pool) {
			_pool = pool;
			_enemies = pool.GetGroup (Matcher.AllOf (
				GameMatcher.Enemy, GameMatcher.Ghost
			).NoneOf (GameMatcher.Dead));
		}

		public TriggerOnEvent trigger {
			get {
				return GameMatcher.GameStatus.OnEntityAdded ();
			}
		}
	}
}
