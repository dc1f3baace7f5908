/*
 * Shows the frontline and backside hero data carried by hero-added events as an icon, a damage
 * value and an info button. On enable it subscribes to the button clicks and to the two
 * EventBridge hero events. It then loads the unlocked heroes of each type and reveals the buttons
 * and selector animators according to how many heroes of each type are unlocked. Each hero-added
 * event stores that hero's data, which the info buttons later pass to the shared info popup.
 * Whenever the layout refreshes, both power labels are hidden and shown again 0.4 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using Entitas;
using TMPro;
using System.Collections.Generic;
using BrataRen.Framework.Bridge;

namespace BrataRen.Bounzy
{
    public class HeroManager : MonoBehaviour
    {
        /// <summary>
        /// Unlocked heroes of each type, loaded in OnEnable. Only their lengths are read, to decide
        /// which buttons and animators to show.
        /// </summary>
        private HeroUnitData[] frontlineHeroes;
        private HeroUnitData[] backsideHeroes;

        public Button frontlineButton;
        public Button backsideButton;
        public Image frontlineImage;
        public Image backsideImage;
        public TextMeshProUGUI frontlinePower;
        public TextMeshProUGUI backsidePower;
        public Animator frontlineAnim;
        public Animator backsideAnim;

        public GameObject powerFrontline;
        public GameObject powerBackside;

        /// <summary>
        /// Set to true by ContainerStatus. While it is still false, OnFrontlineHeroAdded runs the
        /// initial layout itself.
        /// </summary>
        private bool firstCheck;
        /// <summary>
        /// Hero data from the most recent added-event of each type. The info button handlers read
        /// it.
        /// </summary>
        private HeroUnitData frontData;
        private HeroUnitData backData;

        private void OnEnable()
        {
            frontlineButton.onClick.AddListener(OnFrontlineButtonClicked);
            backsideButton.onClick.AddListener(OnBacksideButtonClicked);
            // Paired with RemoveListener in OnDisable and OnDestroy, so each enable adds one
            // subscription per event.
            EventBridge<HeroEvent>.AddListener(HeroEvent.AddedFrontline, OnFrontlineHeroAdded);
            EventBridge<HeroEvent>.AddListener(HeroEvent.AddedBackside, OnBacksideHeroAdded);

            firstCheck = false;
            // Both arrays must be loaded before ContainerStatus runs, because it reads their
            // lengths.
            frontlineHeroes = HeroUnitUtils.GetUnlockedHeroUnitsOfType(HeroUnitType.Frontline);
            backsideHeroes = HeroUnitUtils.GetUnlockedHeroUnitsOfType(HeroUnitType.Backside);
            ContainerStatus();
        }

        /// <summary>
        /// Shows a type's button when at least one hero of that type is unlocked, and its animator
        /// when more than one is. For example, 1 frontline and 3 backside heroes give both buttons
        /// but only the backside animator. It only activates objects and never hides them.
        /// </summary>
        void ContainerStatus()
        {
            firstCheck = true;
            if (frontlineHeroes.Length > 0) {
                frontlineButton.gameObject.SetActive(true);
            }
            if (backsideHeroes.Length > 0) {
                backsideButton.gameObject.SetActive(true);
            }
            if (frontlineHeroes.Length > 1) {
                frontlineAnim.gameObject.SetActive(true);
            }
            if (backsideHeroes.Length > 1) {
                backsideAnim.gameObject.SetActive(true);
            }
            ClosePowers();
        }

        /// <summary>
        /// Hides both power labels and schedules OpenPowers through LeanTween after 0.4 seconds.
        /// Each call schedules its own OpenPowers, so quick repeats show the labels again on the
        /// first timer that fires.
        /// </summary>
        void ClosePowers()
        {
            powerFrontline.SetActive(false);
            powerBackside.SetActive(false);
            LeanTween.delayedCall(.4f, OpenPowers);
        }

        void OpenPowers() {
            powerFrontline.SetActive(true);
            powerBackside.SetActive(true);
        }

        /// <summary>
        /// Expects the event payload under the key "entity" as an Entitas.Entity that carries a
        /// frontlineHeroUnit component.
        /// </summary>
        private void OnFrontlineHeroAdded(Dictionary<string, object> data)
        {
            Entitas.Entity entity = (Entitas.Entity)data["entity"];
            if(frontlineHeroes.Length > 1 ) {
                frontlineButton.gameObject.SetActive(true);
                // Turning the animator's object off and on again makes the animator start over
                // from its entry state, so the animation replays for the new hero.
                frontlineAnim.gameObject.SetActive(false);
                frontlineAnim.gameObject.SetActive(true);
                ClosePowers();
            }
            if(!firstCheck) {
                ContainerStatus();
            }
            // Stores the data used by the info button, then loads the icon from Resources by the
            // hero's icon path and shows its Damage value.
            frontData = entity.frontlineHeroUnit.value;
            frontlineImage.sprite = Resources.Load<Sprite>(entity.frontlineHeroUnit.value.icon);
            frontlinePower.text = entity.frontlineHeroUnit.value.Damage.ToString();
            
        }

        /// <summary>
        /// Works like the frontline handler, but it updates the data and icon before the layout and
        /// has no firstCheck fallback.
        /// </summary>
        private void OnBacksideHeroAdded(Dictionary<string, object> data)
        {
            Entitas.Entity entity = (Entitas.Entity)data["entity"];
            backData = entity.backsideHeroUnit.value;
            backsideImage.sprite = Resources.Load<Sprite>(entity.backsideHeroUnit.value.icon);
            backsidePower.text = entity.backsideHeroUnit.value.Damage.ToString();

            if (backsideHeroes.Length > 1)
            {
                backsideButton.gameObject.SetActive(true);
                backsideAnim.gameObject.SetActive(false);
                backsideAnim.gameObject.SetActive(true);
                ClosePowers();
            }
        }

        /// <summary>
        /// Sends the analytics event, then opens the popup with the frontline data set by the last
        /// AddedFrontline event.
        /// </summary>
        private void OnFrontlineButtonClicked()
        {
            AnalyticsUtils.SendUIEvent("hero_unit_info", "ingame_menu");
            HeroInfoPopup.Instance.OpenPopup(frontData.name, frontData.info, frontData.infoImage);
        }

        private void OnBacksideButtonClicked()
        {
            AnalyticsUtils.SendUIEvent("hero_unit_info", "ingame_menu");
            HeroInfoPopup.Instance.OpenPopup(backData.name, backData.info, backData.infoImage);
        }

        /// <summary>
        /// The animators are hidden so that the next OnEnable starts with them off and lets
        /// ContainerStatus decide again. The EventBridge listeners are removed only while the
        /// shared pools and their game context still exist.
        /// </summary>
        private void OnDisable()
        {
            frontlineButton.onClick.RemoveListener(OnFrontlineButtonClicked);
            backsideButton.onClick.RemoveListener(OnBacksideButtonClicked);
            frontlineAnim.gameObject.SetActive(false);
            backsideAnim.gameObject.SetActive(false);
            if (Entitas.Pools.sharedInstance != null && Entitas.Pools.sharedInstance.game != null)
            {
                EventBridge<HeroEvent>.RemoveListener(HeroEvent.AddedFrontline, OnFrontlineHeroAdded);
                EventBridge<HeroEvent>.RemoveListener(HeroEvent.AddedBackside, OnBacksideHeroAdded);
            }

        }


        /// <summary>
        /// Repeats the OnDisable cleanup for the case where the object is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            frontlineButton.onClick.RemoveListener(OnFrontlineButtonClicked);
            backsideButton.onClick.RemoveListener(OnBacksideButtonClicked);
            frontlineAnim.gameObject.SetActive(false);
            backsideAnim.gameObject.SetActive(false);
            if (Entitas.Pools.sharedInstance != null && Entitas.Pools.sharedInstance.game != null)
            {
                EventBridge<HeroEvent>.RemoveListener(HeroEvent.AddedFrontline, OnFrontlineHeroAdded);
                EventBridge<HeroEvent>.RemoveListener(HeroEvent.AddedBackside, OnBacksideHeroAdded);
            }
        }
    }
}
