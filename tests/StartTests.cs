using BrataRen.Bounzy;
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
			Assert.DoesNotContain("Creating default player", Session.Log);
			Assert.Equal(name, PlayerUtils.GetGame().player.tournamentPlayerName);
		}
	}
}
