/*
 * Supplies enemy stats and spawn weights for the running live event. On first use it loads the
 * event's enemies resource, sorts each enemy's health modifiers by fromLevel, and caches the
 * result in a static dictionary keyed by enemy type; every later call reuses that set.
 * CreateForStage scales a cached entry's health, currency and XP for a stage.
 * CalculateSpawnProbabilities returns one spawn entry for the event level for every unlocked enemy
 * except standard.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class LiveEventEnemyFactory
    {
        /// <summary>
        /// Null until the first public call and never reset here, so it stays tied to the event id
        /// read at that time.
        /// </summary>
        private static Dictionary<string, EnemyData> enemySet = null;

        private static void Load(string eventId)
        {
            enemySet = LoadDataSet("Data/Event/" + eventId + "/enemies");
        }

        private static Dictionary<string, EnemyData> LoadDataSet(string dataSet)
        {
            TextAsset enemiesJson = Resources.Load<TextAsset>(dataSet);
            EnemyData[] enemyData = JsonConvert.DeserializeObject<EnemyData[]>(enemiesJson.text);
            // Orders health modifiers by level, otherwise won't work.
            foreach (EnemyData data in enemyData)
            {
                Array.Sort(data.healthModifiers, delegate (Modifier x, Modifier y) { return x.fromLevel.CompareTo(y.fromLevel); });
            }

            // ToDictionary throws an ArgumentException if two enemies share a type.
            return enemyData.ToDictionary(e => e.type, e => e);
        }

        public static EnemyData CreateForStage (int stageLevel, string type)
        {
            if(enemySet == null)
            {
                Load(LiveEventUtils.GetEventId());
            }

            // Throws KeyNotFoundException for a type that is not in the set. The object returned
            // is the cached instance, and its fields are written in place below.
            EnemyData data = enemySet[type];

            // If there's an override available for this health
            if(data.healthOverrides.ContainsKey(stageLevel.ToString()))
            {
                data.health = data.healthOverrides[stageLevel.ToString()];
            }
            else
            {
                data.health = CalcUtils.Calculate(data.health, data.healthModifiers, stageLevel);
            }
            data.currencyReward = CalcUtils.Calculate(data.currencyReward, data.currencyModifiers, stageLevel);
            // XP grows geometrically with the stage: xpReward 10, multiplier 1.2 and stage 3 give
            // 10 * 1.2^2 = 14.4, which rounds to 14.
            data.xpReward = Mathf.RoundToInt(data.xpReward * Mathf.Pow(data.xpMultiplier, stageLevel - 1));
            return data;
        }

        public static List<SpawnProbability> CalculateSpawnProbabilities(int stageLevel, int eventLevel)
        {
            if (enemySet == null)
            {
                Load(LiveEventUtils.GetEventId());
            }

            List<SpawnProbability> spawnProbabilities = new List<SpawnProbability>();
            SpawnProbability spawnProbability;

            foreach(KeyValuePair<string, EnemyData> enemy in enemySet)
            {
                // The enemy whose id is standard never gets a spawn entry from this method.
                if(enemy.Value.id.Equals("standard"))
                {
                    continue;
                }
                else
                {
                    // Enemies are included only once unlocksAt is at or below the stage; one
                    // unlocking at 5 appears from stage 5 on.
                    if(enemy.Value.unlocksAt <= stageLevel)
                    {
                        spawnProbability = GetSpawnProbability(enemy.Value.id, eventLevel);
                        spawnProbability.type = enemy.Value.id;
                        spawnProbabilities.Add(spawnProbability);
                    }
                }
            }


            return spawnProbabilities;
        }

        /// <summary>
        /// Finds the enemy by its id rather than by its dictionary key. It returns the first spawn
        /// override whose region equals eventLevel, otherwise the first regular entry for that
        /// region, otherwise a default SpawnProbability.
        /// </summary>
        private static SpawnProbability GetSpawnProbability(string type, int eventLevel)
        {
            foreach (KeyValuePair<string, EnemyData> enemy in enemySet)
            {
                if(enemy.Value.id.Equals(type))
                {
                    // Overrides are checked first, so they win over regular entries for the same
                    // region.
                    for (int i = 0; i < enemy.Value.spawnOverrides.Length; i++)
                    {
                        if (enemy.Value.spawnOverrides[i].region == eventLevel)
                        {
                            return enemy.Value.spawnOverrides[i];
                        }
                    }

                    for (int i = 0; i < enemy.Value.spawnProbabilities.Length; i++)
                    {
                        if (enemy.Value.spawnProbabilities[i].region == eventLevel)
                        {
                            return enemy.Value.spawnProbabilities[i];
                        }
                    }
                }
            }

            // Reached when nothing matches; the caller still adds this default entry, labelled
            // with the type.
            return new SpawnProbability();
        }
    }
}
