/*
 * Builds stage definitions. Init must run first, because it loads the stage list and the per-level
 * custom flags. CreateStage(level) either assembles a fixed layout from Data/FixedStages for a
 * flagged level or picks a stage from the list by level, then sets fixed values and empty tallies.
 * The event overload reads the stage from the event's own list instead.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class StageFactory
    {
        /// <summary>
        /// Both stay null until Init runs, and CreateStage throws NullReferenceException before
        /// then.
        /// </summary>
        private static StageData[] stages;
        private static Dictionary<int, IsACustomStage> isACustomStageData = null;

        // This must be called only once, at the beginning of the app.
        public static void Init ()
        {
            TextAsset stageJson = Resources.Load<TextAsset>("Data/stage");
            stages = JsonConvert.DeserializeObject<StageData[]>(stageJson.text);


            TextAsset stageTypeJson = Resources.Load<TextAsset>("Data/stage-type");
            isACustomStageData = new Dictionary<int, IsACustomStage>();
            IsACustomStage[] isACustomStages = JsonConvert.DeserializeObject<IsACustomStage[]>(stageTypeJson.text);

            for( int i = 0; i < isACustomStages.Length; i++)
            {
                // Dictionary.Add throws if two entries share a level.
                isACustomStageData.Add(isACustomStages[i].level, isACustomStages[i]);
            }
        }

        public static StageData CreateStage (int level)
        {
            StageData stage;

            IsACustomStage isACustomStage = null;
            if(isACustomStageData.ContainsKey(level))
            {
                isACustomStage = isACustomStageData[level];
            }

            // Levels missing from stage-type, or flagged false, use the regular rotation.
            if(isACustomStage != null && isACustomStage.value)
            {
                TextAsset customStage = Resources.Load<TextAsset>("Data/FixedStages/stage" + level);
                CustomStageData customStageData = JsonConvert.DeserializeObject<CustomStageData>(customStage.text);


                // A stageIndex past the end of the list falls back to the rotation rule.
                if (customStageData.stageIndex < stages.Length)
                {
                    stage = stages[customStageData.stageIndex];
                }
                else {
                    stage = level <= 10 ? stages[0] : stages[(level - 1 - 10) % stages.Length];
                }

                // Each wave row has six columns; data[j] holds the type at index 0 and the health
                // at index 1 for column j.
                WaveSlotData[,] FixedWaveSlots = new WaveSlotData[customStageData.wavesData.Length, 6];

                for (int i = 0; i < customStageData.wavesData.Length; i++)
                {
                    CustomStageData.EnemyInfo tempEnemyInfo = customStageData.wavesData[i];

                    for (int j = 0; j < 6; j++)
                    {
                        // Every wave cell is created, including type 0, whereas initial slots skip
                        // type 0.
                        FixedWaveSlots[i, j] = new WaveSlotData();
                        FixedWaveSlots[i, j].row = i;
                        FixedWaveSlots[i, j].column = j;
                        FixedWaveSlots[i, j].type = tempEnemyInfo.data[j][0];
                        FixedWaveSlots[i, j].health = tempEnemyInfo.data[j][1];
                    }
                }
                stage.waveSlots = FixedWaveSlots;

                // initSlots
                if (customStageData.initData != null && customStageData.initData.Length > 0)
                {
                    List<WaveSlotData> initSlotList = new List<WaveSlotData>();
                    for (int i = 0; i < customStageData.initData.Length; i++)
                    {
                        CustomStageData.EnemyInfo tempEnemyInfo = customStageData.initData[i];
                        for (int j = 0; j < 6; j++)
                        {

                            // Slots with type 0 are skipped, so only nonzero cells become initial
                            // slots.
                            if (tempEnemyInfo.data[j][0] == 0)
                            {
                                continue;
                            }

                            WaveSlotData slot = new WaveSlotData();
                            // The row comes from the entry's own index field, not from its
                            // position in initData.
                            slot.row = tempEnemyInfo.index;
                            slot.column = j;
                            slot.type = tempEnemyInfo.data[j][0];
                            slot.health = tempEnemyInfo.data[j][1];
                            initSlotList.Add(slot);
                        }
                    }
                    stage.initSlots = initSlotList.ToArray();
                }
                else
                {
                    // Without init data, initSlots is left null rather than empty.
                    stage.initSlots = null;
                }
            }
            else {
                // Levels 1 to 10 all use stages[0], and later levels cycle: with 5 stages, level
                // 11 uses index 0, level 15 uses index 4, and level 16 uses index 0 again.
                stage = level <= 10 ? stages[0] : stages[(level - 1 - 10) % stages.Length];
            }
            stage.isACustomStage = isACustomStage != null ? isACustomStage.value : false;

            // These values are set on every non-event stage, replacing whatever the JSON held.
            stage.shieldedEnemyStartLevel = 15;
            stage.rangedEnemyStartLevel = 31;
            stage.level = level;

            stage.attackDurations = new List<float>();
            stage.powerUpCounts = new Dictionary<string, int>();
            stage.heroUsage = new Dictionary<string, HeroUsageData>();

            stage.chest = null;

            stage.useableLightningPowerUp = 3;
            stage.useableMeteorPowerUp = 3;
            stage.enemyDamages = new Dictionary<string, int>();

            return stage;
        }

        /// <summary>
        /// Rereads the event's stage JSON on every call; eventLevel is 1-based.
        /// </summary>
        public static StageData CreateStage (int level, int eventLevel, string eventId)
        {
            TextAsset stageJson = Resources.Load<TextAsset>("Data/Event/" + eventId + "/stage");
            StageData[] stages = JsonConvert.DeserializeObject<StageData[]>(stageJson.text);
            StageData stage = stages[eventLevel - 1];
            // Level 5, liveEventOffset 100 and eventLevel 2 give 5 + 100 + 1 = 106.
            stage.level = level + stage.liveEventOffset + eventLevel - 1;

            stage.attackDurations = new List<float>();
            stage.powerUpCounts = new Dictionary<string, int>();
            stage.heroUsage = new Dictionary<string, HeroUsageData>();

            stage.chest = null;

            stage.useableLightningPowerUp = 3;
            stage.useableMeteorPowerUp = 3;
            stage.enemyDamages = new Dictionary<string, int>();

            return stage;
        }
    }

    public class FixedStage
    {
        public int[,] fixedStageWaves;
    }
    public class CustomStageData
    {
        public int stageIndex;
        public EnemyInfo[] wavesData;
        public EnemyInfo[] initData;

        public class EnemyInfo
        {
            public int index;
            public List<int[]> data;
        }
    }

    /// <summary>
    /// One row of the stage-type JSON, saying whether a level uses a fixed layout.
    /// </summary>
    public class IsACustomStage
    {
        public int level;
        public bool value;
    }
}
