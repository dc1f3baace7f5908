/*
 * Builds the hero unit list from the bundled herounits resource. When loading a save, it keeps the
 * bundled definitions and copies only each unit's level from the saved JSON, matched by id.
 */
using Newtonsoft.Json;

using System.Linq;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class HeroUnitFactory
    {
        public static HeroUnitData[] CreateDefault ()
        {
            TextAsset heroUnitsJson = Resources.Load<TextAsset>("Data/herounits");

            HeroUnitData[] heroUnits = JsonConvert.DeserializeObject<HeroUnitData[]>(heroUnitsJson.text);

            return heroUnits;
        }

        public static HeroUnitData[] LoadFromSavedData (string json)
        {
            HeroUnitData[] heroUnits = CreateDefault();

            HeroUnitData[] savedHeroUnits = JsonConvert.DeserializeObject<HeroUnitData[]>(json);
            // The loop runs over the bundled list, so saved units whose ids are not bundled are
            // dropped, and bundled units with no saved match keep their default level.
            for (int i = 0; i < heroUnits.Length; i++)
            {
                HeroUnitData saved = savedHeroUnits.FirstOrDefault(hu => hu.id == heroUnits[i].id);
                if (saved != null)
                    heroUnits[i].level = saved.level;
            }

            return heroUnits;
        }
    }
}
