/*
 * Declares GameInitializingEvent, a UnityEvent carrying GameData, and the static GameEvents hub.
 * Hit-enemy, leaderboard, set-name and Facebook notifications are plain static C# events. Each has
 * a Raise method that invokes it only when at least one handler is subscribed, so raising with no
 * listeners does nothing.
 */
using System.Collections.Generic;
using BrataRen.Framework.Bridge;
using UnityEngine.Events;

namespace BrataRen.Bounzy
{
    public class GameInitializingEvent : UnityEvent<GameData>
    {
    }

    public static class GameEvents
    {
        #region Properties

        /// <summary>
        /// Static events keep every subscribed handler referenced for the program's lifetime, so
        /// subscribers must unsubscribe themselves.
        /// </summary>
        public static event System.Action OnHitEnemy;

        public static event LeaderboardHandler OnLeaderboardLoaded;

        public static event LeaderboardHandler OnSocialLeaderboardLoaded;

        public static event LeaderboardHandler OnLeaderboardLoading;

        public static event LeaderboardHandler OnLeaderboardFailed;

        public static event LeaderboardHandler OnSetNameFailed;

        public static event LeaderboardHandler OnSetNameSuccess;

        public static event FacebookLoginHandler OnFacebookTryingToConnect;

        public static event FacebookLoginHandler OnFacebookLoggedIn;

        public static event FacebookLoginHandler OnFacebookLoggedOut;

        public static event FacebookLoginHandler OnFacebookLoginFailed;

        public static event FacebookLoginHandler OnFacebookFriendsUpdated;

        #endregion

        #region Delegates

        /// <summary>
        /// Both delegate types take no arguments and return nothing, so handlers learn only that
        /// the event happened, with no result data.
        /// </summary>
        public delegate void FacebookLoginHandler();

        public delegate void LeaderboardHandler();

        #endregion

        #region Public methods

        public static void RaiseHitEnemyEvent()
        {
            if (OnHitEnemy != null) OnHitEnemy();
        }

        /// <summary>
        /// Unlike the other Raise methods, this publishes GameEvent.GAME_STATUS_CHANGED through
        /// EventBridge. Subscribers read the GameStatus from the dictionary's "status" entry and
        /// must cast it back from object.
        /// </summary>
        public static void RaiseGameStatusChangedEvent(GameStatus status)
        {
            EventBridge<GameEvent>.PublishEvent(GameEvent.GAME_STATUS_CHANGED, new Dictionary<string, object>
            {
                {"status", status}
            });
        }

        public static void RaiseLeaderboardLoadedEvent()
        {
            if (OnLeaderboardLoaded != null) OnLeaderboardLoaded();
        }

        public static void RaiseLeaderboardLoadingEvent()
        {
            if (OnLeaderboardLoading != null) OnLeaderboardLoading();
        }

        public static void RaiseLeaderboardFailedEvent()
        {
            if (OnLeaderboardFailed != null) OnLeaderboardFailed();
        }

        public static void RaiseSocialLeaderboardLoadedEvent()
        {
            if (OnSocialLeaderboardLoaded != null) OnSocialLeaderboardLoaded();
        }

        public static void RaiseOnFacebookTryingToConnect()
        {
            if (OnFacebookTryingToConnect != null) OnFacebookTryingToConnect();
        }

        public static void RaiseOnFacebookLoggedIn()
        {
            if (OnFacebookLoggedIn != null) OnFacebookLoggedIn();
        }

        public static void RaiseOnFacebookLoginFailed()
        {
            if (OnFacebookLoginFailed != null) OnFacebookLoginFailed();
        }

        public static void RaiseOnFacebookLoggedOut()
        {
            if (OnFacebookLoggedOut != null) OnFacebookLoggedOut();
        }

        public static void RaiseSetNameSuccessEvent()
        {
            if (OnSetNameSuccess != null) OnSetNameSuccess();
        }

        public static void RaiseSetNameFailedEvent()
        {
            if (OnSetNameFailed != null) OnSetNameFailed();
        }

        public static void RaiseOnFacebookFriendsUpdated()
        {
            if (OnFacebookFriendsUpdated != null) OnFacebookFriendsUpdated();
        }

        #endregion
    }
}
