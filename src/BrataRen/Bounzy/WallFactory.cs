/*
 * Loads wall data from the bundled wall resource and sets its tier to 1; loading a save then
 * overwrites the tier, health and price.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class WallFactory
    {
        public static WallData CreateNew ()
        {
            TextAsset wallJson = Resources.Load<TextAsset>("Data/wall");
            WallData dataFromFile = JsonConvert.DeserializeObject<WallData>(wallJson.text);
            dataFromFile.currentTier = 1;
            return dataFromFile;
        }
    }
}
