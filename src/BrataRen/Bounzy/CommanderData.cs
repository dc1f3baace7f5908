/*
 * The commander's progress and holdings: level and XP with the inputs for the level-up curve,
 * starting frontline and backside sizes, the owned units, and the four buildings. The buildings
 * are nested structs, so reading commander.wall yields a copy; a change takes effect only once the
 * struct is written back.
 */
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
    public struct CommanderData
    {
        // Commander's current level.
        public int level;

        // Current accumulated experience.
        public long experience;

        // Commander level-up base of XPs.
        public long experienceBase;

        // Level 2's XP
        public long levelTwoExperience;

        // Modifiers applied to base value.
        public Modifier[] experienceModifiers;

        // World.Bind index for player's frontline.
        public int initialFrontlineSize;

        // World.Bind index for player's backside.
        public int initialBacksideSize;

        // Bound unit data list. Bound to World.
        public List<UnitData> units;

        // Barracks tier, index
        public BarracksData barracks;

        // Forge tier, index
        public ForgeData forge;

        // Wall tier, index
        public WallData wall;

        // Magic well tier, index
        public MagicWellData magicWell;
    }
}
