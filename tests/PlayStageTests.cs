/*
 * Plays stage 1 through host commands and then checks the game pool, the menus and the player
 * data. Each test first calls StartStageOne, which starts a new session and taps away the opening
 * tutorial so the player's turn is open. Aim sends the units, collide commands land hits, and
 * SwipeDown brings the units back. Turn combines these into one whole turn, and the callers' loops
 * have caps so a stuck stage cannot hang a test.
 */
using System.Linq;
using BrataRen.Bounzy;
using Entitas;
using MenuSystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// Play a stage and end it, through the host's scene: a new player is sent straight into stage 1.
	[Collection("Game")]
	public class PlayStageTests
	{
		const string Enemy = "Enemy_1x1(Clone)";

		static Pool Game { get { return Pools.sharedInstance.game; } }
		static GameStatus Status { get { return Game.gameStatus.value; } }
		static MenuType Menu { get { return Host.Scene.Main.menuManager.activeMenu.type; } }
		static Entity[] Units { get { return Game.GetGroup(GameMatcher.Unit).GetEntities(); } }

		// The enemy a `collide` with this name reaches: the first active object of that name.
		static Entity Target(string name = Enemy)
		{
			// First throws if no active object has the name; the entity comes from that object's
			// EntityLink.
			return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject)
				.First(g => g.activeInHierarchy && g.name == name).GetComponent<EntityLink>().entity;
		}

		static void StartStageOne()
		{
			Session.Start();
			Session.Run("wait 3", "click TutorialPanel.OnPointerDown 540,960");
			Assert.Equal(GameStatus.WAITING_INPUT, Status);
		}

		static void Aim()
		{
			Session.Run("touch down 540 1000", "touch move 540 1100", "touch up 540 1100", "wait 1");
		}

		static void SwipeDown()
		{
			Session.Run("touch down 540 1200", "touch move 540 800", "touch up 540 400", "wait 3");
		}

		// One turn as a player plays it: a tutorial on screen is tapped away, the units are sent, each hits enemies
		// until none is left or the units are spent (hit = false: they come straight back), the rest are swiped down.
		static void Turn(bool hit)
		{
			// A time scale of 0 is treated as a tutorial pausing the game; waiting and then
			// tapping at 540,960 clears it before the status check.
			if (Time.timeScale == 0)
				Session.Run("wait 3", "click TutorialPanel.OnPointerDown 540,960", "wait 1");
			// Nothing is done once the stage has ended or the turn is not the player's, so callers
			// can keep calling Turn until their own stop condition holds.
			if (!Game.hasGameStatus || Status != GameStatus.WAITING_INPUT)
				return;
			Aim();
			// At most 60 collisions; the loop also stops as soon as the attack phase ends, for
			// instance when every unit is spent.
			for (int n = 0; hit && n < 60 && Status == GameStatus.PLAYER_ATTACKING; n++)
			{
				var enemy = Game.GetGroup(GameMatcher.Enemy).GetEntities().FirstOrDefault(e => !e.isDead && e.hasView);
				var unit = Units.FirstOrDefault(u => u.hasView && !u.isDead);
				if (enemy == null || unit == null)
					break;
				// Collide works by object names, so each hit lands on the first active object with
				// that name, which need not be this entity.
				Session.Run("collide " + unit.view.controller.gameObject.name + " " + enemy.view.controller.gameObject.name);
			}
			if (Status == GameStatus.PLAYER_ATTACKING)
				SwipeDown();
			else
				Session.Run("wait 3");
		}

		[Fact]
		public void TurnSendsUnitsHitsKillsAndSwipeBringsThemBack()
		{
			StartStageOne();
			int enemies = Game.GetGroup(GameMatcher.Enemy).count;
			var target = Target();

			Aim();
			Assert.Equal(GameStatus.PLAYER_ATTACKING, Status);
			Assert.Equal(5, Units.Length);

			Session.Run("collide Unit(Clone) " + Enemy);
			// Targets start at 30 health, as the unhit test shows, and lose 10 per hit: 30 to 20
			// here, then 10 and 0 after two more hits, which removes one enemy from the group.
			Assert.Equal(20, target.health.value);
			string log = Session.Run("collide Unit(Clone) " + Enemy, "collide Unit(Clone) " + Enemy, "frames 1", "screen");
			Assert.Equal(enemies - 1, Game.GetGroup(GameMatcher.Enemy).count);
			Assert.True(StageUtils.GetGoldEarned() > 0);
			Assert.Contains("text m_num: 3", log);

			SwipeDown();
			Assert.Equal(GameStatus.WAITING_INPUT, Status);
			Assert.Empty(Units);
			Assert.Contains("ui stage.wave = 2", Session.Run("screen"));
		}

		[Fact]
		public void ClearedStageAdvancesTheLevelAndALostOneOffersTryAgain()
		{
			StartStageOne();
			int gold = PlayerUtils.GetGame().player.softCurrency;
			for (int turn = 0; turn < 20 && Game.hasGameStatus && Status != GameStatus.STAGE_ENDED; turn++)
				Turn(true);
			Session.Run("wait 1", "click TutorialPanel.OnPointerDown 540,960", "wait 4");

			Assert.Equal(MenuType.StageCompleted, Menu);
			Assert.Equal(2, PlayerUtils.GetGame().player.stageLevel);
			Assert.True(PlayerUtils.GetGame().player.softCurrency > gold);

			Session.Run("click StageCompletedMenu.onHomeButtonClicked", "wait 3");
			Assert.Equal(MenuType.Main, Menu);
			int stamina = GameManager.Instance.GetTili();
			Session.Run("click MainMenu.OnPlayButtonClicked", "wait 4");
			// Starting from the main menu's Play costs one stamina.
			Assert.Equal(stamina - 1, GameManager.Instance.GetTili());
			// Turn(false) never lands a hit, and the loop ends as soon as the menu is no longer
			// InGame, here when TryAgain is shown.
			for (int turn = 0; turn < 30 && Menu == MenuType.InGame; turn++)
				Turn(false);

			Assert.Equal(MenuType.TryAgain, Menu);
			Assert.Equal(2, PlayerUtils.GetGame().player.stageLevel);

			// The replay after TryAgain's OK leaves the in-game menu tappable.
			Session.Run("button TryAgainPopUp.OkButtonStage", "wait 4", "button InGameMenu.PauseButton", "wait 1");
			Assert.Equal(MenuType.Pause, Menu);
		}

		[Fact]
		public void UnhitEnemyIgnoresUnitHitsButNotSpells()
		{
			StartStageOne();
			Aim();
			var target = Target();
			GameManager.Instance.InitUnHit(1);
			GameManager.Instance.AddUnHitOwner(-1);
			// The target is set up as unhit and registered by its creation index; the call returns
			// true when the registration is accepted.
			Assert.True(GameManager.Instance.AddUnhitUser(target.creationIndex));

			Session.Run("collide Unit(Clone) " + Enemy);
			Assert.Equal(30, target.health.value);

			// Damage applied straight to the health component, not through a unit collision, still
			// lands after one frame.
			target.health.ApplyDamage(new Damage(10, 1));
			Session.Run("frames 1");
			Assert.Equal(20, target.health.value);
		}

		[Fact]
		public void OnlyStoneLeftEndsTheAttackByItselfAndStoneTakesNoDamage()
		{
			StartStageOne();
			Aim();
			var target = Target();
			// Every enemy except the target is registered under et_shitou, and a direct hit of 10
			// then leaves the first of them at full health.
			var stones = Game.GetGroup(GameMatcher.Enemy).GetEntities().Where(e => e != target).ToList();
			foreach (var stone in stones)
				GameManager.Instance.AddEnemy(ConstData.enemyType.et_shitou, stone.creationIndex);

			stones[0].health.ApplyDamage(new Damage(10));
			Session.Run("frames 1");
			Assert.Equal(30, stones[0].health.value);

			// Three hits kill the target; with only the registered enemies left, every unit is
			// dead within a frame and the turn returns to the player without a swipe.
			Session.Run("collide Unit(Clone) " + Enemy, "collide Unit(Clone) " + Enemy, "collide Unit(Clone) " + Enemy, "frames 1");
			Assert.True(Units.All(u => u.isDead));
			Session.Run("wait 3");
			Assert.Equal(GameStatus.WAITING_INPUT, Status);
			Assert.Empty(Units);
		}
	}
}
