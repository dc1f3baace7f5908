/*
 * Spawns a wave of enemies each time the status becomes ENEMIES_SPAWNING, as long as the current
 * wave index does not exceed the stage's wave count. Custom stages take their enemies column by
 * column from fixed wave slot data, plus extra placed enemies on the first wave. Other stages pick
 * one enemy type and a random amount and scatter them over the six top-row columns. Every enemy
 * goes through CreateEnemy, which builds the entity, rolls shield and ranged flags, picks its
 * visual key, fires tutorial triggers, places it on the grid and registers it with the game
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entitas;
using Random = UnityEngine.Random;
using BrataRen.Framework.Context;
using UnityEngine;
using BrataRen.Framework.Services.AudioService;

namespace BrataRen.Bounzy {

    public class SimpleEnemySystem : IReactiveSystem, ISetPool, IReactiveExecuteSystem {

		Pool pool;
        Group rangedEnemyGroup, shieldedEnemyGroup;
        /// <summary>
        /// Make the strong and boss tutorial triggers fire only once for the life of this system.
        /// </summary>
        bool didSpawnStrongEnemy = false;
        bool didSpawnBoss = false;

        public TriggerOnEvent trigger { get { return GameMatcher.GameStatus.OnEntityAdded(); } }
        /// <summary>
        /// Maps numeric slot types to enemy type names; index 0 is the empty type, and slots with
        /// type 0 are skipped before lookup.
        /// </summary>
        private string[] _enemyTypes = new string[] { "", "standard", "strong", "superstrong", "kulou", "huoyuansu", "yanmo", "shitou", "BlackDragon", "RedDragon" };

        public void SetPool(Pool pool) {

            this.pool = pool;
            rangedEnemyGroup = pool.GetGroup(Matcher.AllOf(GameMatcher.Enemy, GameMatcher.Ranged).NoneOf(GameMatcher.Dead));
            shieldedEnemyGroup = pool.GetGroup(Matcher.AllOf(GameMatcher.Enemy, GameMatcher.Shield).NoneOf(GameMatcher.Dead));

        }

        public void Execute(List<Entity> entities) {

            if (pool.gameStatus.value.Equals(GameStatus.ENEMIES_SPAWNING)) {
                // Unhit state is finished before any new enemy is created; CreateEnemy may
                // register new unhit owners afterwards.
                GameManager.Instance.FinishUnhit();
                // Stage data comes from the shared context under game_context/game_data, the same
                // source CreateEnemy reads.
                GameData data = (GameData)Context.GetInstance().GetData("game_context", "game_data");
                if (data.world.stage.currentWaveIndex <= data.world.stage.waveCount) {
					if (data.world.stage.isACustomStage) {
						SpawnEnemiesForFixedLevel(data.world.stage);
                    }
                    else {
                        SpawnEnemies(data.world.stage);
                    } 
                } 
			}

		} 

        void SpawnEnemies(StageData stage) {

            string spawningEnemyType = SelectSpawningEnemyType(stage);
            // A null type means the wave just before a superstrong wave, which spawns nothing.
            if (string.IsNullOrEmpty(spawningEnemyType)) {
                return;
            }
            int spawnAmount = GetSpawnAmount(stage, spawningEnemyType);
            List<int> slots = new List<int>() { 0, 1, 2, 3, 4, 5 };
            // Index of the enemy that carries the chest, used only when this is the chest wave.
            int random = UnityEngine.Random.Range(0, spawnAmount);
            
			for (int i = 0; i < spawnAmount; i++) {
				if (slots.Count == 0) {
					throw new InvalidOperationException("No available slots for new enemy!");
				}
                EnemyData data = EnemyFactory.CreateForStage(stage.level, spawningEnemyType);
                int slot = slots[UnityEngine.Random.Range(0, slots.Count)];
                slots.Remove(slot);
                Index index = new Index(slot, 0);
                if (GridUtils.CanPlace(pool, index, data.size)) {
                    CreateEnemy(stage, data, index, (i == random && stage.currentWaveIndex == stage.chestWave) ? true : false);
                }
                else {
                    // A column the enemy cannot fit into is used up anyway, and i is stepped back
                    // so the same count is retried in another column; once all six columns are
                    // gone the loop throws.
                    i--;
                    continue;
                }
			}
			CheckSpawnTutorialTriggers(spawningEnemyType);
		} 

        void SpawnEnemiesForFixedLevel(StageData stage) {
            string spawningEnemyType = string.Empty;
            int random = 0;
            // On the chest wave the chest goes to a random column that has an enemy in the slot
            // data.
            if (stage.currentWaveIndex == stage.chestWave) {
                List<int> ls = new List<int>();
                for (int i = 0; i < 6; i++) {
                    if (stage.waveSlots[stage.currentWaveIndex - 1, i].type != 0)
                        ls.Add(i);
                }
                random = ls[Random.Range(0, ls.Count)];
            }
            for (int j = 0; j < 6; j++) {
                // waveSlots is indexed by wave number minus one and by column 0 to 5; type 0 marks
                // an empty column.
                if (stage.waveSlots[stage.currentWaveIndex - 1, j].type == 0) {
                    continue;
                }
                
                spawningEnemyType = GetEnemyType(stage.waveSlots[stage.currentWaveIndex - 1, j].type);
                Index index = new Index(j, 0);
				EnemyData data = EnemyFactory.CreateForStage(stage.level, spawningEnemyType);
				// Slot health overrides the health the factory gives the enemy.
				data.health = stage.waveSlots[stage.currentWaveIndex - 1, j].health;
				CreateEnemy(stage, data, index, (j == random && stage.currentWaveIndex == stage.chestWave) ? true : false);
				CheckSpawnTutorialTriggers(spawningEnemyType);
            }
            //first wave
            if (stage.currentWaveIndex == 1 && stage.initSlots != null) {
                // Extra enemies given with their own column and row are placed on the first wave
                // only and never carry the chest.
                if (stage.initSlots.Length > 0) {
                    for (int i = 0; i < stage.initSlots.Length; i++) {
                        spawningEnemyType = GetEnemyType(stage.initSlots[i].type);
                        Index index = new Index(stage.initSlots[i].column,stage.initSlots[i].row);
                        EnemyData data = EnemyFactory.CreateForStage(stage.level, spawningEnemyType);
                        data.health = stage.initSlots[i].health;
                        CreateEnemy(stage, data, index, false);
                        CheckSpawnTutorialTriggers(spawningEnemyType);
                    }
                }
            }
            
        }

		int GetSpawnAmount(StageData stage, string spawningEnemyType) {
            // Looks up the spawn count distribution for the type; types without one spawn 3
            // enemies.
            foreach (KeyValuePair<string,DistributedRandom> kv in stage.enemyCounts) {
                if (kv.Key == spawningEnemyType) {
                    DistributedRandom dr = stage.enemyCounts[spawningEnemyType];
                    return dr.GetRandom();
                }
            }
            return 3;
		}

        string SelectSpawningEnemyType(StageData stage) {
            // Shifting each superstrong wave down by one marks the wave before it; for waves {5},
            // wave 4 spawns nothing and wave 5 spawns superstrong.
            bool inSuperStrongEnemyWave = stage.superStrongEnemySpawnWaves.Select(i => i - 1).Contains(stage.currentWaveIndex);
            if (inSuperStrongEnemyWave)
                return null;

            // This check comes after the null case, so a wave that is both listed and directly
            // before another listed wave spawns nothing.
            if (ArrayExtensions.Contains(stage.superStrongEnemySpawnWaves, stage.currentWaveIndex)) {
				return "superstrong";
            }

            if (ArrayExtensions.Contains(stage.strongEnemySpawnWaves, stage.currentWaveIndex)) {
                // strongSpawnChance is a percentage: a chance of 30 gives strong when the roll in
                // 0..100 is below 30, else standard.
                float random = UnityEngine.Random.Range(0f, 100f);
                if (random < stage.strongSpawnChance) {
                    return "strong";
                }
            }

            return "standard";
        }

        string GetEnemyType(int _type) {
            // Example: type 12 wraps to 12 % 10 = 2, strong.
            return _enemyTypes[_type % _enemyTypes.Length];
        }

        private void CheckSpawnTutorialTriggers(string spawningEnemyType) {
            if (spawningEnemyType.Equals("strong") && !didSpawnStrongEnemy) {
                didSpawnStrongEnemy = true;
                TutorialController.context.AddTrigger("strong_enemy_spawned");
            }
            if (spawningEnemyType.Equals("superstrong") && !didSpawnBoss) {
                didSpawnBoss = true;
                TutorialController.context.AddTrigger("boss_spawned");
            }
        }
        void CreateEnemy(StageData stage, EnemyData data, Index index,bool isChestCarrier) {

			GameData gameData = (GameData)Context.GetInstance().GetData("game_context", "game_data");

			// Node starts at -1,-1 with no indices; GridUtils.Place at the end puts the entity on
			// the grid.
			Entity entity = pool.CreateEntity()
                                .AddEnemy(data)
                                .AddHealth(data.health, new List<Damage>())
                                .AddNode(new Index(-1, -1), new Index[0])
                                .AddEnemyHealthBarColor(EnemyVisualFactory.Instance.GetEnemyHealthBarColor(data.type))
                                .AddPrefab(data.prefab)
                                .AddWave(stage.currentWaveIndex)
                                .IsNewSpawnedEnemy(true);
            if (isChestCarrier) {
                // Chest carriers skip the shield and ranged rolls, so both flags stay unset.
                entity.CarriesChest(true);
            }
            else {
				// Shield and ranged enemies need the stage level to reach their start level and
				// the live count of that kind to be below its maximum.
				bool shouldSpawnShieldEnemy = stage.level >= stage.shieldedEnemyStartLevel && shieldedEnemyGroup.GetEntities().Length < stage.maxShieldedEnemy;
				bool shouldSpawnRangedEnemy = stage.level >= stage.rangedEnemyStartLevel && rangedEnemyGroup.GetEntities().Length < stage.maxRangedEnemy;
				
				entity.isShield = shouldSpawnShieldEnemy && data.hasShield && Random.Range(0f, 100f) < data.shieldProbability;
                if (data.type.Equals("standard") || data.type.Equals("strong") || data.type.Equals("superstrong")) {
                    // Only standard, strong and superstrong roll for ranged, using the data's
                    // percentage chance; dragons are always ranged and every other type never.
                    entity.isRanged = shouldSpawnRangedEnemy && data.isRanged && Random.Range(0f, 100f) < data.rangedProbability;
                }
                else if (data.type.Equals("BlackDragon") || data.type.Equals("RedDragon")) {
                    entity.isRanged = true;
                }
                else {
                    entity.isRanged = false;
                }
				// RangedEnemy mirrors Ranged; RangedEnemySystem selects its shooters by
				// RangedEnemy.
				entity.isRangedEnemy = entity.isRanged;
				if (entity.isShield) {
					TutorialController.context.AddTrigger("shielded_enemy_spawned");
				}
				if (entity.isRanged) {
					TutorialController.context.AddTrigger("ranged_enemy_spawned");
				}
            }
            string key;
            if (isChestCarrier) {
                key = "ChestEnemy";
                TutorialController.context.AddTrigger("chest_spawned");
            }
            else {
                // The visual key depends on the current wave, the type and the ranged flag, and
                // its value drives the special cases below.
                key = EnemyVisualFactory.Instance.GetEnemyVisual(gameData.world.stage.currentWaveIndex, data.type, entity.isRanged);
            }
            entity.AddEnemyVisual(key, data.type);

            OutLog.LogNormal("=======>CreateEnemy:"+entity.creationIndex);

            // A kulou key makes the entity an unhit owner, then every enemy, the new one included,
            // is checked again as a possible unhit user.
            if(key.Equals("kulou")) {
                GameManager.Instance.AddUnHitOwner(entity.creationIndex);
                foreach (var item in pool.GetGroup(GameMatcher.Enemy).GetEntities()) {
                    GameManager.Instance.CheckAddUnhitUser(item);
                }
                TutorialController.context.AddTrigger("kulou_appear");

            } else if (key.Equals("huoyuansu")) {
                TutorialController.context.AddTrigger("huoyuansu_appear");
            } else if (key.Equals("yanmo")) {

                TutorialController.context.AddTrigger("yanmo_appear");
            }else if (key.Equals("shitou")) {

                TutorialController.context.AddTrigger("shitou_appear");
            }
            // Placement comes last, after all components and flags are set, and is done without
            // the CanPlace check that SpawnEnemies makes.
            GridUtils.Place(pool, entity, index, data.size);
            // Registers the enemy with the game manager by type code and creation index.
            GameManager.Instance.AddEnemy(ConstData.GetType( data.type), entity.creationIndex);
        }

	}
}
