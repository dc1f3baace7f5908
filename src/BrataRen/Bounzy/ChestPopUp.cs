/*
 * Offers three ways to open the current chest before presenting ChestOpenPopUp: a free open,
 * paying ChestUnlockCost in hard currency, or watching a rewarded video. The free and
 * hard-currency paths first store openedWithHardCurrency in the database, and ChestOpenPopUp reads
 * it for its analytics.
 */
using System;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.AudioService;
using BrataRen.Framework.Services.Database;
using MenuSystem;
using UnityEngine;
using UnityEngine.UI;

namespace BrataRen.Bounzy
{
	public class ChestPopUp : Menu
	{
		public Button OpenButtonStage;
		public Button OpenWithHardCurrencyButton;
		public Button OkButtonStage;
		public Button CancelButtonStage;
		public Button WatchRewardedButton;
		public GameObject Loading;
		private void Start()
		{
			OpenButtonStage.onClick.AddListener(OnOpenButtonClicked);
			OpenWithHardCurrencyButton.onClick.AddListener(OnOpenWithHardCurrencyButtonClicked);
			OkButtonStage.onClick.AddListener(OnCloseButtonClicked);
			CancelButtonStage.onClick.AddListener(OnCloseButtonClicked);
			WatchRewardedButton.onClick.AddListener(OnWatchRewardedButtonClicked);
			// Scheduled once per Start. After 8 seconds the chest container is disabled again
			// unless a tournament is available; OnMenuWillAppear enables it and spins the Loading
			// indicator in that same case.
			LeanTween.delayedCall(8f, OnTimeOut);
		}
		private void OnTimeOut()
		{
			if (!GameServices.GetTournamentService().IsTournamentAvailable())
			{
				UiUtils.DisableChestContainer(true);
			}
		}
		public void OnCloseButtonClicked()
		{
			GameServices.GetAudioService().PlayEffect("uitap");
			_menuManager.Pop();
		}
		public void OnOpenButtonClicked()
		{
			GameServices.GetAudioService().PlayEffect("uitap");
			IWDataStore dB = GameServices.GetDB();
			dB.SetBool("openedWithHardCurrency", false, true);
			_menuManager.PresentMenu(MenuType.ChestOpenPopUp);
		}
		/// <summary>
		/// The chest opens only from the video's completion callback; if no video is ready, only a
		/// log is written. This path does not write openedWithHardCurrency.
		/// </summary>
		public void OnWatchRewardedButtonClicked()
		{
			if (GameServices.GetAdManager().CanShowRewardedVideo())
			{
				Debug.Log("Show bro");
				AnalyticsUtils.SendUIEvent("chest_open_rewarded", "chest_popup");
				GameServices.GetAdManager().ShowRewardedVideo(delegate
				{
					AnalyticsUtils.SendUIEvent("rewarded", "chest_popup");
					GameServices.GetAudioService().PlayEffect("uitap");
					_menuManager.PresentMenu(MenuType.ChestOpenPopUp);
				});
			}
			else
			{
				Debug.Log("no video available");
			}
		}
		/// <summary>
		/// Opens when the player can pay or TutorialController.HasTicket reports chest_unlock. In
		/// the latter case nothing is spent, and the grant is removed after presenting. Without
		/// enough currency, the store opens only when ConstData.SUPORT_IAP is set; otherwise the
		/// tap does nothing more.
		/// </summary>
		public void OnOpenWithHardCurrencyButtonClicked()
		{
			GameServices.GetAudioService().PlayEffect("uitap");
			if (PlayerUtils.HasEnoughCurrency(GameServices.GetChestService().ChestUnlockCost, Currency.Hard) || TutorialController.HasTicket("chest_unlock"))
			{
				if (!TutorialController.HasTicket("chest_unlock"))
				{
					AnalyticsUtils.SendEconSpendEvent("chest", "chest", 0, Currency.Hard, GameServices.GetChestService().ChestUnlockCost);
					PlayerUtils.SpendCurency(GameServices.GetChestService().ChestUnlockCost, Currency.Hard);
				}
				GameServices.GetDB().SetBool("openedWithHardCurrency", true, true);
				_menuManager.PresentMenu(MenuType.ChestOpenPopUp);
				TutorialController.RemoveTicket("chest_unlock");
			}
			else if (ConstData.SUPORT_IAP)
			{
				GameServices.GetAudioService().PlayEffect("purchasefailed");
				_menuManager.PresentMenu(MenuType.Store);
				AnalyticsUtils.SendUIEvent("upgrade_store", "chest_popup");
			}
		}
		internal override void Present(Action onComplete)
		{
			onComplete();
		}
		internal override void OnMenuWillAppear()
		{
			base.OnMenuWillAppear();
			UiUtils.UpdateRewardedStatus(GameServices.GetAdManager().CanShowRewardedVideo());
			if (!GameServices.GetTournamentService().IsTournamentAvailable())
			{
				UiUtils.DisableChestContainer(false);
				LeanTween.rotateAround(Loading, Vector3.forward, -360f, 1.5f).setRepeat(999);
			}
		}
		internal override void OnBackButtonClicked()
		{
			base.OnBackButtonClicked();
			OnCloseButtonClicked();
		}
	}
}
