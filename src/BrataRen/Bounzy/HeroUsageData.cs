/*
 * Per-hero usage tallies for a stage, seeded with the hero's level; the other counters start at
 * zero.
 */
namespace BrataRen.Bounzy
{
    public class HeroUsageData
    {
        public int level;
        public int damage;
        public int hits;
        public int moves;

        public HeroUsageData(int level)
        {
            this.level = level;
        }
    }
}
