/*
 * Builds fresh barracks state by deserializing the bundled Data/barracks JSON text asset and
 * starting it at tier 1, whatever tier the JSON holds.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace BrataRen.Bounzy
{
  public static class BarracksFactory
  {
    public static BarracksData CreateNew()
    {
      var textAsset = Resources.Load<TextAsset>("Data/barracks");
      var barracksData = JsonConvert.DeserializeObject<BarracksData>(textAsset.text);
      barracksData.currentTier = 1;

      return barracksData;
    }
  }
}
