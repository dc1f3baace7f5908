/*
 * Handles the enemy turn around a status change. An ENEMIES_ATTACKING status is moved to
 * ENEMIES_ATTACK_OVER, and an entity whose status became ENEMIES_SPAWNING is moved to
 * ENEMIES_ADVANCING before the next wave spawns. Levels up to 10 use per-lane codes from
 * stage.waves. Higher levels pick one enemy type per wave and scatter that many enemies over
 * random free slots in row 0. CreateEnemy sets up each entity: chest carrier, or a random shield
 * and ranged roll gated by the stage's start levels. It then picks the visual and places the
 * entity on the grid.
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
	public class EnemySystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {
		Pool pool;
		Group rangedEnemyGroup;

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
			// This check reads the pool's status before any spawning in this call, so it acts on
			// the status that triggered the reaction.
			if (pool.gameStatus.value == GameStatus.ENEMIES_ATTACKING) {
				pool.gameStatusEntity.ReplaceGameStatus (GameStatus.ENEMIES_ATTACK_OVER);
			}

			foreach (var entity in entities) {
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
			// Find out what type of enemy should be spawned
			string spawningEnemyType = SelectSpawningEnemyType (stage);

			// Boss spawns on one of the last wave. The wave is skipped
			if (string.IsNullOrEmpty (spawningEnemyType)) {
				return;
			}

			// Enemies spawn randomly in one of the six positions
			int enemyAmount = GetSpawnAmount (stage, spawningEnemyType);
			// Each slot is removed once drawn, whether or not the enemy fits, so a wave tries at
			// most six slots.
			var slots = new List<int> () {
				0, 1, 2, 3, 4, 5
			};

			// The chest goes to the i-th placed enemy, and only on the chest wave. Since a failed
			// slot repeats the same i, a retry keeps that choice.
			var chestEnemyIndex = UnityEngine.Random.Range (0, enemyAmount);
			for(int i = 0; i < enemyAmount; i++) {
				// Reached when placement failed often enough to use up all six slots before
				// enemyAmount enemies were placed.
				if (slots.Count == 0) {
					throw new InvalidOperationException("No available slots for new enemy!");
				}

				var data = EnemyFactory.CreateForStage(stage.level, spawningEnemyType);
				
				var slotIndex = slots [UnityEngine.Random.Range (0, slots.Count)];
				slots.Remove (slotIndex);
				var index = new Index (slotIndex, 0);
				// On failure, i-- repeats this iteration with new data and a new slot, so
				// enemyAmount counts successful placements.
				if (GridUtils.CanPlace (pool, index, data.size)) {
					CreateEnemy (stage, data, index, i == chestEnemyIndex && stage.currentWaveIndex == stage.chestWave);
				} else {
					i--;
				}
			}

			if (spawningEnemyType.Equals("strong") && !didSpawnStrongEnemy) {
				didSpawnStrongEnemy = true;
				TutorialController.context.AddTrigger("strong_enemy_spawned");
			}

			// Here "superstrong" is what fires "boss_spawned", at most once per system instance.
			if (spawningEnemyType.Equals("superstrong") && !didSpawnBoss) {
				didSpawnBoss = true;
				TutorialController.context.AddTrigger("boss_spawned");
			}
		}

		void SpawnEnemiesForFixedLevel (StageData stage) {
			string enemyType = string.Empty;
			bool hasStrong = false;
			bool hasBoss = false;
			int chestEnemySlot = 0;
			if (stage.currentWaveIndex == stage.chestWave) {
				List<int> slotIndexes = new List<int> ();
				for (int slot = 0; slot < 6; slot++) {
					// Rows are read at currentWaveIndex - 1, and the chest lane is drawn from
					// lanes with nonzero codes.
					if (stage.waves[stage.currentWaveIndex - 1, slot] != 0) {
						slotIndexes.Add (slot);
					}
				}
				chestEnemySlot = slotIndexes[UnityEngine.Random.Range (0, slotIndexes.Count)];
			}

			for (int lane = 0; lane < 6; lane++) {
				// In this system code 3 maps to "superstrong"; codes other than 0 to 3 reuse the
				// previous type.
				if (stage.waves[stage.currentWaveIndex - 1, lane] == 1) { enemyType = "standard"; } 
				else if (stage.waves[stage.currentWaveIndex - 1, lane] == 2) { enemyType = "strong"; } 
				else if (stage.waves[stage.currentWaveIndex - 1, lane] == 3) { enemyType = "superstrong"; } 
				else if (stage.waves[stage.currentWaveIndex - 1, lane] == 0) { continue; }

				var index = new Index (lane, 0);
				var data = EnemyFactory.CreateForStage (stage.level, enemyType);

				CreateEnemy (stage, data, index, lane == chestEnemySlot && stage.currentWaveIndex == stage.chestWave);
				if (enemyType.Equals("strong")) { hasStrong = true; }
				if (enemyType.Equals("superstrong")) { hasBoss = true; }

                
			}

			if (hasStrong && !didSpawnStrongEnemy) {
				didSpawnStrongEnemy = true;
				TutorialController.context.AddTrigger("strong_enemy_spawned");
			}

			if (hasBoss && !didSpawnBoss) {
				didSpawnBoss = true;
				TutorialController.context.AddTrigger("boss_spawned");
			}
		}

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

		string SelectSpawningEnemyType (StageData stage) {
			// The wave just before any superstrong wave counts as the boss wave and spawns
			// nothing. For example, with superstrong waves {10}, wave 9 returns null and wave 10
			// returns "superstrong".
			bool isBossWave = stage.superStrongEnemySpawnWaves.Select (i => i - 1).Contains (stage.currentWaveIndex);

			if (isBossWave) {
				return null;
			}

			if (stage.superStrongEnemySpawnWaves.Contains (stage.currentWaveIndex)) {
				return "superstrong";
			} else if (stage.strongEnemySpawnWaves.Contains (stage.currentWaveIndex)) {
				// The roll is a percentage. With strongSpawnChance 30, rolls below 30 give
				// "strong" and the rest fall through to "standard".
				var strongProb = UnityEngine.Random.Range (0.0f, 100.0f);
				if (strongProb < stage.strongSpawnChance) {
					return "strong";
				}
			}

			// Just a standard enemy
			return "standard";
		}

		void CreateEnemy (StageData stage, EnemyData data, Index index, bool isChestCarrier) {
			GameData gameData = (GameData)Context.GetInstance ().GetData ("game_context", "game_data");

			var entity = pool.CreateEntity ()
				.AddEnemy (data)
				.AddHealth (data.health, new List<Damage> ())
				.AddNode (new Index (-1, -1), new Index[0])
				.AddEnemyHealthBarColor (EnemyVisualFactory.Instance.GetEnemyHealthBarColor (data.type))
				.AddPrefab (data.prefab)
				.AddWave (stage.currentWaveIndex);

			if (entity.enemy.data.speed > 0) {
				entity.AddSpeed (data.speed);
			}

			if (isChestCarrier) {
				// Chest carriers skip the shield and ranged rolls, so they are never shielded or
				// ranged.
				entity.CarriesChest (true);

                
            } else {
				// A shield needs all three: the stage level at or above its start level,
				// data.hasShield, and a roll below shieldProbability out of 100. Ranged works the
				// same way.
				bool isShieldWaveStarted = stage.level >= stage.shieldedEnemyStartLevel;
				bool isRangedWaveStarted = stage.level >= stage.rangedEnemyStartLevel;

				entity.isShield = isShieldWaveStarted && data.hasShield && UnityEngine.Random.Range (0.0f, 100.0f) < data.shieldProbability;
				entity.isRanged = isRangedWaveStarted && data.isRanged && UnityEngine.Random.Range (0.0f, 100.0f) < data.rangedProbability;

				if (entity.isShield) {
					TutorialController.context.AddTrigger ("shielded_enemy_spawned");
				}

				if (entity.isRanged) {
					TutorialController.context.AddTrigger ("ranged_enemy_spawned");
				}
			}

			string visual;
			if (isChestCarrier) {
				visual = "ChestEnemy";
				TutorialController.context.AddTrigger ("chest_spawned");
			} else {
				// The visual depends on the current wave, the enemy type and whether the ranged
				// roll succeeded.
				visual = EnemyVisualFactory.Instance.GetEnemyVisual (gameData.world.stage.currentWaveIndex, data.type, entity.isRanged);
			}

			entity.AddEnemyVisual (visual, data.type);
			GridUtils.Place (pool, entity, index, data.size);
		}

		void EnemyHitsWallAnimation (Vector3 pos) {
			GameObject particle = ObjectPool.GetInstance ().GetObject ("enemy_hit_wall_particle");
			GameServices.GetAudioService().PlayEffect ("walldamage");

			particle.transform.localScale = Vector3.one;
			var duration = particle.GetComponent<ParticleSystem> ().main.duration;
			// Subtracting a negative y puts the particle 1.2 units above pos.
			particle.transform.position = pos - new Vector3 (0, -1.2f, 0);
			particle.transform.localEulerAngles = new Vector3 (0, 0, 0);
			particle.SetActive (true);

			// The pooled particle goes back to ObjectPool after its main duration.
			Util.DelayedCall (duration, () => {
				ObjectPool.GetInstance ().ReturnObject (particle);
			});
		}
	}
}
