/*
 * Definition of one enemy kind: health with its per-wave modifiers and string-keyed overrides,
 * damage, chances of ranged attacks and shields, gold and XP rewards, grid size, prefab, speed,
 * healing, a ghost flag, spawn rules, the level at which it unlocks, and a boss setting.
 */
using System.Collections.Generic;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Each spawn entry names a type and a region with a ratio and a cap on how many may be present
    /// at once; the override entries share that shape.
    /// </summary>
    public struct EnemyData
    {
        // ID
        public string id;

        // Enemy type : SMALL, BIG
        public string type;

        // Health
        public int health;

        // Increase health for each wave
        public Modifier[] healthModifiers;

        // Health overrides
        public Dictionary<string, int> healthOverrides;

        // Enemy damage
        public int damage;

        // Is the enemy attacking others in distance?
        public bool isRanged;

        // Ranged attack's probability of the enemy.
        public float rangedProbability;

        // Has the enemy a shield?
        public bool hasShield;

        // Probability to generate shield on Enemy
        public float shieldProbability;

        // Currency reward when it is killed
        public int currencyReward;

        // Increases for Character Economy.
        public Modifier[] currencyModifiers;

        // XP reward when it is killed
        public int xpReward;

        // Multiplier of Character Economy.
        public float xpMultiplier;

        // grid size
        public Size size;

        // Prefab to instatiate
        public string prefab;

        // Enemy movement speed
        public int speed;

        // Amount of heal.
        public float heal;

        // Is Ghost enemy?
        public bool isGhost;

        // Default spawn type and probabilities.
        public SpawnProbability[] spawnProbabilities;

        // If a region is unlocked at a level, change spawn probabilities.
        public SpawnProbability[] spawnOverrides;

        // Unlocked at level
        public int unlocksAt;

        // Is a Boss?
        public int bossFor;
    }
}
