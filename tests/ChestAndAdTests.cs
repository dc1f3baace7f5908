using System;
using BrataRen.Bounzy;
using BrataRen.Framework.Services;
using MenuSystem;
using StandIns;
using Xunit;

namespace Game.Tests
{
	// Treasury and chests, and ads: a returning player's banked chests, their timer, the ways to open them, and the ads.
	[Collection("Game")]
	public class ChestAndAdTests
	{
		// A player who reached the stage and banked chests there, as the save holds it; then the game starts again.
		static string Returning(int stage, int chests)
		{
			string prefs = Session.Start();
			PlayerUtils.SetCurrentStage(stage);
			for (int i = 0; i < chests; i++)
				PlayerUtils.GiveStageChest(new ChestData { softCurrency = 300, hardCurrency = 3, earnedStage = stage - 1 });
			// Signed in today and the sale offer seen: those popups belong to other jobs.
			GameManager.Instance.SaleProShow = true;
			GameServices.GetDB().SetLong("player_sign_lastTime", DateTime.Now.Ticks, true);
			Session.Start(prefs);
			return prefs;
		}

		// The player's data is a value: read it afresh each time.
		static PlayerData Player
		{
			get { return PlayerUtils.GetGame().player; }
		}

		static MenuType Active
		{
			get { return Host.Scene.Main.menuManager.activeMenu.type; }
		}

		[Fact]
		public void BankedChestTimerRunsOutAndTheChestOpensWithItsRewards()
		{
			string prefs = Returning(6, 1);
			Session.Run("click MainMenu.OnTreasuryButtonClicked", "wait 1");
			Assert.Equal(ChestStatus.UNLOCKING, GameServices.GetChestService().GetChestStatus());
			Assert.Equal(30, GameServices.GetChestService().ChestUnlockCost);

			// The 3-hour timer is counted on every frame: 10 minutes later it costs 29.
			Session.Run("wait 600");
			Assert.InRange(GameServices.GetChestService().chestState.remainingTime, 10190, 10200);
			Assert.Equal(29, GameServices.GetChestService().ChestUnlockCost);

			// Across a restart it goes by the saved start: 3 hours after it the chest is ready.
			GameServices.GetDB().SetString("cheststate", Json.Serialize(new ChestState(DateTime.UtcNow.AddHours(-3), TimeSpan.Zero)), true);
			Session.Start(prefs);
			Session.Run("click MainMenu.OnTreasuryButtonClicked", "wait 1");
			Assert.Equal(ChestStatus.READY_TO_UNLOCK, GameServices.GetChestService().GetChestStatus());

			int gold = Player.softCurrency, diamonds = Player.hardCurrency, stars = Player.stars, units = Player.commander.units.Count;
			string log = Session.Run("click ChestPopUp.OnOpenButtonClicked", "wait 4");
			Assert.Equal(MenuType.ChestOpenPopUp, Active);
			Assert.Equal(gold + 300, Player.softCurrency);
			Assert.Equal(diamonds + 3, Player.hardCurrency);
			Assert.Equal(stars + CalcUtils.CalculateTP(5), Player.stars);
			Assert.Equal(units + 1, Player.commander.units.Count);
			Assert.Equal(0, PlayerUtils.GetChestCount());
			Assert.DoesNotContain("Exception", log);
		}

		[Fact]
		public void UnlockCostComesFromTheTimeLeftAndTheTicketWaivesItOnce()
		{
			string prefs = Returning(6, 2);

			// A fresh timer costs 30 diamonds; 20 are too few: nothing is spent or opened.
			Session.Run("click MainMenu.OnTreasuryButtonClicked", "wait 1", "click ChestPopUp.OnOpenWithHardCurrencyButtonClicked", "wait 1");
			Assert.Equal(MenuType.ChestPopUp, Active);
			Assert.Equal(20, Player.hardCurrency);
			Assert.Equal(2, PlayerUtils.GetChestCount());

			// The timer started 2.5 hours ago, as the saved state of an earlier session says: 30 minutes left cost 5.
			GameServices.GetDB().SetString("cheststate", Json.Serialize(new ChestState(DateTime.UtcNow.AddHours(-2.5), TimeSpan.Zero)), true);
			Session.Start(prefs);
			Assert.Equal(5, GameServices.GetChestService().ChestUnlockCost);
			Session.Run("click MainMenu.OnTreasuryButtonClicked", "wait 1", "click ChestPopUp.OnOpenWithHardCurrencyButtonClicked", "wait 1");
			Assert.Equal(MenuType.ChestOpenPopUp, Active);
			Assert.Equal(20 - 5 + 3, Player.hardCurrency);

			// The next chest's timer starts over (30 diamonds); the tutorial's ticket opens it for free, once.
			Session.Run("click ChestOpenPopUp.OnOkButtonClicked", "wait 1");
			Assert.Equal(30, GameServices.GetChestService().ChestUnlockCost);
			TutorialController.AddTicket("chest_unlock");
			Session.Run("click ChestPopUp.OnOpenWithHardCurrencyButtonClicked", "wait 1");
			Assert.Equal(0, PlayerUtils.GetChestCount());
			Assert.Equal(18 + 3, Player.hardCurrency);
			Assert.False(TutorialController.HasTicket("chest_unlock"));
		}

		[Fact]
		public void RewardedVideoOpensTheChestAndAnInterstitialFollowsEverySecondGame()
		{
			Returning(6, 1);
			Device.Asked.Clear();
			Session.Run("click MainMenu.OnTreasuryButtonClicked", "wait 1", "click ChestPopUp.OnWatchRewardedButtonClicked", "wait 1");
			Assert.Contains("getVideoView()", Device.Asked);
			Assert.Equal(MenuType.ChestOpenPopUp, Active);
			Assert.Equal(0, PlayerUtils.GetChestCount());

			Session.Run("click ChestOpenPopUp.OnOkButtonClicked", "wait 4");
			for (int game = 1; game <= 2; game++)
			{
				Assert.DoesNotContain("showInterAd()", Device.Asked);
				Session.Run("click MainMenu.OnPlayButtonClicked", "wait 4", "click InGameMenu.onPauseButtonClicked", "wait 1",
					"click PauseMenu.onHomeButtonClicked", "wait 4");
			}
			Assert.Equal(MenuType.Main, Active);
			Assert.Contains("showInterAd()", Device.Asked);
		}

		[Fact]
		public void AdFreePlayersGetNoInterstitialOrBanner()
		{
			// Early stages show no ads.
			Returning(2, 0);
			NoAdShown();

			// From stage 4 a banner shows; a player saved as paid (a bought pack: didIAP and interstitials off, as the game
			// keeps them) gets no banner and no interstitial of either kind on the next start.
			string prefs = Returning(6, 0);
			int from = Session.Log.Length;
			GameServices.GetAdManager().ShowBanner();
			Assert.Contains("Showing banner", Session.Log.Substring(from));
			PlayerUtils.SetDidIAP(true, true);
			GameServices.GetDB().SetBool("player_inter_ad", false, true);
			Session.Start(prefs);
			NoAdShown();
		}

		// No banner or interstitial from the ad service, and none from the device after two games.
		static void NoAdShown()
		{
			int from = Session.Log.Length;
			GameServices.GetAdManager().ShowBanner();
			GameServices.GetAdManager().ShowInterstitial();
			Assert.DoesNotContain("Showing", Session.Log.Substring(from));
			GameManager.Instance.IntoGame();
			GameManager.Instance.IntoGame();
			Assert.False(GameManager.Instance.showInterAd());
		}
	}
}
