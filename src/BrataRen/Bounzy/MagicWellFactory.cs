/*
 * Loads the magic well definition from the bundled magicwell resource and resets its tier to 0,
 * whereas the wall starts at tier 1.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class MagicWellFactory
    {
        public static MagicWellData CreateNew ()
        {
            TextAsset magicWellJson = Resources.Load<TextAsset>("Data/magicwell");
            MagicWellData dataFromFile = JsonConvert.DeserializeObject<MagicWellData>(magicWellJson.text);
            dataFromFile.currentTier = 0;
            return dataFromFile;
        }
    }
}
