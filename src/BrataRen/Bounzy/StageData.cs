/*
 * Running state and measures for one stage: wave layout and spawn rules, chest and key drops,
 * usable power-ups, and stats such as duration, hits, gold, damage and kills. It also keeps
 * tallies per power-up, per hero and per enemy.
 */
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// A copy of this struct gets its own int and bool fields but shares the dictionaries, lists
    /// and arrays with the original, so changing a collection through one copy shows in both.
    /// </summary>
    public struct StageData {
        public int level;
        public int waveCount;
        public int currentWaveIndex;
        public int liveEventOffset;

        public int[] strongEnemySpawnWaves;
        public float strongSpawnChance;

        public int chestWave;
        public int[] superStrongEnemySpawnWaves;

        public int shieldedEnemyStartLevel;
        public int maxShieldedEnemy;

        public int rangedEnemyStartLevel;
        public int maxRangedEnemy;

        // Starts at 0 from NORMAL REGION
        public int unhitbuffcount;

        /// <summary>
        /// Each enemy type key maps to its own DistributedRandom.
        /// </summary>
        public Dictionary<string, DistributedRandom> enemyCounts;

        public bool isChestDropped;
        public bool isKeyDropped;
        public bool isKeyAnimationFinished;

        public int[,] waves;
        public bool isACustomStage;
        public WaveSlotData[,] waveSlots;
        public WaveSlotData[] initSlots;

        // Attack Measure
        public List<float> attackDurations;

        // Stage measures.
        public float duration;
        public int index;
        public int attackCount;
        public int hitCount;
        public int goldEarned;
        public int goldSpent;
        public int diamondEarned;
        public int damageTaken;
        public int damageDealt;
        public int enemiesKilled;
        public int initialTotalUnitDamage;
        public int commanderHealth;
        public int fastForwardUsed;
        public int cancelAttackUsed;
        public int xpEarned;
        public int deathWave;
        public int useableLightningPowerUp;
        public int useableMeteorPowerUp;

        /// <summary>
        /// Nullable, so null means no chest; check HasValue before reading Value, since Value
        /// throws when empty.
        /// </summary>
        public ChestData? chest;

        // Tournament score measures.
        public Dictionary<string, int> powerUpCounts;
        public Dictionary<string, HeroUsageData> heroUsage;
        public Dictionary<string, int> enemyDamages;
    }
}
