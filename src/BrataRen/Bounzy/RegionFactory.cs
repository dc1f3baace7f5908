/*
 * Assigns a region to each stretch of stages on a seeded map that grows on demand. On first access
 * the singleton loads its asset and sets every region's unlock stage. It starts the map with the
 * indices 0 up to the number of regions unlocked at stage 0, then appends initialRegionCount + 1
 * shuffled groups. Lookups turn a stage into a map index, extend the map if needed, and return
 * that region's id, boss, sprites or a random enemy color.
 */
using Newtonsoft.Json;

using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [CreateAssetMenu]
    public class RegionFactory : ScriptableObject
    {
        [SerializeField]
        private List<RegionData> regions;

        /// <summary>
        /// Maps each map index to a region index; entries are only appended, so earlier entries
        /// never change.
        /// </summary>
        private List<int> mapRegions;
        private System.Random mapRandom;
        /// <summary>
        /// Count of map entries generated so far; times 10, it gives the stage whose unlocked pool
        /// the next group draws from.
        /// </summary>
        private int creatingRegionGroup;

        /// <summary>
        /// A fixed seed with the same unlock stages gives the same region order on every run.
        /// </summary>
        public int mapSeed;

        public int stagePerRegion;
        public int stagePerEventRegion;
        public int fastRegion;

        public int initialRegionCount;

        public Sprite goldChest;
        public Sprite goldChestOpened;

        public Sprite diamondChest;
        public Sprite diamondChestOpened;

        private static RegionFactory instance;

        private RegionFactory()
        {

        }

        public static RegionFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.Load<RegionFactory>("RegionFactory");
                    instance.InitializeFactory();
                }

                return instance;
            }
        }

        private void InitializeFactory()
        {
            for(int i = 0; i < regions.Count; i++)
            {
                regions[i].Initialize();
            }

            // Ranges over indices rather than the pool's contents: with three regions unlocked at
            // stage 0, the map starts as 0, 1, 2.
            mapRegions = new List<int>(System.Linq.Enumerable.Range(0, GetUnlockedRegionPool(0).Count));
            creatingRegionGroup = mapRegions.Count;

            mapRandom = new System.Random(mapSeed);
            for(int i = 0; i < initialRegionCount; i++)
            {
                CreateNextRegionGroup();
            }

            CreateNextRegionGroup();
        }

        public List<int> GetUnlockedRegionPool(int stage)
        {
            List<int> regionPool = new List<int>();

            for(int i = 0; i < regions.Count; i++)
            {
                if(regions[i].IsUnlockedForStage(stage))
                {
                    regionPool.Add(i);
                }
            }

            return regionPool;
        }

        public Color GetEnemyColor(int stage)
        {
            int currentRegion = GetRegionForStage(stage);
            return regions[currentRegion].standardEnemyColors[UnityEngine.Random.Range(0, regions[currentRegion].standardEnemyColors.Length)];
        }

        public int GetRegionForIndex(int index)
        {
            CreateRegionIfDoesntExist(index);

            return mapRegions[index];
        }

        public int GetRegionForStage(int stage)
        {
            // Stages are 1-based: with stagePerRegion 10, stages 1 to 10 map to index 0 and stages
            // 11 to 20 to index 1.
            int index = Mathf.FloorToInt((stage - 1) / stagePerRegion);
            CreateRegionIfDoesntExist(index);
            return mapRegions[index];
        }

        public string GetRegionNameForStage(int stage)
        {
            return regions[GetRegionForStage(stage)].id;
        }

        public string GetBossForStage(int stage)
        {
            return regions[GetRegionForStage(stage)].boss;
        }

        public bool IsFastRegion(int stage)
        {
            return GetRegionForStage(stage) == fastRegion;
        }

        public Sprite GetRegionBackgroundForStage(int stage)
        {
            return regions[GetRegionForStage(stage)].background;
        }

        public Sprite GetRegionPatchForStage(int stage)
        {
            return regions[GetRegionForStage(stage)].backgroundPatch;
        }

        /// <summary>
        /// Appends whole groups, recursing until the requested index is in range.
        /// </summary>
        private void CreateRegionIfDoesntExist(int region)
        {
            if(region < mapRegions.Count)
            {
                return;
            }

            CreateNextRegionGroup();
            CreateRegionIfDoesntExist(region);
        }

        private void CreateNextRegionGroup()
        {
            // With 12 entries generated so far, regions unlocked by stage 120 are eligible.
            int stage = creatingRegionGroup * 10;

            List<int> regionPool = GetUnlockedRegionPool(stage);
            int availableRegions = regionPool.Count;

            // The last two regions placed are held back, so a new group does not open by repeating
            // them.
            List<int> newMapRegions = new List<int>(mapRegions.TakeLast(2));

            regionPool = new List<int>(regionPool.Except(newMapRegions));

            // Places one entry per unlocked region. With regions A to E and a map ending in C, D,
            // the first three picks come from A, B and E; C and D then rejoin the pool for the
            // last two picks, or earlier if the pool empties.
            for(int i = 0; i < availableRegions; i++)
            {
                if(regionPool.Count == 0)
                {
                    regionPool.AddRange(newMapRegions);
                    newMapRegions.Clear();
                }

                int randomIndex = regionPool[mapRandom.Next(regionPool.Count)];
                mapRegions.Add(randomIndex);

                regionPool.Remove(randomIndex);

                // Clear region cooldown
                if(i == 2)
                {
                    regionPool.AddRange(newMapRegions);
                    newMapRegions.Clear();
                }
            }

            creatingRegionGroup += availableRegions;
        }
    }
}
