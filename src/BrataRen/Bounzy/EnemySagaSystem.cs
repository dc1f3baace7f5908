/*
 * Spawns a wave of enemies when a GameStatus entity turns to ENEMIES_SPAWNING. It first sets that
 * entity's status to ENEMIES_ADVANCING. Then, while waves remain, it advances the wave and spawns
 * by level. Levels up to 10 read fixed per-lane codes from stage.waves. Higher levels draw random
 * slots. CreateEnemy builds each enemy entity, places it on the grid and counts it by type in the
 * pool's EnemyCount map. One-shot flags make the strong and boss tutorial triggers fire at most
 * once per system instance.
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
	public class EnemySagaSystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {
		Pool pool;

		int fastLane = -10;

		bool didSpawnStrongEnemy = false;
		bool didSpawnBoss = false;

		public TriggerOnEvent trigger {
			get {
				return GameMatcher.GameStatus.OnEntityAdded ();
			}
		}

		public void SetPool (Pool pool) {
			this.pool = pool;
		}

		public void Execute (List<Entity> entities) {
			foreach (var entity in entities) {
				// Only entities in the reacted batch are checked, not the pool's current status;
				// the status is switched before any enemies are created.
				if (entity.gameStatus.value.Equals (GameStatus.ENEMIES_SPAWNING)) {
					entity.ReplaceGameStatus (GameStatus.ENEMIES_ADVANCING);

					GameData gameData = (GameData)Context.GetInstance ().GetData ("game_context", "game_data");
					if (gameData.world.stage.currentWaveIndex < gameData.world.stage.waveCount) {

						if (gameData.world.stage.currentWaveIndex == 0) {
							TutorialController.context.AddTrigger("first_wave_spawned");
						}
						PlayerUtils.AdvanceWave ();

						if (gameData.world.stage.level <= 10) {
							SpawnEnemiesForFixedLevel (gameData.world.stage);
						} else {
							SpawnEnemies (gameData.world.stage);
						}
					}

				}
			}
		}

		void SpawnEnemies (StageData stage) {
			// The last wave index spawns nothing here.
			if (stage.currentWaveIndex == stage.waveCount - 1) {
				// Boss spawns on one of the last wave. The wave is skipped
				return;
			}

			// Draws from the "superstrong" count distribution when the wave index equals
			// waveCount, and from "standard" otherwise; a chest wave adds one to the result.
			int enemyAmount = GetSpawnAmount (stage, stage.currentWaveIndex == stage.waveCount ? "superstrong" : "standard"); // Super strong if it is a boss wave
			if (stage.currentWaveIndex == stage.chestWave) {
				enemyAmount++; // There will be a chest enemy: Add one more
			}

			var seed = new List<int> () {
				0, 1, 2, 3, 4, 5
			};

			var slots = new List<int> ();
			var normalSlots = new List<int> ();
			// Each pick removes its slot from seed, so slots are distinct. An amount above six
			// would empty seed and make the indexer fail.
			for (int i = 0; i < enemyAmount; i++) {
				var slotIndex = seed [UnityEngine.Random.Range (0, seed.Count)];
				seed.Remove (slotIndex);
				slots.Add (slotIndex);

				// With fastLane at -10, no slot from 0 to 5 matches, so every drawn slot goes into
				// normalSlots.
				if (slotIndex != fastLane && slotIndex != fastLane + 1) {
					normalSlots.Add (slotIndex);
				}
			}

			int chestEnemySlot = -1;
			if (stage.currentWaveIndex == stage.chestWave) {
				// The chest carrier is drawn from normalSlots and taken out of slots.
				chestEnemySlot = normalSlots[UnityEngine.Random.Range (0, normalSlots.Count)];
				slots.Remove (chestEnemySlot);
			}
		}

		void SpawnEnemiesForFixedLevel (StageData stage) {
			string enemyType = string.Empty;
			bool hasBoss = false;
			int chestEnemySlot = 0;
			if (stage.currentWaveIndex == stage.chestWave) {
				List<int> slotIndexes = new List<int> ();
				for (int slot = 0; slot < 6; slot++) {
					// Wave rows are stored at currentWaveIndex - 1, so the index must be at least
					// 1 here. The chest slot is drawn from lanes with a nonzero code. A row with
					// no such lane would leave the list empty and make the indexer fail.
					if (stage.waves[stage.currentWaveIndex - 1, slot] != 0) {
						slotIndexes.Add (slot);
					}
				}
				chestEnemySlot = slotIndexes[UnityEngine.Random.Range (0, slotIndexes.Count)];
			}

			for (int lane = 0; lane < 6; lane++) {
				// Codes 1, 2 and 3 map to standard, strong and boss_strong, and 0 skips the lane.
				// Any other code reuses the previous lane's type.
				if (stage.waves[stage.currentWaveIndex - 1, lane] == 1) { enemyType = "standard"; } 
				else if (stage.waves[stage.currentWaveIndex - 1, lane] == 2) { enemyType = "strong"; } 
				else if (stage.waves[stage.currentWaveIndex - 1, lane] == 3) { enemyType = "boss_strong"; } 
				else if (stage.waves[stage.currentWaveIndex - 1, lane] == 0) { continue; }

				var index = new Index (lane, 0);
				var data = EnemyFactory.CreateForStage (stage.level, enemyType);

				// Each enemy spawns in row 0 of its lane. The chest goes only to the chosen lane,
				// and only on the chest wave.
				CreateEnemy (stage, data, index, lane == chestEnemySlot && stage.currentWaveIndex == stage.chestWave);
				if (enemyType.Equals("boss_strong")) { hasBoss = true; }

                
			}

			if (enemyType.Equals("strong") && !didSpawnStrongEnemy) {
				didSpawnStrongEnemy = true;
				TutorialController.context.AddTrigger("strong_enemy_spawned");
			}

			// didSpawnBoss persists across waves, so "boss_spawned" fires on the first boss wave
			// only.
			if (hasBoss && !didSpawnBoss) {
				didSpawnBoss = true;
				TutorialController.context.AddTrigger("boss_spawned");
			}
		}

		/// <summary>
		/// Scans the keys for a match and samples that type's DistributedRandom. For example, a
		/// stage without a "superstrong" entry yields 3.
		/// </summary>
		int GetSpawnAmount (StageData stage, string spawningEnemyType) {
			for(int i = 0 ; i < stage.enemyCounts.Count ; i++) {
				var key = stage.enemyCounts.ElementAt(i).Key;
				if (key == spawningEnemyType) {
					DistributedRandom val = stage.enemyCounts[spawningEnemyType];
					return val.GetRandom();
				}
			}

			return 3;
		}

		void CreateEnemy (StageData stage, EnemyData data, Index index, bool isChestCarrier) {
			GameData gameData = (GameData)Context.GetInstance ().GetData ("game_context", "game_data");

			var entity = pool.CreateEntity ()
				.AddEnemy (data)
				.AddHealth (data.health, new List<Damage> ())
				.AddNode (new Index (-1, -1), new Index[0])
				.AddColor (RegionFactory.Instance.GetEnemyColor (stage.level))
				.AddEnemyHealthBarColor (EnemyVisualFactory.Instance.GetEnemyHealthBarColor (data.type))
				.AddPrefab (data.prefab)
				.AddWave (stage.currentWaveIndex);

			if (data.heal > 0) {
				entity.AddRegenerator (data.health, data.heal);
			}

			if (data.speed > 0) {
				entity.AddSpeed (data.speed);
			}

			if (data.isGhost) {
				entity.AddGhost (true);
			}

			entity.carriesChest = isChestCarrier;
			entity.isShield = data.hasShield;
			entity.isRanged = data.isRanged;

			// Chest carriers are left out of the per-type enemy count.
			if (!entity.carriesChest) {
				IncreaseEnemyCount (data.type);
			}

			TutorialController.context.AddTrigger (data.type + "_enemy_spawned");

			string visual;
			if (isChestCarrier) {
				visual = "ChestEnemy";
				TutorialController.context.AddTrigger ("chest_spawned");
			} else {
				visual = EnemyVisualFactory.Instance.GetEnemyVisual (data.type);
			}

			entity.AddEnemyVisual (visual, data.type);
			GridUtils.Place (pool, entity, index, data.size);
		}

		void IncreaseEnemyCount (string type) {
			// Creates the pool's count map on first use and starts each new type at 0 before
			// adding one.
			if (!pool.hasEnemyCount) {
				pool.SetEnemyCount (new Dictionary<string, int> ());
			}

			if (!pool.enemyCount.map.ContainsKey (type)) {
				pool.enemyCount.map.Add (type, 0);
			}
			pool.enemyCount.map[type] += 1;
		}
	}
}
