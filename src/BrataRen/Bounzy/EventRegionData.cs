/*
 * Per-event settings: id, name, boss, background sprite and the tint pool for standard enemies.
 */
using System;
using UnityEngine;

namespace BrataRen.Bounzy {

  [Serializable]
  public class EventRegionData {

    public string eventId;
    public string eventName;
    public string boss;
    public Sprite background;
    public Color[] standardEnemyColors;
  }
}
