/*
 * Pairs hat objects on the mage with ids and shows only those matching a chosen id, so an unknown
 * id hides every hat. Instance is fetched lazily from the mage the first time it is read, and
 * Start puts on the saved hat through HatFactory.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BrataRen.Bounzy
{
    [System.Serializable]
    public class HatSelectObject
    {
        public string id;
        public GameObject hat;
    }

    public class HatPlacerOnMage : MonoBehaviour
    {

        private static HatPlacerOnMage instance;
        [SerializeField]
        List<HatSelectObject> hats;

        public static HatPlacerOnMage Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = MageController.GetMageInstance().GetComponent<HatPlacerOnMage>();
                }
                return instance;
            }
        }

        void Start()
        {
            HatFactory.Instance.PutOnPlayerSavedHat();           
        }

        public void PutOnHat(string id)
        {
            hats.ForEach(p => { p.hat.SetActive(p.id == id); });
        }

    }
}
