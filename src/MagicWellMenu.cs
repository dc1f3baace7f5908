/*
 * Runs the magic well menu screen. Start wires the three buttons, and each click sends a UI
 * analytics event and, for share and close, opens another menu through the inherited menu manager.
 * Upgrade attempts the purchase. On failure it plays a sound and opens the store only when
 * currency is short and in-app purchases are supported. On success it may show a newly unlocked
 * hero, raises the static OnUpgrade event, then refreshes player context.
 */
using System;
using BrataRen.Bounzy;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Services.Database;
using MenuSystem;
using UnityEngine.Events;
using UnityEngine.UI;

public class MagicWellMenu : Menu {

	public static event Action OnUpgrade;

	public Button closeButton;
	public Button upgradeButton;
	public Button shareButton;

	/// <summary>
	/// Listeners are attached only here, so the buttons do nothing before Start runs.
	/// </summary>
	void Start() {
		closeButton.onClick.AddListener(OnCloseButtonClicked);
		upgradeButton.onClick.AddListener(OnUpgradeButtonClicked);
		shareButton.onClick.AddListener(OnShareButtonClicked);
	}

	void OnShareButtonClicked() {
		AnalyticsUtils.SendUIEvent("share_open", "magic_well");
		GameServices.GetAudioService().PlayEffect("uitap");
		// The share-screen value is written before the Share menu is presented.
		GameServices.GetDB().SetString("sharescreen", "academy");
		_menuManager.PresentMenu(MenuType.Share);
	}
		
	void OnUpgradeButtonClicked() {
		AnalyticsUtils.SendUIEvent("upgrade", "magic_well");
		Upgrade();
	}

	void OnCloseButtonClicked() {
		GameServices.GetAudioService().PlayEffect("uitap");
		AnalyticsUtils.SendUIEvent("close", "magic_well");
		_menuManager.PresentMenu(MenuType.Main);
	}

    public void Upgrade() {
        if (!PlayerUtils.UpgradeMagicWell()) {
            IAudio audio = GameServices.GetAudioService();
            audio.PlayEffect("purchasefailed");
            // The check runs again after a failure to learn why. Any other failure reason just
            // plays the sound and returns.
            if (PlayerUtils.CanUpgradeMagicWell() == UpgradeInfo.INSUFFICENT_CURRENCY && ConstData.SUPORT_IAP) {
                _menuManager.PresentMenu(MenuType.Store);
                AnalyticsUtils.SendUIEvent("upgrade_store", "magic_well");
                return;
            }
            return;
        } else {
            GameServices.GetAudioService().PlayEffect("purchasesuccessful");
            // The hero popup appears only when no tutorial is running, meaning the controller is
            // absent or not running.
            if (MainMenu.tutorialController == null || (MainMenu.tutorialController != null && !MainMenu.tutorialController.isRunning)) {
                HeroUnitData data = HeroUnitUtils.GetUnlockedHero();
                if (data != null) {
                    HeroInfoPopup.Instance.OpenPopup(data.name, data.info, data.infoImage);
                }
            }

            // With no subscribers the event is null, so invoking it unchecked would throw.
            if (OnUpgrade != null) {
                OnUpgrade();
            }
            PlayerUtils.UpdateContext();
        }
    }

    /// <summary>
    /// Completes at once, with no transition.
    /// </summary>
    override internal void Present(Action onComplete) {
		onComplete();
	}

	/// <summary>
	/// Back runs the base handling first, then behaves like the close button.
	/// </summary>
	override internal void OnBackButtonClicked() {
		base.OnBackButtonClicked();
		OnCloseButtonClicked();
	}
}
