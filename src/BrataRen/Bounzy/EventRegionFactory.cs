/*
 * Looks up event region settings from a serialized list on a Resources asset named
 * EventRegionFactory, loaded the first time Instance is read.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace BrataRen.Bounzy {
  [CreateAssetMenu]
  public class EventRegionFactory : ScriptableObject {

    [SerializeField] private List<EventRegionData> regions;

    private static EventRegionFactory instance;

    public EventRegionFactory() { }

    public static EventRegionFactory Instance
    {
      get
      {
        if (instance == null)
        {
          instance = Resources.Load<EventRegionFactory>("EventRegionFactory");
        }
        return instance;
      }
    }

    /// <summary>
    /// Returns the first region in list order whose id matches and throws IndexOutOfRangeException
    /// when none does; the name lookup below behaves the same.
    /// </summary>
    public EventRegionData GetEventRegionDataById(string eventId) {
      return regions.Where(e => e.eventId == eventId).ToArray()[0];
    }

    public EventRegionData GetEventRegionDataByName(string eventName) {
      return regions.Where(e => e.eventName == eventName).ToArray()[0];
    }

    public Color GetEnemyColor(string eventName) {
      EventRegionData erd = GetEventRegionDataByName(eventName);
      // The integer Random.Range excludes its upper bound, so every color in the array can be
      // picked; an empty array makes the index throw.
      return erd.standardEnemyColors[Random.Range(0, erd.standardEnemyColors.Length)];
    }
  }
}
