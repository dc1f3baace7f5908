/*
 * During ENEMIES_ADVANCING, plays the "attack" animation on every living enemy whose speed is
 * above 1. The "ninjamoving" sound plays at most once per pass, however many enemies match.
 */
using Entitas;

using System.Collections.Generic;
using BrataRen.Framework.Context;
using UnityEngine;

using BrataRen.Framework.Services;
using BrataRen.Framework.Services.AudioService;

namespace BrataRen.Bounzy {
	public class NinjaEnemySystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {
		Pool pool;
		Group ninjas;

		public void Execute (List<Entity> entities) {
			if (pool.gameStatus.value == GameStatus.ENEMIES_ADVANCING) {
				bool movingSoundPlayed = false;
				foreach (var ninja in ninjas.GetEntities()) {
					if(ninja.hasSpeed && ninja.speed.value > 1) {
						ninja.view.controller.Animate("attack");
						if (!movingSoundPlayed) {
							movingSoundPlayed = true;
							GameServices.GetAudioService().PlayEffect("ninjamoving");
						}
					}
				}
			}
		}

		public void SetPool (Pool pool) {
			this.pool = pool;
			// The group takes every living enemy, so the speed check in Execute is the only
			// filter.
			ninjas = pool.GetGroup (Matcher.AllOf (GameMatcher.Enemy).NoneOf (GameMatcher.Dead));
		}

		public TriggerOnEvent trigger {
			get {
				return GameMatcher.GameStatus.OnEntityAdded ();
			}
		}
	}
}
