using System;
using BrataRen.Bounzy;
using Entitas;
using MenuSystem;
using StandIns;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

namespace Game.Tests
{
	// The stage's turn cycle and the game's mended slips, through the game's own systems, menus and tutorials.
	[Collection("Game")]
	public class TurnCycleTests
	{
		static void Boot()
		{
			Session.Start();
		}

		[Fact]
		public void TurnReachesWaitingInputAndAcceptsAnAimThere()
		{
			var pools = new Pools();
			pools.SetAllPools();
			var systems = new Feature("Turn")
				.Add(pools.game.CreateSystem(new GameStatusSystem(), pools))
				.Add(pools.input.CreateSystem(new AttackLineDrawSystem(), pools))
				.Add(pools.game.CreateSystem(new AttackStartSystem(), pools));
			systems.Initialize();

			// The enemies' move completes; the cycle hands the turn to the player.
			pools.game.ReplaceGameStatus(GameStatus.ENEMIES_MOVE_COMPLETE);
			systems.Execute();
			systems.Execute();
			Assert.Equal(GameStatus.WAITING_INPUT, pools.game.gameStatus.value);

			// A finger goes down and is released inside the game area: the attack starts.
			var finger = new Lean.LeanFinger();
			pools.input.CreateEntity().AddFingerDown(finger);
			systems.Execute();
			pools.input.CreateEntity().AddFingerUp(finger).IsInsideGameArea(true);
			systems.Execute();
			Assert.Equal(GameStatus.PLAYER_START_ATTACK, pools.game.gameStatus.value);
		}

		[Fact]
		public void DroppedChestEntityLeavesThePool()
		{
			Boot();
			var panel = new GameObject("ChestPanel");
			panel.tag = "ChestPanel";
			var chestMenu = panel.AddComponent<ChestMenu>();
			chestMenu.ChestFull = new GameObject("ChestFull");
			chestMenu.ChestEmpty = new GameObject("ChestEmpty");
			// A new player is sent straight into stage 1, whose data the chest drop is recorded in.
			Engine.Wait(3);
			var pool = Pools.sharedInstance.game;
			Assert.True(pool.hasGameStatus);

			var systems = new Feature("Chest").Add(pool.CreateSystem(new ChestSystem()));
			systems.Initialize();
			var dropped = pool.CreateEntity().AddChestDropped("BW_Chest_InGame");
			systems.Execute();

			Assert.False(pool.hasChestDropped);
			Assert.DoesNotContain(dropped, pool.GetEntities());
		}

		[Fact]
		public void PopToRootReturnsToTheMainMenu()
		{
			Engine.ResetWorld();
			var managerGO = new GameObject("MenuManager");
			managerGO.SetActive(false);
			var manager = managerGO.AddComponent<MenuManager>();
			Func<MenuType, bool, Menu> add = (type, overlay) =>
			{
				var go = new GameObject(type.ToString());
				go.SetActive(false);
				go.transform.SetParent(managerGO.transform, false);
				var menu = go.AddComponent<SaleStorePro>();   // a menu with no behaviour of its own
				Host.Scene.Set(menu, "_type", type);
				Host.Scene.Set(menu, "_isOverlay", overlay);
				return menu;
			};
			Host.Scene.Set(manager, "_rootMenu", add(MenuType.Entrance, false));
			add(MenuType.Main, false);
			add(MenuType.Barracks, false);
			add(MenuType.HeroInfo, true);
			managerGO.SetActive(true);

			// The entrance shows first and hands over to the main menu; two menus are opened on top.
			manager.PresentMenu(MenuType.Main);
			Engine.Frames(2);
			manager.PresentMenu(MenuType.Barracks);
			Engine.Frames(2);
			manager.PresentMenu(MenuType.HeroInfo);
			Engine.Frames(2);
			Assert.Equal(MenuType.HeroInfo, manager.activeMenu.type);

			manager.PopToRoot();
			Assert.Equal(MenuType.Main, manager.activeMenu.type);
		}

		[Theory]
		[InlineData("FrontlineUpgrade", "first_unit_upgrade")]
		[InlineData("BacklineUpgrade3", "second_unit_upgrade")]
		public void UnitUpgradeTutorialGrantsItsTicket(string tutorialId, string ticket)
		{
			Boot();
			var tutorial = new TutorialData
			{
				id = tutorialId,
				conditions = new[] { "test_" + tutorialId },
				dismissWhen = "tap_anywhere",
			};
			var controller = new TutorialController(new[] { tutorial });
			Assert.False(TutorialController.HasTicket(ticket));

			TutorialController.context.AddTrigger("test_" + tutorialId);
			Assert.Same(tutorial, controller.ActiveTutorial);
			Assert.True(TutorialController.HasTicket(ticket));
			controller.Disable();
		}
	}
}
