/*
 * Describes a hat with its visuals and an unlock flag kept in the game database under a key built
 * from its id. IsUnlocked rereads the database on every access and falls back to the serialized
 * default when nothing is stored.
 */
using BrataRen.Framework.Services;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [System.Serializable]
    public class HatData
    {
        [SerializeField]
        private bool isUnlockedByDefault;
        private bool isUnlocked;

        public string id;

        public Sprite hatImage;
        public GameObject hatPrefab;


        private string dbKey { get { return "hatunlockstatus_" + id;  } }
        public bool IsUnlocked { get { ReadUnlockStatus();  return isUnlocked; } }

        public void SetUnlocked()
        {
            isUnlocked = true;
            GameServices.GetDB().SetBool(dbKey, true, false);
        }

        private void ReadUnlockStatus()
        {
            isUnlocked = GameServices.GetDB().GetBool(dbKey, isUnlockedByDefault);
        }
    }
}
