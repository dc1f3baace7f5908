using System;

namespace BrataRen.Bounzy
{
    /// <summary>
    /// Unit Data
    /// </summary>
    public struct UnitData
    {
        /// <summary>
        /// Unit id
        /// </summary>
        public string id;

        /// <summary>
        /// Unit speed
        /// </summary>
        public float speed;

        /// <summary>
        /// Unit type
        /// </summary>
        public UnitType type;

        /// <summary>
        /// Unit Damage
        /// </summary>
        public int damage;

        /// <summary>
        /// Unit damage gain per level
        /// </summary>
        public int damageGainPerLevel;

        /// <summary>
        /// Unit power level
        /// </summary>
        public int powerLevel;

        /// <summary>
        /// Unit prefab resource path
        /// </summary>
        public string prefab;

        public override int GetHashCode()
        {
            return id.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return id.Equals(((UnitData)obj).id);
        }
    }
}
