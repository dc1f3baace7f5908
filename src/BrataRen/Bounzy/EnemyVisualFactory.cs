/*
 * Supplies prefab keys and health-bar styling for enemies from arrays on a Resources asset named
 * EnemyVisualFactory, loaded the first time Instance is read. Keys come from fixed slots of the
 * saga list by type. For wave play they come from the enemyVisuals list by type, wave and whether
 * the enemy is ranged. The styling getters sort types into three tiers: standard; superstrong or
 * any type starting with boss; and everything else.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
  [CreateAssetMenu]
  public class EnemyVisualFactory : ScriptableObject
  {
    [SerializeField]
    EnemyVisualData[] enemyVisuals;

    [SerializeField]
    EnemyVisualData[] enemySagaVisuals;

    [SerializeField]
    Color[] healthBarColors;

    [SerializeField]
    Material[] textMeshMaterials;

    [SerializeField]
    Color[] healthBarBorderColor;

    [SerializeField]
    float[] healthTextSize;

    private static EnemyVisualFactory instance;

    private EnemyVisualFactory() { }

    public static EnemyVisualFactory Instance
    {
      get
      {
        if (instance == null)
        {
          instance = Resources.Load<EnemyVisualFactory>("EnemyVisualFactory");
        }
        return instance;
      }
    }


    /// <summary>
    /// Needs at least 15 saga entries; boss_djinn uses slot 14 and djinn slot 13, and unknown types
    /// fall back to slot 0 like standard.
    /// </summary>
    public string GetEnemyVisual(string type)
    {
      switch (type)
      {
        case "standard": return enemySagaVisuals[0].objectKey; 
        case "boss_ghost": return enemySagaVisuals[1].objectKey; 
        case "boss_shielded": return enemySagaVisuals[2].objectKey; 
        case "boss_strong": return enemySagaVisuals[3].objectKey; 
        case "boss_fast": return enemySagaVisuals[4].objectKey; 
        case "boss_ranged": return enemySagaVisuals[5].objectKey; 
        case "boss_regenerator": return enemySagaVisuals[6].objectKey; 
        case "boss_djinn": return enemySagaVisuals[14].objectKey; 
        case "ghost": return enemySagaVisuals[7].objectKey; 
        case "shielded": return enemySagaVisuals[8].objectKey; 
        case "strong": return enemySagaVisuals[9].objectKey; 
        case "fast": return enemySagaVisuals[10].objectKey; 
        case "ranged": return enemySagaVisuals[11].objectKey; 
        case "regenerator": return enemySagaVisuals[12].objectKey; 
        case "djinn": return enemySagaVisuals[13].objectKey; 
        default: 
          return enemySagaVisuals[0].objectKey;
      }
    }

    /// <summary>
    /// Melee standard enemies cycle slots 0-3 by wave (wave 6 gives slot 2), and melee strong uses
    /// slot 4. Melee superstrong picks slot 5-7 from wave plus a random 0-2, so wave 4 with random
    /// 2 gives slot 5. Ranged standard takes the second-to-last slot, and ranged strong or
    /// superstrong the last. The six named types return their own name as the key; any other type
    /// gets slot 0.
    /// </summary>
    public string GetEnemyVisual(int wave, string type, bool ranged)
    {
      if (type.Equals("standard"))
      {
        if (ranged)
        {
          return enemyVisuals[enemyVisuals.Length - 2].objectKey;
        }
        else
        {
          return enemyVisuals[wave % 4].objectKey;
        }
      }
      else if (type.Equals("strong"))
      {
        if (ranged)
        {
          return enemyVisuals[enemyVisuals.Length - 1].objectKey;
        }
        else
        {
          return enemyVisuals[4].objectKey;
        }
      }
      else if (type.Equals("superstrong"))
      {
        if (ranged)
        {
          return enemyVisuals[enemyVisuals.Length - 1].objectKey;
        }
        else
        {
          int randomKey = UnityEngine.Random.Range(0, 3);
          return enemyVisuals[5 + (wave + randomKey) % 3].objectKey;
        }
      }
      else if (type.Equals("kulou") || type.Equals("huoyuansu") || type.Equals("yanmo") || type.Equals("shitou") || type.Equals("BlackDragon") || type.Equals("RedDragon"))
      {
        return type;
      }

      return enemyVisuals[0].objectKey;
    }

    public Color GetEnemyHealthBarColor(string type)
    {
      if (type.Equals("standard"))
      {
        return healthBarColors[0];
      }
      else if (type.Equals("superstrong") || type.StartsWith("boss"))
      {
        return healthBarColors[2];
      }

      return healthBarColors[1];
    }

    public Material GetEnemyHealthBarTextMeshMaterial(string type)
    {
      if (type.Equals("standard"))
      {
        return textMeshMaterials[0];
      }
      else if (type.Equals("superstrong") || type.StartsWith("boss"))
      {
        return textMeshMaterials[2];
      }

      return textMeshMaterials[1];
    }

    public Color GetEnemyHealthBarBorderColor(string type)
    {
      if (type.Equals("standard"))
      {
        return healthBarBorderColor[0];
      }
      else if (type.Equals("superstrong") || type.StartsWith("boss"))
      {
        return healthBarBorderColor[2];
      }

      return healthBarBorderColor[1];
    }

    /// <summary>
    /// Only two sizes: slot 0 for standard, superstrong and boss types, slot 1 for the rest.
    /// </summary>
    public float GetEnemyHealthTextSize(string type)
    {
      if (type.Equals("standard") || type.Equals("superstrong") || type.StartsWith("boss"))
      {
        return healthTextSize[0];
      }

      return healthTextSize[1];
    }
  }

  /// <summary>
  /// Serializable so each prefab key can be edited in the inspector arrays above.
  /// </summary>
  [System.Serializable]
  public class EnemyVisualData
  {
    public string objectKey;
  }
}
