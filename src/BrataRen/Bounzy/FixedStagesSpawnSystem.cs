/*
 * Spawns fixed-layout waves when the pool's status is ENEMIES_SPAWNING. While waves remain, it
 * advances the wave and reads each lane's code from stage.waves, creating one enemy per nonzero
 * lane in row 0. The enemies are tagged NewSpawnedEnemy, which EndSpawnSystem clears at the end of
 * spawning. This system leaves the status unchanged. Tutorial triggers mark the first wave, each
 * spawned type, the chest, and the first strong and boss spawns.
 */
using Entitas;

using System.Collections.Generic;
using BrataRen.Framework.Context;
using UnityEngine;
using System;
using System.Linq;

using BrataRen.Framework.Services;
using BrataRen.Framework.Services.AudioService;

namespace BrataRen.Bounzy {
	public class FixedStagesSpawnSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {
		Pool _pool;

		bool didSpawnStrongEnemy = false;
		bool didSpawnBoss = false;

		public void SetPool (Pool pool) {
			_pool = pool;
		}

		public void Execute (List<Entity> entities) {
			if (!_pool.gameStatus.value.Equals (GameStatus.ENEMIES_SPAWNING)) {
				return;
			}

			GameData data = PlayerUtils.GetGame ();
			if (data.world.stage.currentWaveIndex < data.world.stage.waveCount) {
				if (data.world.stage.currentWaveIndex == 0) {
					TutorialController.context.AddTrigger ("first_wave_spawned");
				}
				PlayerUtils.AdvanceWave ();
				SpawnEnemiesForFixedLevel (data.world.stage);
			}
		}

		void SpawnEnemiesForFixedLevel (StageData stage) {
			string enemyType = string.Empty;
			bool hasBoss = false;
			int chestEnemySlot = 0;
			if (stage.currentWaveIndex == stage.chestWave) {
				List<int> slotIndexes = new List<int> ();
				for (int slot = 0; slot < 6; slot++) {
					// Rows are indexed by currentWaveIndex - 1, which assumes AdvanceWave has
					// already moved the index to at least 1. The chest lane is drawn only from
					// lanes with a nonzero code.
					if (stage.waves[stage.currentWaveIndex - 1, slot] != 0) {
						slotIndexes.Add (slot);
					}
				}
				chestEnemySlot = slotIndexes[UnityEngine.Random.Range (0, slotIndexes.Count)];
			}

			for (int lane = 0; lane < 6; lane++) {
				// Codes 1, 2 and 3 give standard, strong and boss_strong, and 0 skips the lane.
				// Any other code keeps the previous lane's type.
				if (stage.waves[stage.currentWaveIndex - 1, lane] == 1) { enemyType = "standard"; } 
				else if (stage.waves[stage.currentWaveIndex - 1, lane] == 2) { enemyType = "strong"; } 
				else if (stage.waves[stage.currentWaveIndex - 1, lane] == 3) { enemyType = "boss_strong"; } 
				else if (stage.waves[stage.currentWaveIndex - 1, lane] == 0) { continue; }

				var index = new Index (lane, 0);
				var data = EnemyFactory.CreateForStage (stage.level, enemyType);

				CreateEnemy (stage, data, index, lane == chestEnemySlot && stage.currentWaveIndex == stage.chestWave);
				if (enemyType.Equals("boss_strong")) { hasBoss = true; }

                
			}

			if (enemyType.Equals("strong") && !didSpawnStrongEnemy) {
				didSpawnStrongEnemy = true;
				TutorialController.context.AddTrigger("strong_enemy_spawned");
			}

			// didSpawnBoss keeps "boss_spawned" to the first wave that held a boss_strong enemy.
			if (hasBoss && !didSpawnBoss) {
				didSpawnBoss = true;
				TutorialController.context.AddTrigger("boss_spawned");
			}
		}

		void CreateEnemy (StageData stage, EnemyData data, Index index, bool isChestCarrier) {
			GameData gameData = PlayerUtils.GetGame ();

			var entity = _pool.CreateEntity ()
				.AddEnemy (data)
				.AddNode (new Index (-1, -1), new Index[0])
				.AddColor (RegionFactory.Instance.GetEnemyColor (stage.level))
				.AddWave (stage.currentWaveIndex)
				.IsNewSpawnedEnemy (true);

			// Only "strong" enemies get the SpecialEnemy flag, which keeps them out of groups that
			// exclude special enemies, such as the djinn system's standard enemies.
			if (data.type == "strong") {
				entity.isSpecialEnemy = true;
				entity.isStrongEnemy = true;
			}

			entity.carriesChest = isChestCarrier;
			TutorialController.context.AddTrigger (data.type + "_enemy_spawned");

			string visual;
			if (isChestCarrier) {
				visual = "ChestEnemy";
				TutorialController.context.AddTrigger ("chest_spawned");
			} else {
				visual = EnemyVisualFactory.Instance.GetEnemyVisual (data.type);
			}

			entity.AddEnemyVisualInfo (visual, data.type);
			GridUtils.Place (_pool, entity, index, data.size);
		}

		public TriggerOnEvent trigger {
			get {
				return GameMatcher.GameStatus.OnEntityAdded ();
			}
		}
	}
}
