/*
 * Barracks screen that upgrades frontline or backside units, opens the store when currency is
 * short, and opens the Share menu. Both upgrade buttons send the same analytics event and go
 * through UpgradeUnits. UpgradeUnits asks PlayerUtils whether the upgrade is allowed and raises
 * the static OnUpgrade event after a successful one. Closing, by button or by back, presents the
 * Main menu.
 */
namespace BrataRen.Bounzy
{
    using System;
    using MenuSystem;
    using UnityEngine.UI;
    
    public class BarracksMenu : Menu
    {
        /// <summary>
        /// Raised after every successful upgrade. It is static, so listeners subscribe without
        /// needing a reference to the menu.
        /// </summary>
        public static event Action OnUpgrade;

        public Button BarracksCloseButton;

        public Button UpgradeFrontlineButton;
        public Button UpgradeBacksideButton;
        
        [UnityEngine.SerializeField]
        private UnityEngine.UI.Button shareButton;

        private void Start()
        {
            BarracksCloseButton.onClick.AddListener(onCloseBarracksMenuButtonClicked);

            UpgradeFrontlineButton.onClick.AddListener(OnFrontlineUpgradeClicked);
            UpgradeBacksideButton.onClick.AddListener(OnBacksideUpgradeClicked);
            shareButton.onClick.AddListener(OnShareButtonClicked);
        }

        private void OnShareButtonClicked()
        {
            AnalyticsUtils.SendUIEvent("share_open", "barracks_menu");
            GameServices.GetAudioService().PlayEffect("uitap");
            // Stores "lab" under the sharescreen key before presenting the Share menu, as the
            // badge popup does with "earnbadge".
            GameServices.GetDB().SetString("sharescreen", "lab");
            _menuManager.PresentMenu(MenuType.Share);
        }

        public void OnFrontlineUpgradeClicked()
        {
            AnalyticsUtils.SendUIEvent("upgrade", "barracks_menu");
            UpgradeUnits(UnitType.Frontline);
        }

        public void OnBacksideUpgradeClicked()
        {
            AnalyticsUtils.SendUIEvent("upgrade", "barracks_menu");
            UpgradeUnits(UnitType.Backside);
        }

        private void UpgradeUnits(UnitType unitType)
        {
            UpgradeInfo isUpgradeGoldAvailable = PlayerUtils.CanUpgradeUnits(unitType);

            // A ticket pass allows the upgrade just as enough currency does.
            if ((isUpgradeGoldAvailable == UpgradeInfo.AVAILABLE) ||
                (isUpgradeGoldAvailable == UpgradeInfo.TICKET_PASS))
            {
                PlayerUtils.UpgradeUnits(unitType);
                GameServices.GetAudioService().PlayEffect("purchasesuccessful");
                if(OnUpgrade != null)
                {
                    OnUpgrade();
                }
            }
            else if (isUpgradeGoldAvailable == UpgradeInfo.INSUFFICENT_CURRENCY)
            {
                // With too little currency, the store opens only when in-app purchases are
                // supported. Any other result does nothing.
                if (ConstData.SUPORT_IAP)
                {
                    _menuManager.PresentMenu(MenuType.Store);
                    AnalyticsUtils.SendUIEvent("upgrade_store", "barracks_menu");
                }
            }
        }

        /// <summary>
        /// Presents the Main menu directly rather than popping this menu.
        /// </summary>
        private void onCloseBarracksMenuButtonClicked()
        {
            GameServices.GetAudioService().PlayEffect("uitap");
            AnalyticsUtils.SendUIEvent("close", "barracks_menu");
            _menuManager.PresentMenu(MenuType.Main);
        }

        /// <summary>
        /// Calls onComplete at once, with no presentation animation.
        /// </summary>
        internal override void Present(Action onComplete)
        {
            onComplete();
        }

        internal override void OnBackButtonClicked()
        {
            base.OnBackButtonClicked();
            onCloseBarracksMenuButtonClicked();
        }
    }
}
