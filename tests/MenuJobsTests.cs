using System.Linq;
using BrataRen.Bounzy;
using BrataRen.DataBinding.Core;
using MenuSystem;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The village's menus (barracks, wall, magic well, settings, the menu tutorials, the small screens) as a returning
	// player uses them through the host's scene, and the cost and tier rules they rest on.
	[Collection("Game")]
	public class MenuJobsTests
	{
		// A returning player: a new player's first start, then the data such a player has saved by stage 3
		// (commander level, gold, the menu tutorials and the sale offer seen), then a second start on it.
		static string Returning(int level, int gold, bool tutorialsDone = true, System.Action saved = null)
		{
			var folder = Session.Start();
			var game = PlayerUtils.GetGame();
			game.player.stageLevel = 3;
			game.player.commander.level = level;
			game.player.softCurrency = gold;
			foreach (var tutorial in game.player.tutorials)
				tutorial.isCompleted = tutorialsDone;
			GameServices.GetDB().SetBool("player_sale_pro", true);
			saved?.Invoke();
			PlayerUtils.Save();
			Session.Start(folder);
			Session.Run("wait 3");
			return folder;
		}

		static PlayerSaveData Saved()
		{
			return JsonConvert.DeserializeObject<PlayerSaveData>(GameServices.GetDB().GetString("player", null));
		}

		static int Power(PlayerSaveData save, UnitType type)
		{
			return save.units.First(u => u.type == type).id;
		}

		static MenuType Active()
		{
			return Object.FindObjectOfType<MenuManager>().activeMenu.type;
		}

		static object Ui(string path)
		{
			return ContextManager.Inst["ui"].GetValue(path);
		}

		[Fact]
		public void BarracksUpgradesSpendGoldRaiseUnitPowerAndSave()
		{
			Returning(level: 2, gold: 120);
			var log = Session.Run("click MainMenu.OnMenuButtonClicked Barracks barracks",
				"click BarracksMenu.OnFrontlineUpgradeClicked", "click BarracksMenu.OnBacksideUpgradeClicked",
				"click BarracksMenu.OnFrontlineUpgradeClicked", "click BarracksMenu.onCloseBarracksMenuButtonClicked", "wait 1");

			// 3 front units at 20 and 2 back units at 20; the second front upgrade (3 x 25) finds 20 gold: nothing spent.
			var save = Saved();
			Assert.Equal(20, save.softCurrency);
			Assert.Equal(2, Power(save, UnitType.Frontline));
			Assert.Equal(2, Power(save, UnitType.Backside));
			Assert.Equal(45, Ui("barracks.frontline.damage"));
			Assert.Equal(MenuType.Main, Active());
			Assert.DoesNotContain("Exception", log);
		}

		[Fact]
		public void WallUpgradeRaisesTierHealthAndPriceUntilTheCommanderLevel()
		{
			Returning(level: 2, gold: 100);
			var log = Session.Run("click MainMenu.OnMenuButtonClicked Wall wall", "click WallMenu.onWallBuyButtonClicked",
				"click WallMenu.onWallBuyButtonClicked", "click WallMenu.onCloseWallMenuButtonClicked", "wait 1");

			// The second buy is refused: the tier has reached the commander level.
			var save = Saved();
			Assert.Equal(40, save.softCurrency);
			Assert.Equal(2, save.wallTier);
			Assert.Equal(125, save.wallHealth);
			Assert.Equal(105, Ui("wall.price"));
			Assert.Equal(MenuType.Main, Active());
			Assert.DoesNotContain("Exception", log);
		}

		[Fact]
		public void MagicWellUpgradesUnlockAHeroAndRaiseHeroLevels()
		{
			Returning(level: 2, gold: 1000);
			Session.Run("click MainMenu.OnMagicWellButtonClicked");
			Assert.Equal(MenuType.MagicWellLock, Active());
			Session.Run("click MagicWellLockPopUp.onOkButtonClicked");

			// At commander level 4 the well is open at tier 1 with the first hero.
			Returning(level: 4, gold: 1000);
			var log = Session.Run("click MainMenu.OnMagicWellButtonClicked", "button HeroUnitUpgradeButton.button",
				"button HeroUnitUpgradeButton.button", "click MagicWellMenu.Upgrade", "wait 1");
			var heroes = HeroUnitUtils.GetHeroUnits();
			Assert.Equal(1, heroes.First(h => h.id == "juggernaut").level);
			Assert.Contains("\"level\":1", GameServices.GetDB().GetString("heroUnits", null));
			Assert.Equal(2, Saved().magicWellTier);
			Assert.Equal(100, Saved().softCurrency);

			// The new hero's info pauses the game; closing it resumes.
			Assert.Equal(MenuType.HeroInfo, Active());
			Assert.Equal(0f, Time.timeScale);
			Session.Run("click HeroInfoPopup.OnCloseButtonClicked", "click MagicWellMenu.Upgrade");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(MenuType.MagicWell, Active());
			Assert.Equal(100, Saved().softCurrency);
			Assert.DoesNotContain("Exception", log);
		}

		[Fact]
		public void SettingsToggleSoundPickLanguageShowCreditsAndWearAHat()
		{
			Returning(level: 2, gold: 0, saved: () => GameServices.GetDB().SetBool("hatunlockstatus_HatTurban", true));
			var audio = GameServices.GetAudioService();
			var log = Session.Run("click MainMenu.OnSettingsClicked", "click MainMenu.ToggleSettingsBool MUSIC",
				"click MainMenu.ToggleSettingsBool SFX", "click MainMenu.ToggleSettingsBool SFX", "click MainMenu.OnSupportButtonClicked");
			Assert.True(audio.IsMusicMuted());
			Assert.False(audio.IsMuted());
			Assert.False(GameServices.GetDB().GetBool("music_enabled", true));
			Assert.Contains("mailto:", log);

			// The language pages: OK takes the page shown, Cancel keeps the language.
			Session.Run("click MainMenu.OnLanguageButtonClicked", "wait 1", "click ScrollSnapRect.PreviousScreen", "click LanguagePopUp.onOkButtonClicked", "wait 1");
			Assert.Equal("English", I2.Loc.LocalizationManager.CurrentLanguage);
			Session.Run("click MainMenu.OnLanguageButtonClicked", "wait 1", "click ScrollSnapRect.NextScreen", "button LanguagePopUp.CancelButtonStage", "wait 1");
			Assert.Equal("English", I2.Loc.LocalizationManager.CurrentLanguage);

			// The credits scroll the credits file and return by themselves.
			Session.Run("click MainMenu.OnAboutButtonClicked", "wait 1");
			Assert.Equal(MenuType.Credits, Active());
			Assert.Equal(Resources.Load<TextAsset>("Data/credits").text, Ui("credits"));
			Session.Run("wait 30");
			Assert.Equal(MenuType.Main, Active());
			// Closed at once, they start no scroll that closes the menu below later.
			Session.Run("click MainMenu.OnAboutButtonClicked", "button CreditsMenu.BackButton", "wait 30");
			Assert.Equal(MenuType.Main, Active());

			log = Session.Run("click MainMenu.OnHatSelectButtonClicked", "wait 1", "click HatSelectPopup.SelectHat HatTurban", "button HatSelectPopup.CloseButton", "wait 1");
			Assert.Equal("HatTurban", GameServices.GetDB().GetString("selected_hat_id", null));
			Assert.Equal(MenuType.Main, Active());
			Assert.DoesNotContain("Exception", log);
		}

		[Fact]
		public void MenuTutorialsRunAtTheirTriggersAndTheirTicketsWaiveAPriceOnce()
		{
			Returning(level: 2, gold: 30, tutorialsDone: false);
			// Stage 3 reached: the wall tutorial opens the wall; its ticket pays the upgrade with all the gold there is.
			Assert.Equal(MenuType.Wall, Active());
			var log = Session.Run("click TutorialPanel.OnPointerDown 540,960", "frames 2", "click WallMenu.onWallBuyButtonClicked",
				"click TutorialPanel.OnPointerDown 540,960", "frames 2", "click WallMenu.onCloseWallMenuButtonClicked", "wait 1");
			Assert.Equal(2, Saved().wallTier);
			Assert.Equal(0, Saved().softCurrency);

			// Back in the village: the front and back unit tutorials, each with one free upgrade.
			log += Session.Run("click MainMenu.OnMenuButtonClicked Barracks barracks", "click TutorialPanel.OnPointerDown 540,960",
				"click BarracksMenu.OnFrontlineUpgradeClicked", "click BarracksMenu.onCloseBarracksMenuButtonClicked", "wait 1",
				"click MainMenu.OnMenuButtonClicked Barracks barracks", "click TutorialPanel.OnPointerDown 540,960",
				"click BarracksMenu.OnBacksideUpgradeClicked", "click BarracksMenu.OnBacksideUpgradeClicked",
				"click BarracksMenu.onCloseBarracksMenuButtonClicked", "wait 1");
			var save = Saved();
			Assert.Equal(2, Power(save, UnitType.Frontline));
			Assert.Equal(2, Power(save, UnitType.Backside));
			foreach (var id in new[] { "UpgradeWall", "CloseWall", "FrontlineUpgrade", "BacklineUpgrade3" })
				Assert.True(save.tutorials.Single(t => t.id == id).isCompleted, id);
			Assert.False(TutorialController.HasTicket("second_unit_upgrade"));
			Assert.DoesNotContain("Exception", log);
		}

		[Fact]
		public void StageThreeReturnEndsOnTheWallTutorialWithNoSaleOfferLeftOpen()
		{
			// The sale offer, not seen yet, is presented as the main menu appears; the wall tutorial pops it at once.
			Returning(level: 3, gold: 0, tutorialsDone: false, saved: () => GameServices.GetDB().SetBool("player_sale_pro", false));
			var offer = Object.FindObjectOfType<MenuManager>().GetComponentInChildren<SaleStorePro>(true).gameObject;
			Assert.Equal(MenuType.Wall, Active());
			Assert.False(offer.activeSelf);
			Session.Run("click WallMenu.onCloseWallMenuButtonClicked", "wait 1", "key Escape", "key Escape");
			Assert.Equal(MenuType.Main, Active());
			Assert.False(offer.activeSelf);
		}

		[Fact]
		public void SmallScreensShowTheBuildAndNineCornerTapsTheUserId()
		{
			Returning(level: 2, gold: 0);
			Assert.Equal("Build: 1.0-1", Object.FindObjectOfType<VersionController>().GetComponentInChildren<UnityEngine.UI.Text>().text);
			// Debug mode is off on the device: the FPS counter is hidden and there is no log console.
			Assert.False(GameManager.Instance.DebugModel);
			Assert.False(Object.FindObjectOfType<FpsDisplay>().m_text.gameObject.activeSelf);
			Assert.Null(Object.FindObjectOfType<OutLog>());

			var taps = Enumerable.Repeat(new[] { "touch down 1050 50", "touch up 1050 50" }, 9).SelectMany(t => t).ToArray();
			var broken = taps.Take(10).Concat(new[] { "touch down 500 50", "touch up 500 50" }).Concat(taps.Take(6)).ToArray();
			var userId = Object.FindObjectOfType<UserIdDisplayer>().GetComponentInChildren<UnityEngine.UI.Text>(true);
			Session.Run(broken);
			Assert.False(userId.gameObject.activeSelf);
			Session.Run("wait 1");
			Session.Run(taps);
			Assert.True(userId.gameObject.activeSelf);
			Assert.Equal(GameServices.GetUserService().GetUserID(), userId.text);
		}

		[Fact]
		public void DebugBuildShowsFpsAndTheLogConsoleSetsGold()
		{
			// The device reports a debug build when asked at the start (GameManager.Awake).
			System.Environment.SetEnvironmentVariable("DEVICE_DEBUG", "1");
			try { Returning(level: 2, gold: 0); }
			finally { System.Environment.SetEnvironmentVariable("DEVICE_DEBUG", null); }
			var screen = Session.Run("gui press O", "screen");
			Assert.Contains("text m_text: FPS = ", screen);
			Assert.Contains("gui window: View Log", screen);
			Assert.Contains("gui label: Begin to collect log:", screen);
			Session.Run("gui pick Config", "gui type 5000 after 金币数量", "gui press 修改 after 金币数量");
			Assert.Equal(5000, Saved().softCurrency);
			Session.Run("gui type abc after 金币数量", "gui press 修改 after 金币数量");
			Assert.Equal(5000, Saved().softCurrency);
		}

		[Fact]
		public void UpgradeRulesFollowCommanderLevelGoldAndTickets()
		{
			Returning(level: 2, gold: 59);
			// Wall: gold short is refused unless the tutorial's ticket pays; the tier stops at the commander level.
			Assert.Equal(UpgradeInfo.INSUFFICENT_CURRENCY, PlayerUtils.CanUpgradeWall());
			TutorialController.AddTicket("wall");
			Assert.Equal(UpgradeInfo.TICKET_PASS, PlayerUtils.CanUpgradeWall());
			Assert.True(PlayerUtils.UpgradeWall());
			Assert.Equal(0, PlayerUtils.GetCurrency(Currency.Soft));
			Assert.False(TutorialController.HasTicket("wall"));
			PlayerUtils.SetCurrency(Currency.Soft, 1000);
			Assert.Equal(UpgradeInfo.INSUFFICENT_LEVEL, PlayerUtils.CanUpgradeWall());

			// Units: cost is the base raised per power level, times the number of units; power stops at level + 1.
			PlayerUtils.UpgradeUnits(UnitType.Frontline);
			Assert.Equal(1000 - 3 * 20, PlayerUtils.GetCurrency(Currency.Soft));
			Assert.Equal(UpgradeInfo.AVAILABLE, PlayerUtils.CanUpgradeUnits(UnitType.Frontline));
			PlayerUtils.UpgradeUnits(UnitType.Frontline);
			Assert.Equal(940 - 3 * 25, PlayerUtils.GetCurrency(Currency.Soft));
			Assert.Equal(UpgradeInfo.INSUFFICENT_LEVEL, PlayerUtils.CanUpgradeUnits(UnitType.Frontline));

			// Magic well: locked below its commander level; a restart with the well still locked keeps its base price.
			Assert.Equal(UpgradeInfo.INSUFFICENT_LEVEL, PlayerUtils.CanUpgradeMagicWell());
			Assert.Equal(500, PlayerUtils.GetGame().player.commander.magicWell.price);
		}
	}
}
