/*
 * Upgrades the assigned hero unit when the button is clicked. The Upgrade handler is attached like
 * the info button's: in OnEnable when heroUnitData is set, or on the first MagicWellMenu.OnUpgrade
 * after that. Upgrade asks HeroUnitUtils whether the upgrade is possible. It then either upgrades
 * with a success sound and analytics, or plays a failure sound and may open the store. The player
 * context is refreshed after every attempt.
 */
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
    public class HeroUnitUpgradeButton : MonoBehaviour
    {
        [HideInInspector]
        public HeroUnitData heroUnitData;

        private Button button;

        /// <summary>
        /// True once Upgrade has been attached to the button. It is never reset, so after a disable
        /// only OnEnable reattaches the handler.
        /// </summary>
        private bool isSet;

        private void Awake()
        {
            button = GetComponent<Button>();
            MagicWellMenu.OnUpgrade += OnUpgradeMagicWell;
        }

        private void OnEnable()
        {
            if (heroUnitData != null)
            {
                button.onClick.AddListener(Upgrade);
                isSet = true;
            }

        }

        private void OnDisable()
        {
            button.onClick.RemoveAllListeners();
        }

        private void OnDestroy()
        {

            button.onClick.RemoveAllListeners();
            MagicWellMenu.OnUpgrade -= OnUpgradeMagicWell;

        }

        void OnUpgradeMagicWell()
        {
            PlayerUtils.UpdateContext();
            if (!isSet && heroUnitData != null)
            {
                button.onClick.AddListener(Upgrade) ;
                isSet = true;
            }
        }

        /// <summary>
        /// Any result other than AVAILABLE or INSUFFICENT_CURRENCY matches no case, so only the
        /// context refresh at the end runs.
        /// </summary>
        void Upgrade()
        {
            switch (HeroUnitUtils.CanUpgradeHeroUnit(heroUnitData))
            {

                case UpgradeInfo.AVAILABLE:
                    {
                        HeroUnitUtils.UpgradeHeroUnit(heroUnitData);
                        GameServices.GetAudioService().PlayEffect("purchasesuccessful", 1.0f, 1.0f,false);
                        AnalyticsUtils.SendUIEvent("buy", "magic_well");
                        break;
                    }
                case UpgradeInfo.INSUFFICENT_CURRENCY:
                    {
                        GameServices.GetAudioService().PlayEffect("purchasefailed", 1.0f, 1.0f, false);
                        // Opens the store only when no tutorial controller exists or its tutorial
                        // is not running, and only when ConstData.SUPORT_IAP is set. Otherwise the
                        // failure sound is the only feedback.
                        if (MainMenu.tutorialController == null || (MainMenu.tutorialController != null && !MainMenu.tutorialController.isRunning)) {
                            if (ConstData.SUPORT_IAP)
                            {
                                Main.GetInstance().menuManager.PresentMenu(MenuSystem.MenuType.Store);
                                AnalyticsUtils.SendUIEvent("upgrade_store", "magic_well");
                            }
                        }
                        break;
                    }
            }
            // Runs after every outcome, including results the switch ignores.
            PlayerUtils.UpdateContext();
        }

    }
}
