using System;
using System.Linq;
using System.Reflection;
using BrataRen.Bounzy;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.GameBackend.LiveEvent;
using Entitas;
using MenuSystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The live event: loaded at start, its map, its stages played through EventGameController, and the join rule.
	[Collection("Game")]
	public class LiveEventTests
	{
		// A player at the stage, past the tutorials, with units of that power, as the save holds it; then the game starts again.
		static void Returning(int stage, int unitPower = 1)
		{
			string prefs = Session.Start();
			var player = PlayerUtils.GetGame().player;
			foreach (var tutorial in player.tutorials)
				tutorial.isCompleted = true;
			player.commander.units = player.commander.units.Select(u => UnitFactory.CreateUnit(u.type, unitPower)).ToList();
			PlayerUtils.SetCurrentStage(stage);
			// Signed in today and the sale offer seen: those popups belong to other jobs.
			GameManager.Instance.SaleProShow = true;
			GameServices.GetDB().SetLong("player_sign_lastTime", DateTime.Now.Ticks, true);
			Session.Start(prefs);
		}

		static MenuType Active
		{
			get { return Host.Scene.Main.menuManager.activeMenu.type; }
		}

		static bool Shown(string name)
		{
			return UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.gameObject.activeInHierarchy && t.gameObject.name == name);
		}

		// The map as the main menu's event button presents it (hidden while CanSeeEvent is off), then its play button.
		static void Play()
		{
			Session.Run("wait 3", "click MainMenu.OnLiveEventButtonClicked", "wait 2", "button LiveEventMapMenu.playButton");
		}

		[Fact]
		public void EventLoadsAtStartAndAWonEventStageAdvancesTheEvent()
		{
			Returning(12, 10);
			Assert.True(GameServices.GetLiveEventService().IsEventLoaded());
			Assert.Equal(EnumLiveEventStatus.STARTED, LiveEventUtils.GetState());
			Assert.Equal(10, LiveEventUtils.LiveEventDetails.stageCount);
			Assert.Contains("[LiveEvent] Event State : STARTED", Session.Log);
			Assert.Equal(1, LiveEventUtils.GetStageLevel());
			int gold = PlayerUtils.GetGame().player.softCurrency;

			Play();
			Session.Run("wait 3");
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<EventGameController>());
			Assert.Equal(MenuType.EventInGame, Active);

			// Turns: aim, hit the first enemy while the units are out, bring the units down; until the stage ends.
			var pool = Pools.sharedInstance.game;
			for (int turn = 0; turn < 40 && pool.hasGameStatus && pool.gameStatus.value != GameStatus.STAGE_ENDED; turn++)
			{
				Session.Run("touch down 540 1000", "touch move 540 1100", "touch up 540 1100", "wait 1");
				for (int hit = 0; hit < 60 && Shown("Unit(Clone)"); hit++)
				{
					var enemy = new[] { "Enemy_2x2(Clone)", "Enemy_1x1(Clone)" }.FirstOrDefault(Shown);
					if (enemy == null)
						break;
					Session.Run("collide Unit(Clone) " + enemy);
				}
				Session.Run("touch down 540 1500", "touch move 540 600", "touch up 540 600", "wait 2");
			}
			Session.Run("wait 5");

			Assert.Equal(MenuType.EventStageCompleted, Active);
			Assert.Equal(2, LiveEventUtils.GetStageLevel());
			Assert.Equal(12, LiveEventUtils.GetStartStageLevel(false));
			Assert.True(PlayerUtils.GetGame().player.softCurrency > gold);
			Assert.Equal(2, LiveEventUtils.Load().stage);
			Assert.DoesNotContain("Exception", Session.Log);

			Session.Run("button EventStageCompletedMenu.HomeButtonStageCompleted", "wait 3");
			Assert.Equal(MenuType.EventMap, Active);
		}

		[Fact]
		public void PlayerBelowStageElevenIsShownTheRequirementsAndDoesNotJoin()
		{
			Returning(5);
			Play();
			var map = UnityEngine.Object.FindObjectOfType<LiveEventMapMenu>();
			var popup = (GameObject)typeof(LiveEventMapMenu).GetField("eventRequirementPopup", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(map);
			Assert.True(popup.activeSelf);
			Session.Run("wait 3");
			Assert.Null(UnityEngine.Object.FindObjectOfType<EventGameController>());
			Assert.Equal(-1, LiveEventUtils.GetStartStageLevel(false));

			Session.Run("button EventRequirementsPopup.okButton", "wait 2");
			Assert.Equal(MenuType.Main, Active);
		}
	}
}
