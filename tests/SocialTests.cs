/*
 * Exercises the tournament, badge, weekly reset, Facebook gift and share flows from a returning
 * player's save. Returning starts once to create a save, edits the player and runs the optional
 * setup, saves, then starts again on the same folder so the game loads those edits, and closes the
 * SaleStorePro popup. Tests drive the menus with button and type commands, then check the active
 * MenuType, player fields, the stored gift counters and NativeShare's last share.
 */
using System;
using System.Linq;
using BrataRen.Bounzy;
using BrataRen.Framework.Services.SocialNetwork.Facebook;
using MenuSystem;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	// The tournament, Facebook and share jobs through the host's scene, and the rules they rest on.
	[Collection("Game")]
	public class SocialTests
	{
		// A returning player past the first stages (the menus' own popups come from stage 3), tutorials done.
		static void Returning(int stars, Action<GameData> setup = null)
		{
			// This folder is passed to the second start so that start loads the save written
			// below.
			var folder = Session.Start();
			var game = PlayerUtils.GetGame();
			game.player.stageLevel = 3;
			game.player.stars = stars;
			foreach (var tutorial in game.player.tutorials)
				tutorial.isCompleted = true;
			// Setup runs before the save, so its changes are part of what the second start loads.
			setup?.Invoke(game);
			PlayerUtils.Save();
			Session.Start(folder);
			Session.Run("wait 1", "click SaleStorePro.Onclose", "wait 1");
		}

		static MenuType Shown { get { return Host.Scene.Main.menuManager.activeMenu.type; } }

		[Fact]
		public void TournamentPopupShowsTheLeaderboardsAndStoresAName()
		{
			Returning(30);
			var screen = Session.Run("button MainMenu.TournamentButton", "wait 1", "screen");
			Assert.Equal(MenuType.TournamentPopup, Shown);
			var popup = UnityEngine.Object.FindObjectOfType<TournamentPopup>();
			// The top list and the around-me list both hold five rows.
			Assert.Equal(5, popup.leaderboardContainer.transform.childCount);
			Assert.Equal(5, popup.aroundMeContent.transform.childCount);
			Assert.Contains("text Username: Player #1", screen);

			Session.Run("button TournamentPopup.FriendsTabButton", "button TournamentPopup.socialLastWeekTabButton");
			Assert.True(popup.socialLeaderboards.activeSelf);
			Assert.False(popup.topLeaderboards.activeSelf);
			Session.Run("button TournamentPopup.TournamentInfoButton", "wait 1");
			Assert.Equal(MenuType.TournamentInfoPopup, Shown);
			Session.Run("button TournamentInfoPopup.CloseTournamentInfo", "wait 1");

			// A name under 4 characters is refused with its warning; a longer one goes to the player profile.
			screen = Session.Run("button TournamentPopup.SetNameButton", "wait 1", "type NameChangePopup._playerName Bob",
				"button NameChangePopup.OkButton", "screen");
			// Bob has 3 characters, so the localized invalid-name warning is shown and
			// didChangePlayerName stays false.
			Assert.Contains("text _warningText: " + I2.Loc.ScriptLocalization.Get("key_ChestHuntNamePopupInvalid"), screen);
			Assert.False(PlayerUtils.GetGame().player.didChangePlayerName);
			Session.Run("type NameChangePopup._playerName Roberta", "button NameChangePopup.OkButton", "wait 1");
			Assert.Equal("Roberta", PlayerUtils.GetGame().player.tournamentPlayerName);
			Assert.Equal(MenuType.TournamentPopup, Shown);
			// The leaderboard row flagged IsItMe carries the new name as well as the saved
			// profile.
			Assert.Equal("Roberta", GameServices.GetTournamentService().GetLeaderBoard().Single(u => u.IsItMe).Username);
		}

		[Fact]
		public void BadgePaysItsDiamondsAndLastWeekShowsItsSummary()
		{
			// 50 stars earn the bronze badge: its popup pays 50 diamonds once.
			Returning(60);
			Assert.Equal(MenuType.BadgeGainPopup, Shown);
			// After the badge payment the player has 70 diamonds, and the recorded last badge is
			// 0.
			Assert.Equal(70, PlayerUtils.GetGame().player.hardCurrency);
			Assert.Equal(0, PlayerUtils.LastBadgeGained());
			Session.Run("button BadgeGainPopup.OkButton", "wait 1");
			Assert.Equal(MenuType.Main, Shown);

			// Last week's tournament ended with stars: its summary shows the player's last-week rank.
			Returning(30, g => g.player.currentTournamentEnded = 2);
			var screen = Session.Run("screen");
			Assert.Equal(MenuType.TournamentSummary, Shown);
			Assert.Contains("text _rank: 5", screen);
			Session.Run("button TournamentSummaryPopup._okButton", "wait 1");
			Assert.Equal(MenuType.Main, Shown);
		}

		[Fact]
		public void WeeklyResetClearsStarsAndBadgeOnceAWeek()
		{
			// The stored tournament day is moved about half a year away from today, so the start
			// sees a new week and clears stars and badge. On day 10 it becomes (10 + 180) % 360 +
			// 1 = 191; on day 200 it becomes 21.
			Returning(120, g => { g.player.lastTournamentDay = (DateTime.UtcNow.DayOfYear + 180) % 360 + 1; g.player.currentTournamentBadge = 55; });
			var game = PlayerUtils.GetGame();
			Assert.Equal(0, game.player.stars);
			Assert.Equal(0, game.player.currentTournamentBadge);
			// The reset stored a new tournament day, and the second check must leave it unchanged.
			var thisWeek = game.player.lastTournamentDay;

			// Within the same week the stars earned stay.
			PlayerUtils.AddStars(10);
			GameServices.GetTournamentService().CheckForTournamentSession();
			Assert.Equal(10, game.player.stars);
			Assert.Equal(thisWeek, game.player.lastTournamentDay);
		}

		[Fact]
		public void FacebookFriendsGiftsLogoutAndLogin()
		{
			// Friend 3's gift arrived earlier; the mock Facebook user is logged in at boot.
			Returning(30);
			// A stored count of 1 for friend 3 gives that friend's row a gift to accept.
			GameServices.GetDB().SetInt("GiftCountFromFriend_3", 1);
			var gold = PlayerUtils.GetGame().player.softCurrency;
			// Without network the button only says so.
			UnityEngine.StandIn.Engine.Reachability = NetworkReachability.NotReachable;
			Session.Run("button MainMenu.FacebookButton", "wait 1");
			// Reachability is restored right after the tap, so every later step has network again.
			UnityEngine.StandIn.Engine.Reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Assert.Equal(MenuType.NoConnectionPopup, Shown);
			Session.Run("button NoConnectionPopup.OkButton", "wait 1", "button MainMenu.FacebookButton", "wait 1");
			Assert.Equal(MenuType.FacebookFriendList, Shown);
			var rows = UnityEngine.Object.FindObjectsOfType<FacebookFriendListItem>();
			Assert.Equal(8, rows.Length);
			// Pictures fail without network; the rows show anyway.
			Session.Run("wait 1");
			Assert.All(rows, r => Assert.True(r.gameObject.activeInHierarchy && r.Friend.Name.StartsWith("User_")));

			Assert.Contains("[FB] Sending app invite", Session.Run("button FacebookFriendsListMenu.InviteButton"));
			Assert.Contains("[FB] Gift Sent : 2 - User_2", Session.Run("button FacebookFriendListItem.sendGiftButton", "wait 1"));
			var user2 = rows.Single(r => r.Friend.Id == "2");
			// Field reads the row's non-public members: after the send, the send button is hidden
			// and the already-sent icon is shown.
			Assert.False(((UnityEngine.UI.Button)Field(user2, "sendGiftButton")).gameObject.activeSelf);
			Assert.True(((GameObject)Field(user2, "giftAlreadySentIcon")).activeSelf);

			Session.Run("button FacebookFriendListItem.acceptGiftButton", "wait 5");
			Assert.Equal(MenuType.GiftChestOpenPopUp, Shown);
			// Accepting friend 3's gift opens the chest popup and adds soft currency.
			Assert.True(PlayerUtils.GetGame().player.softCurrency > gold);
			Session.Run("button GiftChestOpenPopUp.OkButton", "wait 1", "button FacebookFriendsListMenu.CloseButton", "wait 1");

			Session.Run("button MainMenu.FacebookLogoutButton", "wait 1", "button FacebookLogoutMenu.YesButton", "wait 1");
			Assert.False(GameServices.GetFacebookService().IsLoggedIn());
			// After the logout the same button leads to the login menu; connecting passes through
			// the connecting menu and ends on the friend list once logged in.
			Session.Run("button MainMenu.FacebookButton", "wait 1");
			Assert.Equal(MenuType.FacebookLogin, Shown);
			Session.Run("button FacebookLoginMenu.ConnectButton", "wait 1");
			Assert.Equal(MenuType.FacebookConnecting, Shown);
			Session.Run("wait 5");
			Assert.True(GameServices.GetFacebookService().IsLoggedIn());
			Assert.Equal(MenuType.FacebookFriendList, Shown);
		}

		[Fact]
		public void GiftsAreOnePerFriendADayAndTenReceived()
		{
			Returning(30);
			var friends = GameServices.GetFacebookService().GetFriends();
			var friend = friends.First();
			GameServices.GetFacebookService().SendGiftChest(friend);
			// One gift per friend a day: the friend just gifted is refused while another is still
			// allowed.
			Assert.False(FacebookServiceUtil.CanGiftToFriend(friend));
			Assert.True(FacebookServiceUtil.CanGiftToFriend(friends.Last()));

			// Nothing to accept from a friend without gifts.
			Assert.False(GameServices.GetFacebookService().AcceptChestGift(friends.Last()));

			// Ten gifts a day are kept; the eleventh is not.
			var requests = new GameRequest { data = Enumerable.Range(0, 11).Select(i => new RequestDetails
				{ message = "Here's a chest for you!", from = new RequestFrom { id = "3", name = "User_3" } }).ToList() };
			// Eleven requests from friend 3 are processed, and the stored count stops at 10.
			FacebookServiceUtil.ControlAndDeleteRequest(requests);
			Assert.Equal(10, GameServices.GetDB().GetInt("GiftCountFromFriend_3"));

			// A new day lets every friend be gifted again.
			GameServices.GetDB().SetLong("GiftResetTime", 0);
			// A reset time of 0 makes the daily check treat the gift day as over, which reopens
			// gifting and sets GiftReceivedToday to 0.
			FacebookServiceUtil.ControlIsDailyGiftDue();
			Assert.True(FacebookServiceUtil.CanGiftToFriend(friend));
			Assert.Equal(0, GameServices.GetDB().GetInt("GiftReceivedToday"));
		}

		[Fact]
		public void ShareButtonsBuildPagesAndHandImageAndTextToNativeShare()
		{
			Returning(30);
			Share("button MainMenu.BarracksButton", "button BarracksMenu.shareButton", "key_ShareLab", 1);
			Session.Run("button BarracksMenu.BarracksCloseButton", "wait 1");
			Share("button MainMenu.TournamentButton", "button TournamentPopup.shareButton", "key_ShareChestHunt", 1);
			Session.Run("button TournamentPopup.CloseTournament", "wait 1");

			// The stage-complete screen after a stage that dropped a chest.
			Session.Run("button MainMenu.PlayButton", "wait 4");
			PlayerUtils.GetGame().world.stage.isChestDropped = true;
			Session.Run("click Main.CompleteStage", "wait 4");
			Assert.Equal(MenuType.StageCompleted, Shown);
			// The completed menu is already open, so the open step is only a wait.
			Share("wait 1", "button StageCompletedMenu.ShareButton", "key_ShareStageComplete", 1);
		}

		static void Share(string open, string shareButton, string textKey, int pages)
		{
			// Runs one share flow: opens the screen, presses its share button, expects the Share
			// menu with the given number of pages, then shares and closes. ShareCount must grow by
			// exactly one, with the localized text for textKey and an image 1200 pixels wide.
			var count = NativeShare.ShareCount;
			Session.Run(open, "wait 2", shareButton, "wait 2");
			Assert.Equal(MenuType.Share, Shown);
			Assert.Equal(pages, UnityEngine.Object.FindObjectOfType<ShareMenu>().shareContents.Length);
			Session.Run("button ShareMenu.shareButton", "button ShareMenu.closeButton", "wait 1");
			Assert.Equal(count + 1, NativeShare.ShareCount);
			Assert.Equal(I2.Loc.ScriptLocalization.Get(textKey), NativeShare.LastText);
			Assert.Equal(1200, NativeShare.LastImage.width);
		}

		static object Field(object target, string name)
		{
			// Finds an instance field whether it is public or not; GetField returns null for an
			// unknown name, so GetValue then throws NullReferenceException.
			return target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
				| System.Reflection.BindingFlags.Public).GetValue(target);
		}
	}
}
