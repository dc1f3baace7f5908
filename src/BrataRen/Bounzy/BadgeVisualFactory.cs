/*
 * Maps badge ids to sprites from a serialized list on a Resources asset named BadgeVisualFactory,
 * loaded the first time Instance is read; ranges of ids share sprites, and ids with no slot get
 * null.
 */
using UnityEngine;
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
  [CreateAssetMenu]
  public class BadgeVisualFactory : ScriptableObject
  {
    static BadgeVisualFactory instance;
    public static BadgeVisualFactory Instance
    {
      get
      {
        if (instance == null)
        {
          instance = Resources.Load<BadgeVisualFactory>("BadgeVisualFactory");
        }
        return instance;
      }
    }

    [SerializeField]
    List<Sprite> badgeImages;

    public Sprite GetBadgeSprite(int badgeId)
    {
      int badgeIndex = GetBadgeIndex(badgeId);
      if (badgeIndex > -1)
      {
        return badgeImages[badgeIndex];
      }

      return null;
    }

    /// <summary>
    /// Ids 1-3 map to slots 0-2, 4-10 to slot 3, 11-50 to slot 4 and 51-55 to slots 5-9 (53 gives
    /// 7); 0 gives -1, and lower or above-55 ids fail the caller's &gt; -1 check.
    /// </summary>
    private int GetBadgeIndex(int badgeId)
    {
      if (badgeId < 4)
      {
        return badgeId - 1;
      }
      else if (badgeId < 11)
      {
        return 3;
      }
      else if (badgeId <= 50)
      {
        return 4;
      }
      else if (badgeId <= 55)
      {
        return (badgeId - 50) + 4;
      }
      else
      {
        return -1;
      }
    }
  }
}
