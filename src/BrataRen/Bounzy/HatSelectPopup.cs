/*
 * Lets the player pick a hat from the ones they have unlocked. Each time the popup is about to
 * appear, it plays the mage's popup animation, adds a display for every unlocked hat not yet shown
 * and re-selects the factory's current hat; displays are kept by hat id across openings. A click
 * on a display calls SelectHat, which stores the choice in HatFactory and moves the tick.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MenuSystem;
using BrataRen.Framework.Services.AudioService;

namespace BrataRen.Bounzy
{
    public class HatSelectPopup : Menu
    {
        #region SerializedFields

        [SerializeField]
        Button CloseButton;
        [SerializeField]
        Button OkButton;
        [SerializeField]
        RectTransform hatsParent;        

        #endregion SerializedFields

        Dictionary<string, HatSelectListItem> hatsDisplays = new Dictionary<string, HatSelectListItem>();


        void Start()
        {
            CloseButton.onClick.AddListener(OnCloseButtonClicked);
            // OK and close share a handler, since SelectHat already stores the choice when a hat
            // is clicked and there is nothing left to confirm.
            OkButton.onClick.AddListener(OnCloseButtonClicked);           
        }

        private void OnCloseButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            _menuManager.Pop();
            AnalyticsUtils.SendUIEvent("close", "hat_select_popup");
        }

        internal override void Present(System.Action onComplete)
        {
            onComplete();
        }

        internal override void OnMenuWillAppear()
        {                                        
                Main.GetInstance().SetMageAnimation("popup");
                CloneNewHatsIfUnlocked();
                SelectHat(HatFactory.Instance.SelectedHatId);           
            base.OnMenuWillAppear();
        }

        internal override void OnMenuWillDisappear()
        {            
                Main.GetInstance().SetMageAnimation("idle");         
            base.OnMenuWillDisappear();
        }

        void CloneNewHatsIfUnlocked()
        {
            List<HatData> unlockedHats = HatFactory.Instance.GetUnlockedHats();
            var go = Resources.Load<GameObject>("Prefab/HatDisplay");
            foreach (var hat in unlockedHats)
            {
                if (!hatsDisplays.ContainsKey(hat.id))
                {
                    RectTransform rectTrans = Instantiate(go).GetComponent<RectTransform>();                    
                        rectTrans.SetParent(hatsParent, false);
                        // After SetParent the new display is the last child; moving it to
                        // childCount - 2 puts it just before the previous last child, e.g. with 4
                        // children it goes to index 2, so that child stays at the end.
                        rectTrans.SetSiblingIndex(hatsParent.childCount - 2);
                   
                    HatSelectListItem dsp = rectTrans.GetComponent<HatSelectListItem>();
                    dsp.SetHatDisplay(this ,hat);
                    hatsDisplays.Add(hat.id, dsp);
                }
            }                     
        }

        public void SelectHat(string id)
        {
            HatFactory.Instance.SelectHat(id);
            GameServices.GetAudioService().PlayEffect("uitap");
            foreach (var item in hatsDisplays)
            {
                bool isSelected = item.Key == id;
                item.Value.SetSelectedTick(isSelected);
            }
        }
    }
}
