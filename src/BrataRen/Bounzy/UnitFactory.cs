/*
 * Creates units from the bundled unit JSON, reloading it on every call. CreateUnit builds a base
 * unit, then scales damage linearly: base damage 10 with damageGainPerLevel 3 at power level 4
 * gives 10 + 3 * 3 = 19. The id is the power level as text.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class UnitFactory
    {
        public static UnitData CreateBaseUnit (UnitType unitType)
        {
            TextAsset unitJson = Resources.Load<TextAsset>("Data/unit");
            UnitData dataFromFile = JsonConvert.DeserializeObject<UnitData>(unitJson.text);
            dataFromFile.powerLevel = 1;
            dataFromFile.type = unitType;
            dataFromFile.id = dataFromFile.powerLevel.ToString();
            return dataFromFile;
        }

        public static UnitData CreateUnit(UnitType unitType, int powerLevel)
        {
            UnitData unit = CreateBaseUnit(unitType);
            unit.powerLevel = powerLevel;
            unit.id = unit.powerLevel.ToString();
            unit.damage = unit.damage + (unit.damageGainPerLevel * (powerLevel - 1));
            return unit;
        }
    }
}
