/*
 * Drives a returning player through stamina, daily sign-in, store and sale purchases,
 * notifications, analytics and the review prompt, using Session.Run scripts and checking currency,
 * the active menu, logs and device calls. Returning builds the save: a first start, stage 4 with
 * the tutorials done, then any DB writes from prepare, then a second start on the same folder.
 * SavedTili, SignedYesterday and SignedToday write raw DB keys that the game reads at start, so
 * they only take effect inside prepare, before that second start.
 */
using System;
using System.Linq;
using Area730.Notifications;
using BrataRen.Bounzy;
using BrataRen.Framework;
using MenuSystem;
using Newtonsoft.Json;
using StandIns;
using Xunit;

namespace Game.Tests
{
	// Stamina, daily sign-in, sale and store, notifications, analytics and review (the player server: ServicesTests).
	[Collection("Game")]
	public class EconomyTests
	{
		// A player who got past stage 3 and saw the sale promo, as the save holds it; `prepare` adds to that save
		// (through the game's own store) what time passing would have left; then the game starts again.
		static string Returning(Action prepare = null, bool promoSeen = true)
		{
			// The first start makes a new folder; the same folder is returned and restarted below.
			string prefs = Session.Start();
			PlayerUtils.GetGame().player.stageLevel = 4;
			foreach (TutorialData t in PlayerUtils.GetGame().player.tutorials)
				t.isCompleted = true;
			PlayerUtils.Save();
			// promoSeen false leaves the sale promo to be presented on the next start.
			GameManager.Instance.SaleProShow = promoSeen;
			prepare?.Invoke();
			TutorialController.context.activeTriggers.Clear();  // a new process keeps no trigger of the last one
			// The game restarts and reads everything saved above as a returning process would.
			Session.Start(prefs);
			return prefs;
		}

		static void SavedTili(int num, long secondsAgo)
		{
			// lastTime is secondsAgo before now, and offline recovery is counted from it toward
			// the cap of 5.
			var tili = new TiliData { num = num, max = 5, lastTime = TimeUtils.GetTime() - secondsAgo };
			GameServices.GetDB().SetString("player_tili", JsonConvert.SerializeObject(tili), true);
		}

		static void SignedYesterday(int times)
		{
			// The count plus a sign time one day back makes the next start pay the reward for day
			// times + 1.
			GameServices.GetDB().SetInt("player_sign_times", times, true);
			GameServices.GetDB().SetLong("player_sign_lastTime", DateTime.Now.AddDays(-1).Ticks, true);
		}

		static void SignedToday()
		{
			// Only the time is written: today's sign-in counts as taken, so the Sign menu stays
			// shut.
			GameServices.GetDB().SetLong("player_sign_lastTime", DateTime.Now.Ticks, true);
		}

		static MenuType Active { get { return Host.Scene.Main.menuManager.activeMenu.type; } }
		/// <summary>
		/// The true argument lets inactive menus be found as well.
		/// </summary>
		static T Menu<T>() { return Host.Scene.Main.menuManager.GetComponentInChildren<T>(true); }
		static int Diamonds { get { return PlayerUtils.GetGame().player.hardCurrency; } }
		static int Gold { get { return PlayerUtils.GetGame().player.softCurrency; } }

		[Fact]
		public void StaminaAtZeroOpensTheRefillWhichTakesDiamondsOnlyWhenThereAreEnough()
		{
			Returning(() =>
			{
				SignedToday();
				SavedTili(0, 600);
				PlayerUtils.GetGame().player.hardCurrency = 45;
				PlayerUtils.Save();
			});
			Assert.Equal("0", Menu<TiliPanel>().m_tili.text);

			Session.Run("click MainMenu.OnPlayButtonClicked", "wait 1");
			Assert.Equal(MenuType.ByTili, Active);
			Assert.Equal("50", Menu<BuyTiliPanel>().m_value.text);
			Session.Run("click BuyTiliPanel.OnOkClicked");          // 45 diamonds: refused
			// 45 is below the 50 shown, so neither the stamina nor the diamonds change.
			Assert.Equal((0, 45), (GameManager.Instance.GetTili(), Diamonds));

			Session.Run("wait 1200");                               // the 30 minutes from the saved time run out
			Assert.Equal("1", Menu<TiliPanel>().m_tili.text);
			// 600 s saved plus 1200 s waited gives one point, and the next half-hour countdown
			// starts again just below 30 minutes.
			Assert.StartsWith("29:", Menu<TiliPanel>().m_time.text);
			string log = Session.Run("click TiliPanel.OnAddClicked", "wait 1", "click BuyTiliPanel.OnOkClicked");
			// 45 to 5 is 40 spent for four missing points, where the empty bar showed 50 for five:
			// ten per missing point.
			Assert.Equal((5, 5), (GameManager.Instance.GetTili(), Diamonds));
			Assert.Equal("5", Menu<TiliPanel>().m_tili.text);
			Assert.Contains("Tracking Event: econ_spend", log);

			Session.Run("click MainMenu.OnPlayButtonClicked", "wait 3");
			Assert.Equal(MenuType.InGame, Active);
			// Starting a stage takes one point, 5 to 4.
			Assert.Equal(4, GameManager.Instance.GetTili());
		}

		/// <summary>
		/// Row 1: 5460 s is three full half-hours (1 to 4) and 1740 s left, which reads 28: once a
		/// moment has passed; row 2: 600 s adds nothing, leaving 1200 s, which reads 19:.
		/// </summary>
		[Theory]
		[InlineData(1, 3 * 1800 + 60, 4, "28:")]   // three half-hours offline, a minute into the fourth
		[InlineData(2, 600, 2, "19:")]
		[InlineData(0, 10 * 3600, 5, "")]          // never above five by waiting
		public void StaminaCountsTheOfflineTimeFromTheSavedTime(int saved, long secondsAgo, int expected, string countdown)
		{
			Returning(() => { SignedToday(); SavedTili(saved, secondsAgo); });
			Assert.Equal(expected, GameManager.Instance.GetTili());
			Assert.StartsWith(countdown, GameManager.Instance.TiliLeftAddTime());
			// Full only when the count is back at five; the countdown is then empty.
			Assert.Equal(expected == 5, GameManager.Instance.IsTiliFull());
		}

		[Fact]
		public void SignInShowsOnTheMainMenuAndPaysOncePerDay()
		{
			// No sign time was saved, so today's sign-in is due at this start.
			string prefs = Returning();
			Session.Run("wait 2");
			Assert.Equal(MenuType.Sign, Active);
			Assert.Equal((350, 1), (Gold, GameManager.Instance.SignTimes));   // day 1 of the table: 200 gold
			Assert.True(Menu<SignPanel>().btn_ok.activeSelf);

			// Reopening the panel from the main menu pays nothing a second time.
			Session.Run("click SignPanel.OnCloseClicked", "click MainMenu.OnSignClicked", "wait 2");
			Assert.Equal(MenuType.Sign, Active);
			Assert.Equal((350, 1), (Gold, GameManager.Instance.SignTimes));

			Session.Start(prefs);                                                // the same day again
			Session.Run("wait 2");
			Assert.Equal(MenuType.Main, Active);
			Assert.Equal(1, GameManager.Instance.SignTimes);
		}

		[Theory]
		[InlineData(1, 5, 0, 0)]     // day 2: 5 diamonds
		[InlineData(2, 0, 2, 0)]     // day 3: 2 stamina, above the five
		[InlineData(7, 0, 0, 1)]     // day 8: a chest
		[InlineData(9, 5, 0, 0)]     // the table repeats; a missed day does not reset the count
		public void SignInPaysTheTablesRewardForTheCount(int times, int diamonds, int tili, int chests)
		{
			Returning(() => SignedYesterday(times));
			int before = Diamonds;
			int tiliBefore = GameManager.Instance.GetTili();
			Session.Run("wait 2");
			Assert.Equal(times + 1, GameManager.Instance.SignTimes);
			Assert.Equal(before + diamonds, Diamonds);
			// Stamina from the table may pass five; the expectation caps it at 10.
			Assert.Equal(Math.Min(10, tiliBefore + tili), GameManager.Instance.GetTili());
			Assert.Equal(chests, PlayerUtils.GetChestCount());
			Assert.False(GameManager.Instance.CanSign());
		}

		[Fact]
		public void StoreAndSaleGoToBillingUnpaidAndGrantNothingWhileGoldPacksSellForDiamonds()
		{
			// With the promo not seen, SaleStorePro is the first menu presented.
			string prefs = Returning(SignedToday, promoSeen: false);
			Session.Run("wait 1");
			Assert.Equal(MenuType.SaleStorePro, Active);
			Session.Run("click SaleStorePro.Onclose");

			// The store buttons are wired only while ConstData.SUPORT_IAP (false); this is the call they make.
			Session.Run("click MenuManager.PresentMenu Store", "wait 1");
			int diamonds = Diamonds, gold = Gold;
			Session.Run("button StoreItem(Clone)/StoreItemButtonController.button");
			// The gold pack trades 10 diamonds for 500 gold with no billing involved.
			Assert.Equal((diamonds - 10, gold + 500), (Diamonds, Gold));
			int asked = Device.Asked.Count;
			Session.Run("button StoreItemIAP(Clone)/StoreItemButtonController.button", "wait 1");
			// Skip(asked) looks only at the device calls made by this click.
			Assert.Contains(Device.Asked.Skip(asked), a => a.StartsWith("PurchaseItem(") && a.Contains("diamond_small"));
			Assert.True(Menu<StoreMenu>().ConnectionErrorPopUp.activeSelf);
			// Unpaid billing shows the connection error and grants nothing, and DidIAP stays
			// false.
			Assert.Equal((diamonds - 10, false), (Diamonds, PlayerUtils.DidIAP()));
			Session.Run("button StoreMenu.ConnectionErrorOkButton");

			Session.Run("click MenuManager.PresentMenu SaleStore", "wait 1");
			Menu<SaleStore>().Buy();                                             // waiting until the device answers
			// The wait overlay stays up until the device answers one frame later.
			Assert.True(Menu<SaleStore>().m_wait.activeSelf);
			Session.Run("frames 1");
			Assert.False(Menu<SaleStore>().m_wait.activeSelf);
			Assert.True(Menu<SaleStore>().ConnectionErrorPopUp.activeSelf);
			Assert.False(GameManager.Instance.HaveBuySale());
			Assert.Equal(diamonds - 10, Diamonds);

			Session.Start(prefs);                                                // the promo shows once
			Session.Run("wait 1");
			Assert.Equal(MenuType.Main, Active);
		}

		[Fact]
		public void PaidPurchasesGrantDiamondsOwnTheSaleAndStopInterstitials()
		{
			Returning(SignedToday);
			Session.Run("wait 1", "click MenuManager.PresentMenu Store", "wait 1");
			int diamonds = Diamonds, gold = Gold;
			// Reset in finally so later tests always see unpaid billing, even when a step throws.
			Billing.Paid = true;
			try
			{
				Session.Run("button StoreItemIAP(Clone)/StoreItemButtonController.button", "wait 1",
					"button StoreMenu.StoreCloseButton", "click MenuManager.PresentMenu SaleStore", "wait 1", "click SaleStore.Buy", "wait 1");
			}
			finally
			{
				Billing.Paid = false;
			}
			// The diamond pack and the sale together add 260 diamonds and 3000 gold.
			Assert.Equal((diamonds + 60 + 200, gold + 3000), (Diamonds, Gold));
			Assert.True(PlayerUtils.DidIAP());
			Assert.True(GameManager.Instance.HaveBuySale());
			Assert.True(Menu<SaleStore>().m_have.activeSelf);
			// Passing true as the default means a missing key would also fail here.
			Assert.False(GameServices.GetDB().GetBool("player_inter_ad", true));
		}

		[Fact]
		public void PauseSchedulesTheNoticesResumeClearsThemAndAnalyticsAndReviewAreReached()
		{
			Returning(() =>
			{
				SignedYesterday(7);                                              // today's sign-in gives a chest
				GameServices.GetReviewRequestService().MarkForReview();          // marked at stage 50 and beyond
			});
			Session.Run("wait 2", "pause on");
			// Pausing schedules four notices; the one with id 7 fires just under seven days later.
			Assert.Equal(new[] { 1, 3, 7, 10 }, AndroidNotifications.Scheduled.Select(n => n.Id).OrderBy(i => i));
			Assert.InRange(AndroidNotifications.Scheduled.Single(n => n.Id == 7).Delay.TotalDays, 6.99, 7);
			Session.Run("pause off");
			Assert.Empty(AndroidNotifications.Scheduled);
			Assert.True(GameServices.GetReviewRequestService().DidAskForReview());
			// The review prompt opens the store page built from the device's package name.
			Assert.Contains("Application.OpenURL: market://details?id=" + Device.PackageName, Session.Log);

			// Analytics reach the service and the MTA SDK on the device.
			int asked = Device.Asked.Count;
			// Closes the sign panel that yesterday's count opened, then opens and closes the
			// refill to send a ui event.
			string log = Session.Run("click SignPanel.OnCloseClicked", "click TiliPanel.OnAddClicked", "wait 1", "click BuyTiliPanel.OnCloseClicked");
			Assert.Contains("[AnalyticsService] Tracking Event: ui", log);
			log = Session.Run("click MainMenu.OnPlayButtonClicked", "wait 3");
			Assert.Contains("[AnalyticsService] Tracking Event: start", log);
			// The start event also reaches the device as a custom key-value event.
			Assert.Contains(Device.Asked.Skip(asked), a => a.StartsWith("trackCustomKVEvent(event16"));

			GameServices.GetNotifications().isEnabled = false;                  // the setting off: nothing scheduled
			Session.Run("pause on");
			Assert.Empty(AndroidNotifications.Scheduled);
		}
	}
}
