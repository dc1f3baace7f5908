/*
 * Holds one hero unit's definition and its current level, and derives damage, the damage gain of
 * the next upgrade, and the upgrade cost from base values and modifier lists through
 * CalcUtils.Calculate. Each value is computed at level + 1, so a stored level of 0 gives the
 * first-level figures.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
    public class HeroUnitData
    {
        public string id;
        public string name;

        public int initialDamage;
        public Modifier [] damageModifiers;
        public Dictionary<string, int> damageOverrides;

        public int initialUpgradeCost;
        public Modifier [] upgradeCostModifiers;

        public int level;
        public int unlockLevel;

        public int life;

        public string prefab;

        public string icon;
        public string info;
        public string infoImage;

        public HeroUnitType heroUnitType;
        public HeroType heroType;

        public int Damage
        {
            get { return CalcUtils.Calculate(initialDamage, damageModifiers, level + 1); }
        }

        /// <summary>
        /// With level 3, Calculate runs at 5 and at 4, and the difference between them is returned.
        /// </summary>
        public int DamageUpgrade
        {
            // Uses next level damage minus current level damage
            get { return CalcUtils.Calculate(initialDamage, damageModifiers, level + 2) - CalcUtils.Calculate(initialDamage, damageModifiers, level + 1); }
        }

        public int UpgradeCost
        {
            get { return CalcUtils.Calculate(initialUpgradeCost, upgradeCostModifiers, level + 1); }
        }
    }
}
