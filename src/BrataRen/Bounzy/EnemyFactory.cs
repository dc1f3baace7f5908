/*
 * Turns JSON enemy definitions into per-stage stats and spawn chances. The first call to
 * CreateForStage or CalculateSpawnProbabilities reads all four data sets from Resources: base,
 * easy, normal and hard, each keyed by enemy type. GetEnemySet does not load them, so it returns
 * null until one of those calls has run. CreateForStage takes the base entry and sets health from
 * a per-stage override or from a curve chosen by the static difficulty. It then scales currency
 * and XP by stage. Spawn chances come from per-region entries of unlocked non-standard enemies,
 * and overrides win over defaults.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;

namespace BrataRen.Bounzy
{
  public static class EnemyFactory
  {
    static Dictionary<string, EnemyData> enemySet;
    static Dictionary<string, EnemyData> easyEnemySet, normalEnemySet, hardEnemySet;

    static void Load()
    {
      easyEnemySet    = LoadDataSet("Data/enemies-easy");
      normalEnemySet  = LoadDataSet("Data/enemies-normal");
      hardEnemySet    = LoadDataSet("Data/enemies-hard");
      enemySet        = LoadDataSet("Data/enemies");
    }

    static Dictionary<string, EnemyData> LoadDataSet(string dataSet)
    {

      var textAsset = Resources.Load<TextAsset>(dataSet);
      EnemyData[] enems = JsonConvert.DeserializeObject<EnemyData[]>(textAsset.text);

      // Health modifiers are put in ascending fromLevel order before any curve is calculated; a
      // null healthModifiers array makes Array.Sort throw.
      foreach(EnemyData e in enems) Array.Sort(e.healthModifiers, (Modifier x, Modifier y) => x.fromLevel.CompareTo(y.fromLevel));

      // ToDictionary throws if two entries in one data set share a type.
      return enems.ToDictionary(e => e.type, e => e);
    }

    static EnemyDifficulty difficulty = EnemyDifficulty.Default;

    public static Dictionary<string, EnemyData> GetEnemySet(EnemyDifficulty difficulty)
    {
      switch (difficulty)
      {
        case EnemyDifficulty.Easy:   return easyEnemySet;
        case EnemyDifficulty.Hard:   return hardEnemySet;
        case EnemyDifficulty.Normal: return normalEnemySet;
        default: return enemySet; // default
      }
    }

    public static EnemyData CreateForStage(int stageLevel, string type)
    {
      if(enemySet == null) Load();

      EnemyData en = enemySet[type];

      // Overrides are keyed by the stage number as a string, e.g. "12", and replace health
      // outright with no modifier scaling.
      if(en.healthOverrides.ContainsKey(stageLevel.ToString()))
      {
        en.health = en.healthOverrides[stageLevel.ToString()];
      }
      else
      {

        // Calculate current health
        int standardHealth = 0, adjHealth = 0;

        // When no updatestage value is saved this is -1, so step becomes stageLevel + 1.
        int updateStage = GameServices.GetDB().GetInt("updatestage", -1);

        // Extremely slow update; every stage by 1.
        int step = stageLevel-updateStage;

        // Each difficulty takes a standard health from its own data set and an adjusted health
        // from the base set. It shifts standard toward adjusted by GetFixPerStep per stage past
        // updatestage, capped at adjusted. Example: standard 1000, adjusted 1500, fix 10, step 20
        // gives min(1200, 1500) = 1200, and from step 50 on it stays 1500.
        switch(difficulty)
        {
          case EnemyDifficulty.Normal: 
            EnemyData nEnem = normalEnemySet[type];
            standardHealth = CalcUtils.Calculate(nEnem.health, nEnem.healthModifiers, stageLevel);
            adjHealth      = CalcUtils.Calculate(en.health,    en.healthModifiers,    stageLevel);

            if(adjHealth > standardHealth)
            {
              en.health = Mathf.Min(standardHealth+GetFixPerStep(type)*step, adjHealth); // Min
            }
            else
            {
              en.health = Mathf.Max(standardHealth-GetFixPerStep(type)*step, adjHealth); // Get the larger one
            }
            break;

          case EnemyDifficulty.Easy: 
            EnemyData esEnem = easyEnemySet[type];
            standardHealth = CalcUtils.Calculate(esEnem.health, esEnem.healthModifiers, stageLevel);
            adjHealth      = CalcUtils.Calculate(en.health,     en.healthModifiers,    stageLevel);

            en.health = Mathf.Max(standardHealth-GetFixPerStep(type)*step, adjHealth); // Get the larger one

            if(adjHealth > standardHealth)
            {
              en.health = Mathf.Min(standardHealth+GetFixPerStep(type)*step, adjHealth); // Min
            }
            else
            {
              en.health = Mathf.Max(standardHealth-GetFixPerStep(type)*step, adjHealth); // Get the larger one
            }
            break;

          case EnemyDifficulty.Hard: 
            EnemyData hEnem = hardEnemySet[type];
            standardHealth = CalcUtils.Calculate(hEnem.health, hEnem.healthModifiers, stageLevel);
            adjHealth      = CalcUtils.Calculate(en.health,    en.healthModifiers,    stageLevel);

            en.health = Mathf.Max(standardHealth-GetFixPerStep(type)*step, adjHealth); // Get the larger one

            if(adjHealth > standardHealth)
            {
              en.health = Mathf.Min(standardHealth+GetFixPerStep(type)*step, adjHealth); // Min
            }
            else
            {
              en.health = Mathf.Max(standardHealth-GetFixPerStep(type)*step, adjHealth); // Get the larger one
            }
            break;

          default: 
            en.health = CalcUtils.Calculate(en.health, en.healthModifiers, stageLevel);
            break;
        }
      }

      en.currencyReward = CalcUtils.Calculate(en.currencyReward, en.currencyModifiers, stageLevel);

      // XP grows geometrically as xpReward * xpMultiplier^(stage-1), rounded; stage 1 leaves it
      // unchanged, and 100 with multiplier 1.1 at stage 3 gives 121.
      en.xpReward = Mathf.RoundToInt(en.xpReward * Mathf.Pow(en.xpMultiplier, stageLevel - 1));
            
      return en;
    }

    /// <summary>
    /// Health shifted per stage when blending curves: 50 for superstrong, 10 for every other type.
    /// </summary>
    public static int GetFixPerStep(string enemyType)
    {
      switch(enemyType)
      {
        case "standard"    : return 10;
        case "strong"      : return 10;
        case "superstrong" : return 50;
        default            : return 10;
      }
    }

    /// <summary>
    /// Includes enemies whose unlocksAt is at or below the stage, skips the one whose id is
    /// standard, and stamps each result with its enemy id.
    /// </summary>
    public static List<SpawnProbability> CalculateSpawnProbabilities(int stage)
    {
      if(enemySet == null) Load();

      List<SpawnProbability> enemyProbabilities = new List<SpawnProbability>();

      foreach(KeyValuePair<string, EnemyData> kv in enemySet)
      {
        if(kv.Value.id.Equals("standard")) continue;
        
        if(kv.Value.unlocksAt <= stage) 
        {
          SpawnProbability s = GetSpawnProbability(kv.Value.id, stage);
          s.type = kv.Value.id;
          enemyProbabilities.Add(s);
        }
      }

      return enemyProbabilities;
    }

    /// <summary>
    /// Matches enemies by id rather than dictionary key. Data regions count from 1, so region 0
    /// matches entries marked 1. Overrides are searched before default probabilities, and a default
    /// SpawnProbability is returned when nothing matches.
    /// </summary>
    static SpawnProbability GetSpawnProbability(string type, int stage)
    {
      foreach(KeyValuePair<string, EnemyData> kv in enemySet)
      {
        if(kv.Value.id.Equals(type))
        {
          int region = RegionFactory.Instance.GetRegionForStage(stage);

          for(int i=0; i < kv.Value.spawnOverrides.Length; i++)
          {
            if(kv.Value.spawnOverrides[i].region == region+1) // Region is zero-indexed
            {
              return kv.Value.spawnOverrides[i];
            }
          }

          for(int j=0; j < kv.Value.spawnProbabilities.Length; j++)
          {
            if(kv.Value.spawnProbabilities[j].region == region+1) // Region is zero-indexed
            {
              return kv.Value.spawnProbabilities[j];
            }
          }
        }
      }
      return new SpawnProbability();
    }
  }
}
