/*
 * Barracks settings and state: tier, level cap, unit cap per type, level difference, and the
 * level-up XP and upgrade cost, each given as a base value plus modifiers. As a struct it is
 * copied on assignment, so changing a copy leaves the commander's barracks unchanged.
 */
namespace BrataRen.Bounzy
{
    public struct BarracksData
    {
        public int currentTier;

        // Maximum Barracks level.
        public int maxLevel;

        // Maximum unit count can own per each unit type.
        public int maxUnits;

        // Level difference.
        public int levelDiff;   // bind level - target level(lower tier)

        // Barracks base of level up XP.
        public int unlockXPBase;

        // Modifiers applied to base value.
        public Modifier[] unlockXPModifiers;

        // Barracks base of upgrade initial .
        public int upgradeCostBase;

        // Modifiers applied to base value.
        public Modifier[] upgradeCostModifiers;
    }
}
