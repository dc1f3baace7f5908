/*
 * Serves unit sprites and color gradients by unit level from an inspector-configured asset, cached
 * after its first Resources.Load. Levels up to the array length map to index level - 1. Higher
 * levels cycle through five entries starting at index 25, so level 33 uses 25 + 32 % 5 = 27.
 */
using Newtonsoft.Json;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [CreateAssetMenu]
    public class UnitVisualFactory : ScriptableObject
    {
        [SerializeField]
        private UnitVisualData[] unitVisuals;

        [SerializeField]
        private Gradient[] unitColors;

        private static UnitVisualFactory instance;

        private UnitVisualFactory()
        {

        }

        public static UnitVisualFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.Load<UnitVisualFactory>("UnitVisualFactory");
                }

                return instance;
            }
        }

        public UnitVisualData[] GetUnitVisuals()
        {
            return unitVisuals;
        }

        public UnitVisualData GetUnitVisual(int level)
        {
            int offset = (level - 1) % 5;
            int i = level <= unitVisuals.Length ? (level - 1) : 25 + offset;
            return unitVisuals[i];
        }

        public Gradient GetUnitColor(int level)
        {
            int offset = (level - 1) % 5;
            // Colors use the same rule against their own array length, which may differ from the
            // sprite array's length.
            int i = level <= unitColors.Length ? (level - 1) : 25 + offset;
            return unitColors[i];
        }
    }

    [System.Serializable]
    public class UnitVisualData {
        public Sprite visual;
    }
}
