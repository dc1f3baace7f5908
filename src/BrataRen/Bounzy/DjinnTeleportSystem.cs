/*
 * Teleports living djinn enemies on the grid as enemies advance, and snaps them to their grid
 * cells once an attack is over. It reacts whenever a GameStatus component is added and checks the
 * pool's current status. On ENEMIES_ADVANCING it first lifts every djinn without a Speed component
 * off the grid. It then teleports those djinns to a free row chosen from the positions of standard
 * enemies. Djinns that still have Speed only lose it and advance normally. On ENEMIES_ATTACK_OVER
 * each djinn's world position is reset from its grid node.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace BrataRen.Bounzy {
	public class DjinnTeleportSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {
		Pool pool;
		Group djinns;
		Group standardEnemies;

		public TriggerOnEvent trigger {
			get {
				return GameMatcher.GameStatus.OnEntityAdded ();
			}
		}

		public void SetPool (Pool pool) {
			this.pool = pool;
			// Living entities that have both Enemy and Djinn; this group is the only source of
			// djinns in this system.
			this.djinns = pool.GetGroup (Matcher.AllOf (GameMatcher.Enemy, GameMatcher.Djinn).NoneOf (GameMatcher.Dead));
			// Living plain enemies, meaning none flagged special or boss; their rows decide where
			// a djinn lands.
			this.standardEnemies = pool.GetGroup (Matcher.AllOf (GameMatcher.Enemy).NoneOf (GameMatcher.SpecialEnemy, GameMatcher.BossEnemy, GameMatcher.Dead));
		}

		public void Execute (List<Entity> entities) {
			#region Remove djinn entity at beginning of advance so that others can move
			if (pool.gameStatus.value.Equals (GameStatus.ENEMIES_ADVANCING)) {
				// This runs as its own pass, so every teleporting djinn's cells are freed before
				// Teleport places any of them again.
				foreach (var entity in djinns.GetEntities ()) {
					if (!entity.hasSpeed) {
						GridUtils.RemoveSelf (pool, entity);
					}
				}

				foreach (var entity in djinns.GetEntities ()) {
					if (entity.hasSpeed) {
						// Usually removing the speed component here means the djinn enemy has already teleported
						// and will advance. At first djinn advance, this system removes the speed from spawning
						// enemy to signal that the enemy will not teleport, but advance.
						entity.RemoveSpeed ();
					} else {
						Teleport (entity);
					}
				}
			}
			#endregion

			#region Another djinn teleport, the second one. After attack has happened
			if (pool.gameStatus.value.Equals (GameStatus.ENEMIES_ATTACK_OVER)) {
				foreach (var entity in djinns.GetEntities ()) {
					Move (entity);
				}
			}
			#endregion
		}

		void Teleport (Entity entity) {
			entity.view.controller.ResetTrigger ("idle");
			entity.view.controller.ResetTrigger ("gethit");

			entity.view.controller.Animate ("special");

			// Keeps standard enemies above the last row and sorts them by origin y, highest first,
			// so standards[0] is the one closest to the wall row.
			List<Entity> standards = new List<Entity> (standardEnemies.GetEntities ()).Where (e => e.node.origin.y < pool.grid.size.height - 1).ToList ();
			standards.Sort ((x, y) => {
				return y.node.origin.y.CompareTo (x.node.origin.y);
			});

			Size size = entity.enemy.data.size;
			bool isSuccess;
			if (standards.Count == 0) {
				// With no standard enemies to follow, the search starts one row past the djinn's
				// last row. A boss in row 0 starts two rows past it. If nothing fits moving toward
				// row 0, a second search runs toward the wall.
				isSuccess = SeekSpotFor (entity, entity.lastPositionIndex.y + (entity.isBossEnemy && entity.lastPositionIndex.y == 0 ? 2 : 1), size, false);
				if (!isSuccess) {
					SeekSpotFor (entity, entity.lastPositionIndex.y + 1, size, true);
				}
			} else {
				// A boss starts one row above the leading standard enemy's bottom row; any other
				// djinn starts on that row itself.
				int firstStandardBottomIndex = GridUtils.GetBottomIndexY (standards[0]) - (entity.isBossEnemy ? 1 : 0);
				isSuccess = SeekSpotFor (entity, firstStandardBottomIndex, size, false);
				if (!isSuccess) {
					SeekSpotFor (entity, firstStandardBottomIndex, size, true);
				}
			}
		}

		bool SeekSpotFor (Entity entity, int startFrom, Size size, bool towardsWall) {
			int yValue = startFrom;
			// Row 0 and the wall row height-1 are never tried. For example, with height 8 and a
			// start of 5, moving away from the wall tries rows 5, 4, 3, 2 and 1, and moving toward
			// it tries rows 5 and 6.
			while (towardsWall ? yValue < pool.grid.size.height - 1 : yValue > 0) {
				var availables = new List<Index> ();
				// Only columns 0 to 5 are checked, and any free column in the row is picked at
				// random.
				for (int x = 0; x < 6; x++) {
					var index = new Index (x, yValue);
					if (GridUtils.CanPlace (pool, index, size)) {
						availables.Add (index);
					}
				}

				if (availables.Count > 0) {
					// Place it somewhere in that yValue
					var choice = availables[Random.Range (0, availables.Count)];
					GridUtils.Place (pool, entity, choice, size);
					entity.ReplaceLastPositionIndex (choice.y);
					// The djinn counts as hitting the wall only when its bottom row is the last
					// grid row.
					entity.isHitWall = GridUtils.GetBottomIndexY (entity) == pool.grid.size.height - 1;

					// Djinn emerges from ground for the next turn -> show indicator
					if (GridUtils.GetBottomIndexY (entity) == pool.grid.size.height - 2 && !entity.isBossEnemy) {
						TutorialController.context.AddTrigger("djinn_enemy_about_to_attack");
						// The djinn will emerge by advancing one lane in the next wave (The one that is occurring now)
						entity.AddSpeed (1);
					}

					return true;
				}

				yValue += (towardsWall ? 1 : -1);
			}

			return false; // Sorry!
		}

		void Move (Entity entity) {
			// Turns the node's grid indices back into a world position, so the Position component
			// matches the cell the djinn was placed in.
			var newPos = GridSystem.GetWorldGridPosition (entity.node.indices);
			entity.ReplacePosition (newPos);
		}
	}
}
