/*
 * An inspector-configured list of power-ups, loaded from the PowerUpFactory resource and cached in
 * a static field. The getters index that array by slot number, so valid numbers run from 0 to
 * GetMaxPowerUpSize() - 1; others throw IndexOutOfRangeException.
 */
using UnityEngine;

namespace BrataRen.Bounzy
{
	[CreateAssetMenu]
	public class PowerUpFactory : ScriptableObject{

        [SerializeField]
        private PowerUpData[] PowerUp;

        private static PowerUpFactory instance;

        private PowerUpFactory()
        {

        }

        public static PowerUpFactory Instance
        {
            get
            {
                if (instance == null)
                {
                    // If the asset is missing, Resources.Load returns null and the next access
                    // tries again.
                    instance = Resources.Load<PowerUpFactory>("PowerUpFactory");
                }

                return instance;
            }
        }

        public PowerUpData[] GetSpellVisuals()
        {
            return PowerUp;
        }

        public Sprite GetPowerUpVisual(int spellNumber)
        {
            return PowerUp[spellNumber].visual;            
        }

        public string GetPowerUpId(int spellNumber)
        {
            return PowerUp[spellNumber].id;
        }

        public int GetPowerUpPrice(int spellNumber)
        {
            return PowerUp[spellNumber].Price;
        }

        public int GetPowerUpUnlockStage(int spellNumber)
        {
            return PowerUp[spellNumber].unlockStage;
        }

        public int GetMaxPowerUpSize()
        {
            return PowerUp.Length;
        }

    }

    [System.Serializable]
    public class PowerUpData
    {
        public string id;
        public Sprite visual;
        public int Price;
        public int unlockStage;
    }
}
