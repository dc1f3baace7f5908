/*
 * Opens the shared hero info popup for the HeroUnitData assigned to this button and logs a UI
 * analytics event. The click handler is attached in OnEnable if the data is already set, or
 * otherwise on the next MagicWellMenu.OnUpgrade after it is set. OnDisable clears every click
 * listener, and the next OnEnable attaches the handler again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class HeroUnitInfoButton : MonoBehaviour
    {
        [HideInInspector]
        public HeroUnitData heroUnitData;

        private Button button;

        /// <summary>
        /// True once a click handler has been attached. Only OnUpgradeMagicWell checks it, and
        /// nothing resets it.
        /// </summary>
        private bool isSet;

        private void Awake()
        {
            button = GetComponent<Button>();
            // Subscribed in Awake and removed only in OnDestroy, so the subscription survives
            // disable and enable cycles.
            MagicWellMenu.OnUpgrade += OnUpgradeMagicWell;
            
        }

        private void OnEnable()
        {

            if (heroUnitData != null)
            {
                button.onClick.AddListener(() => {
                    HeroInfoPopup.Instance.OpenPopup(heroUnitData.name, heroUnitData.info, heroUnitData.infoImage);
                    AnalyticsUtils.SendUIEvent("hero_unit_info", "magic_well");
                });
                isSet = true;
            }

        }

        private void OnDisable()
        {
            // RemoveAllListeners clears every runtime listener on this button, not only the one
            // added here.
            button.onClick.RemoveAllListeners();
        }

        private void OnDestroy() {

            button.onClick.RemoveAllListeners();
            MagicWellMenu.OnUpgrade -= OnUpgradeMagicWell;

        }

        void OnUpgradeMagicWell() {
            // Refreshes the player context on every upgrade event, whether or not a handler gets
            // attached.
            PlayerUtils.UpdateContext();
            if (!isSet && heroUnitData != null) {
                button.onClick.AddListener(() => {
                    HeroInfoPopup.Instance.OpenPopup(heroUnitData.name, heroUnitData.info, heroUnitData.infoImage);
                    AnalyticsUtils.SendUIEvent("hero_unit_info", "magic_well");
                });
                isSet = true;
            }

        }

    }
}
