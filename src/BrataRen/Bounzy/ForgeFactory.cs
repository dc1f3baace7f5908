/*
 * Builds fresh forge state from the bundled Data/forge JSON text asset, resetting it to tier 1.
 */
using UnityEngine;
using Newtonsoft.Json;

namespace BrataRen.Bounzy
{
  public static class ForgeFactory
  {
    public static ForgeData CreateNew()
    {
      var textAsset = Resources.Load<TextAsset>("Data/forge");
      var forgeData = JsonConvert.DeserializeObject<ForgeData>(textAsset.text);
      forgeData.currentTier = 1;

      return forgeData;
    }
  }
}
