/*
 * Keeps the hat list, which hats are unlocked and the selected hat, on a Resources asset named
 * HatFactory. Selecting a hat records its id and asks HatPlacerOnMage to put it on. It then saves
 * the id to the game database under selected_hat_id. PutOnPlayerSavedHat reads that key back,
 * defaulting to HatDefault, and reapplies it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BrataRen.Bounzy
{
  [CreateAssetMenu]
  public class HatFactory : ScriptableObject
  {
    [SerializeField]
    List<HatData> hats;

    bool isNewHatUnlocked;
    string selectedHatId;

    /// <summary>
    /// Read-and-clear flag: the first read after UnlockHat returns true and resets it, so later
    /// reads return false until another unlock.
    /// </summary>
    public bool IsNewHatUnlocked
    {
      get
      {
        bool toggle = isNewHatUnlocked;
        isNewHatUnlocked = false;
        return toggle;
      }
    }

    public string SelectedHatId
    {
      get{
        return selectedHatId;
      }
    }

    private static HatFactory instance;

    public static HatFactory Instance
    {
      get
      {
        if (instance == null)
        {
          instance = Resources.Load<HatFactory>("HatFactory");
        }
        return instance;
      }
    }

    public void PutOnPlayerSavedHat()
    {
      ReadSelectedHat();
      SelectHat(selectedHatId);
    }

    public void UnlockHat(string hatId) {
      isNewHatUnlocked = true;
      GetHat(hatId).SetUnlocked();
    }

    public HatData GetHat(string hatId)
    {
      return hats.Find(p => p.id == hatId);
    }

    public List<HatData> GetUnlockedHats()
    {
      return hats.FindAll(p => p.IsUnlocked);
    }

    public void SelectHat(string id)
    {
      selectedHatId = id;
      HatPlacerOnMage.Instance.PutOnHat(id);
      SaveSelectedHat();
    }

    private void ReadSelectedHat()
    {
      selectedHatId = GameServices.GetDB().GetString("selected_hat_id", "HatDefault");
    }

    private void SaveSelectedHat()
    {
      GameServices.GetDB().SetString("selected_hat_id", selectedHatId, false);
    }
  }
}
