/*
 * One entry in the hat picker: shows the hat sprite at native size, toggles its tick and forwards
 * clicks to the popup's SelectHat with the hat id; each SetHatDisplay call adds another click
 * listener.
 */
using UnityEngine.UI;
using UnityEngine;

public class HatSelectListItem : MonoBehaviour {

    [SerializeField]
    GameObject selectedTick;
    [SerializeField]
    Image hatDisplay;
    public Button hatSelectButton;

    public void SetHatDisplay(BrataRen.Bounzy.HatSelectPopup hatSelectPopup, BrataRen.Bounzy.HatData data)
    {
        hatDisplay.sprite = data.hatImage;
        hatDisplay.SetNativeSize();
        selectedTick.SetActive(false);
        hatSelectButton.onClick.AddListener(()=> { hatSelectPopup.SelectHat(data.id); });      
    }

    public void SetSelectedTick(bool isSelected)
    {
        selectedTick.SetActive(isSelected);
    }
}
