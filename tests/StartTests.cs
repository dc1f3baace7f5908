/*
 * Checks a new player's first start, and how a later start on the same PlayerPrefs folder loads or
 * migrates that save. Session.Start returns the folder and clears the log, so each check on
 * Session.Log sees only its own start.
 */
using BrataRen.Bounzy;
using BrataRen.Framework.Services;
using MenuSystem;
using Xunit;

namespace Game.Tests
{
	// The start, as the host plays the engine's part.
	[Collection("Game")]
	public class StartTests
	{
		[Fact]
		public void NewPlayerReachesTheMainMenuAndIsLoadedOnTheNextStart()
		{
			string prefs = Session.Start();
			Assert.Contains("Creating default player", Session.Log);
			Assert.Equal(MenuType.Main, Host.Scene.Main.menuManager.activeMenu.type);
			string name = PlayerUtils.GetGame().player.tournamentPlayerName;
			Assert.StartsWith("Guest", name);

			// Stage 1 goes straight into a game.
			Session.Run("wait 3");
			Assert.Equal(MenuType.InGame, Host.Scene.Main.menuManager.activeMenu.type);

			Session.Start(prefs);
			// The log was cleared at the restart, so the missing line shows the player was loaded,
			// and the Guest name is kept.
			Assert.DoesNotContain("Creating default player", Session.Log);
			Assert.Equal(name, PlayerUtils.GetGame().player.tournamentPlayerName);
		}

		[Fact]
		public void SaveOfAnOlderVersionIsMigratedAndLoaded()
		{
			// An older version saved the whole player, before the migration flags.
			string prefs = Session.Start();
			var old = PlayerUtils.GetGame().player;
			old.stageLevel = 7;
			old.softCurrency = 1234;
			// The whole player is written as JSON under "player" and the V2 to V5 migration flags
			// are cleared, so the next start migrates the save and keeps stage 7 and 1234 soft
			// currency.
			GameServices.GetDB().SetString("player", Newtonsoft.Json.JsonConvert.SerializeObject(old), true);
			foreach (var version in new[] { "V2", "V3", "V4", "V5" })
				GameServices.GetDB().SetBool("didMigrateTo" + version, false, true);

			Session.Start(prefs);
			Assert.Contains("Migrating player json to v4", Session.Log);
			Assert.Equal(7, PlayerUtils.GetGame().player.stageLevel);
			Assert.Equal(1234, PlayerUtils.GetGame().player.softCurrency);
		}
	}
}
