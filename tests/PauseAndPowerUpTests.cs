using System.Linq;
using BrataRen.Bounzy;
using Entitas;
using MenuSystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Pause in game and power-ups, through the host's scene, as a returning player who reached the stage.
	[Collection("Game")]
	public class PauseAndPowerUpTests
	{
		// A player's first start (straight into stage 1), then the save of one who got to the stage, went through the
		// tutorials and signed in today, then the next start and Play.
		static void PlayAsReturningPlayerAt(int stage, int diamonds = 20)
		{
			string prefs = Session.Start();
			Session.Run("wait 3");
			PlayerUtils.GetGame().player.stageLevel = stage;
			PlayerUtils.GetGame().player.hardCurrency = diamonds;
			foreach (var tutorial in PlayerUtils.GetGame().player.tutorials)
				tutorial.isCompleted = true;
			PlayerUtils.Save();
			GameManager.Instance.SaleProShow = true;
			GameManager.Instance.Sign();
			Session.Start(prefs);
			Session.Run("wait 1", "click MainMenu.OnPlayButtonClicked", "wait 4");
			Assert.Equal(GameStatus.WAITING_INPUT, Status);
		}

		static GameStatus Status { get { return Pools.sharedInstance.game.gameStatus.value; } }
		static MenuType Menu { get { return Host.Scene.Main.menuManager.activeMenu.type; } }
		static int Diamonds { get { return PlayerUtils.GetGame().player.hardCurrency; } }
		static System.Collections.Generic.Dictionary<int, int> Enemies()
		{
			return Pools.sharedInstance.game.GetGroup(GameMatcher.Enemy).GetEntities().ToDictionary(e => e.creationIndex, e => e.health.value);
		}

		// Some enemy of the earlier ones lost health or was killed.
		static bool Struck(System.Collections.Generic.Dictionary<int, int> before)
		{
			var now = Enemies();
			return before.Any(e => !now.ContainsKey(e.Key) || now[e.Key] < e.Value);
		}

		static OptimizedPowerUpRow Row(string id)
		{
			return Object.FindObjectsOfType<OptimizedPowerUpRow>().Single(r => r.powerUp == id);
		}

		[Fact]
		public void PauseResumesRestartsWithoutStaminaAndHomeBanksTheChest()
		{
			PlayAsReturningPlayerAt(6);
			int stamina = GameManager.Instance.GetTili();

			Session.Run("key Escape", "wait 1");
			Assert.Equal(MenuType.Pause, Menu);
			Assert.Equal(GameStatus.PAUSED, Status);
			Assert.Equal(0f, Time.timeScale);

			Session.Run("button PauseMenu.ResumeButton", "wait 1");
			Assert.Equal(MenuType.InGame, Menu);
			Assert.Equal(GameStatus.WAITING_INPUT, Status);
			Assert.Equal(1f, Time.timeScale);

			string log = Session.Run("click InGameMenu.onPauseButtonClicked", "wait 1", "click PauseMenu.onRestartButtonClicked", "wait 3");
			Assert.Contains("\"type\":\"restart\"", log);
			Assert.Equal(MenuType.InGame, Menu);
			Assert.Equal(GameStatus.WAITING_INPUT, Status);
			Assert.Equal(stamina, GameManager.Instance.GetTili());

			// A chest carrier falls, as the stage's health system records it; home banks the chest.
			int chests = PlayerUtils.GetGame().player.chests.Count;
			Pools.sharedInstance.game.CreateEntity().AddChestDropped("BW_Chest_InGame");
			Session.Run("wait 2", "key Escape", "wait 1", "click PauseMenu.onHomeButtonClicked", "wait 3");
			Assert.Equal(MenuType.Main, Menu);
			Assert.Equal(chests + 1, PlayerUtils.GetGame().player.chests.Count);
		}

		[Fact]
		public void PauseRestoresTheStatusItInterrupted()
		{
			PlayAsReturningPlayerAt(6);
			Session.Run("click MeteorRow/OptimizedPowerUpRow.Buy", "frames 2");
			Assert.Equal(GameStatus.POWERUP, Status);

			Session.Run("click InGameMenu.onPauseButtonClicked", "wait 1");
			Assert.Equal(GameStatus.PAUSED, Status);
			Session.Run("key Escape", "frames 1");
			Assert.Equal(GameStatus.POWERUP, Status);
			Assert.Equal(1f, Time.timeScale);
		}

		[Fact]
		public void LightningBoughtWithDiamondsDamagesEnemiesAndTheTurnReturnsThreeTimesAStage()
		{
			PlayAsReturningPlayerAt(11, diamonds: 60);
			int diamonds = Diamonds;
			var enemies = Enemies();

			Session.Run("click LightningRow/OptimizedPowerUpRow.OnPowerUpClicked");
			Assert.True(Row("lightning").isToolTipOn);
			Session.Run("click LightningRow/OptimizedPowerUpRow.Buy", "frames 2");
			Assert.Equal(GameStatus.POWERUP, Status);
			Assert.Equal(diamonds - PowerUpFactory.Instance.GetPowerUpPrice(1), Diamonds);

			Session.Run("wait 4");
			Assert.Equal(GameStatus.WAITING_INPUT, Status);
			Assert.True(Struck(enemies));

			// Two more spend the stage's three uses: a fourth tap on the buy button does nothing, the diamonds are kept.
			var buy = new[] { "button LightningRow/OptimizedPowerUpRow.openToolTip", "button LightningRow/OptimizedPowerUpRow.buy", "wait 4" };
			Session.Run(buy.Concat(buy).Concat(buy).ToArray());
			Assert.Equal(GameStatus.WAITING_INPUT, Status);
			Assert.Equal(diamonds - 3 * PowerUpFactory.Instance.GetPowerUpPrice(1), Diamonds);
		}

		[Fact]
		public void FireballInFlightWhenThePlayerGoesHomeIsNotCountedInTheNextGame()
		{
			Random.InitState(0);   // the spawns of a new process
			PlayAsReturningPlayerAt(40);
			// Turns with the units swiped back at once, until a ranged enemy's fireball flies at the wall.
			for (int turn = 0; turn < 10 && StageUtils.UpcomingRangedEnemyDamage() == 0; turn++)
				Session.Run("touch down 540 1000", "touch move 540 1100", "touch up 540 1100", "wait 1",
					"touch down 540 1200", "touch move 540 800", "touch up 540 400", "wait 1.5");
			Assert.NotEqual(0, StageUtils.UpcomingRangedEnemyDamage());

			Session.Run("click InGameMenu.onPauseButtonClicked", "wait 1", "click PauseMenu.onHomeButtonClicked", "wait 4",
				"click MainMenu.OnPlayButtonClicked", "wait 4");
			Assert.Equal(GameStatus.WAITING_INPUT, Status);
			Assert.Equal(0, StageUtils.UpcomingRangedEnemyDamage());
		}

		[Fact]
		public void PowerUpRefusedOutsideThePlayersTurnOrWithoutDiamondsAndGivenForAVideo()
		{
			PlayAsReturningPlayerAt(6, diamonds: 5);
			var enemies = Enemies();

			// Not enough diamonds: nothing is spent, nothing strikes.
			Session.Run("click MeteorRow/OptimizedPowerUpRow.Buy", "frames 2");
			Assert.Equal(5, Diamonds);
			Assert.Equal(GameStatus.WAITING_INPUT, Status);

			// A rewarded video pays for it instead; while it strikes, the tooltip stays shut.
			Session.Run("click MeteorRow/OptimizedPowerUpRow.onWatchRewardedButtonClicked", "frames 2");
			Assert.Equal(GameStatus.POWERUP, Status);
			Session.Run("click MeteorRow/OptimizedPowerUpRow.OnPowerUpClicked");
			Assert.False(Row("meteor").isToolTipOn);

			Session.Run("wait 4");
			Assert.Equal(GameStatus.WAITING_INPUT, Status);
			Assert.Equal(5, Diamonds);
			Assert.True(Struck(enemies));
			// The strike's explosions went back to the pool with its turn.
			Assert.Null(GameObject.Find("Meteor4(Clone)"));
		}
	}
}
