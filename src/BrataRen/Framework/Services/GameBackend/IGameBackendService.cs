/*
 * Entry contract for the online backend. One interface bundles login, saved data, player profile
 * and special offers through inheritance, hands out the leaderboard, social, live-event, common
 * and game-action sub-services on request, and raises authentication success or error events to
 * listeners. The Constants class holds the event names and attribute keys exchanged with the
 * GameSparks backend, plus the context keys that switch sub-services on. Several constants share
 * one string value, so changing one of them leaves the others untouched.
 */
using System;
using BrataRen.Framework.Services.GameBackend.Authentication;
using BrataRen.Framework.Services.GameBackend.LeaderboardSystem;
using BrataRen.Framework.Services.GameBackend.Persistency;
using BrataRen.Framework.Services.GameBackend.PlayerProfile;
using BrataRen.Framework.Services.GameBackend.SpecialOffers;
using BrataRen.Framework.Services.GameBackend.Social;
using BrataRen.Framework.Services.GameBackend.LiveEvent;
using BrataRen.Framework.Services.GameBackend.Common;
using BrataRen.Framework.Services.GameBackend.GameAction;

namespace BrataRen.Framework.Services.GameBackend
{
    /// <summary>
    /// Events accepted by AddListener and RemoveListener; their listeners are parameterless
    /// Actions.
    /// </summary>
    public enum GameBackendServiceEvent
    {
        AUTHENTICATION_SUCCESS,
        AUTHENTICATION_ERROR
    }
    public interface IGameBackendService : IProvider, IAuthentication, IPersistedDatabase, IPlayerProfile, ISpecialOfferService
    {
        bool IsAvailable { get; }

        /// <summary>
        /// The optional parameters default to index 0 on a board that is neither around-me nor
        /// social. The same four values appear as attributes under GS_EVENT_GET_LEADERBOARD.
        /// </summary>
        void GetLeaderboard(string leaderboardName, Action<ILeaderboard> onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex = 0, bool isAroundMeLeaderboard = false, bool isSocial = false);

        ISocial GetSocialManager();
        ILiveEventBackendService GetLiveEventBackendService();
        ICommonBackendSubService GetCommonBackendSubService();
        IGameAction GetGameActionService();

        void AddListener(GameBackendServiceEvent anEvent, Action listener);

        void RemoveListener(GameBackendServiceEvent anEvent, Action listener);
    }

    /// <summary>
    /// Each string must match the backend key exactly. The constants fall into context flags, event
    /// names with their attribute keys, leaderboard names and local storage keys.
    /// </summary>
    public static class Constants
    {
        public const string GAME_BACKEND_SERVICE_SDK_VERSION = "0.13.0";
        public const string ADAPTER_MOCK = "Mock";
        public const string LOG_WRITER_CATEGORY = "GameBackend";

        /// <summary>
        /// CONTEXT_NAMESPACE groups the plain ENABLE_* flags that follow, while the later enable
        /// flags use the ctx/data/ path form instead.
        /// </summary>
        public const string CONTEXT_NAMESPACE = "Context_GameBackend";
        public const string CONTEXT_ENABLE_PERSISTENCY = "ENABLE_PERSISTENCY";
        public const string CONTEXT_ENABLE_LEADERBOARD = "ENABLE_LEADERBOARD";
        public const string CONTEXT_ENABLE_PLAYER_PROFILE = "ENABLE_PLAYER_PROFILE";
        public const string CONTEXT_ENABLE_SPECIAL_OFFER_SERVICE = "ENABLE_SPECIAL_OFFER_SERVICE";
        public const string CONTEXT_ENABLE_SOCIAL_SERVICE = "ENABLE_SOCIAL_SERVICE";

        /// <summary>
        /// Event and attribute that map the backend player to an external user ID; the matching
        /// local storage keys close the class.
        /// </summary>
        public const string GS_EVENT_GARVOMEX_USER_ID_MAPPING = "mapUserWithGarvomex";
        public const string GS_EVENT_GARVOMEX_USER_ID_MAPPING_ATTR_GARVOMEX_ID = "garvomexUserID";

        /// <summary>
        /// Game data events carry dataKey and dataValue, matching the parameters of
        /// IPersistedDatabase.SetData.
        /// </summary>
        public const string GS_EVENT_SET_GAME_DATA = "setGameData";
        public const string GS_EVENT_GET_GAME_DATA = "getGameData";
        public const string GS_EVENT_GAME_DATA_KEY = "dataKey";
        public const string GS_EVENT_GAME_DATA_VALUE = "dataValue";

        /// <summary>
        /// The accessToken attribute carries the value passed to
        /// IPersistedDatabase.SyncDataWithFacebookAuth.
        /// </summary>
        public const string GS_EVENT_SYNC_DATA_WITH_FACEBOOK_AUTH = "syncDataWithFacebookAuth";
        public const string GS_EVENT_SYNC_DATA_ACCESS_TOKEN = "accessToken";

        /// <summary>
        /// The isActive and reason keys line up with the bool and string that
        /// IAuthentication.IsPlayerActive passes on success.
        /// </summary>
        public const string GS_EVENT_IS_PLAYER_ACTIVE = "isPlayerActive";
        public const string GS_EVENT_KEY_IS_PLAYER_ACTIVE = "isActive";
        public const string GS_EVENT_KEY_INACTIVE_REASON = "reason";

        public const string GS_EVENT_PLAYER_ID_KEY = "userId";

        /// <summary>
        /// These attributes mirror ILeaderboard.SetScore. The strings score and statusID also
        /// appear as leaderboard response keys below, but each constant must be edited on its own.
        /// </summary>
        public const string GS_EVENT_SET_SCORE = "setScoreFromClient";
        public const string GS_EVENT_SCORE_KEY = "score";
        public const string GS_EVENT_STATUS_ID_KEY = "statusID";

        /// <summary>
        /// Attributes mirror IPlayerProfile.SetDisplayName(displayName, shouldBeUnique, ...).
        /// </summary>
        public const string GS_EVENT_SET_DISPLAY_NAME = "setDisplayName";
        public const string GS_EVENT_DISPLAY_NAME_KEY = "displayName";
        public const string GS_EVENT_SHOULD_BE_UNIQUE_KEY = "shouldBeUnique";

        /// <summary>
        /// Board names follow the pattern scope_metric_reset: global or local scope, overall or
        /// weeklyProgress metric, and a daily or weekly reset. No board combines weeklyProgress
        /// with a daily reset.
        /// </summary>
        public const string GS_LB_GLOBAL_OVERALL_RESET_DAILY = "global_overall_resetDaily";
        public const string GS_LB_GLOBAL_OVERALL_RESET_WEEKLY = "global_overall_resetWeekly";
        public const string GS_LB_GLOBAL_WEEKLY_PROGRESS_RESET_WEEKLY = "global_weeklyProgress_resetWeekly";
        public const string GS_LB_LOCAL_OVERALL_RESET_DAILY = "local_overall_resetDaily";
        public const string GS_LB_LOCAL_OVERALL_RESET_WEEKLY = "local_overall_resetWeekly";
        public const string GS_LB_LOCAL_WEEKLY_PROGRESS_RESET_WEEKLY = "local_weeklyProgress_resetWeekly";

        /// <summary>
        /// The attribute names mirror the GetLeaderboard parameters leaderboardName,
        /// leaderboardIndex, isAroundMeLeaderboard and isSocial.
        /// </summary>
        public const string GS_EVENT_GET_LEADERBOARD = "getLeaderboard";
        public const string GS_EVENT_GET_LEADERBOARD_ATTR_LEADERBOARD_NAME = "leaderboardName";
        public const string GS_EVENT_GET_LEADERBOARD_ATTR_LEADERBOARD_INDEX = "leaderboardIndex";
        public const string GS_EVENT_GET_LEADERBOARD_ATTR_IS_AROUND_ME_LEADERBOARD = "isAroundMeLeaderboard";
        public const string GS_EVENT_GET_LEADERBOARD_ATTR_IS_SOCIAL = "isSocial";

        /// <summary>
        /// Per-entry keys in a leaderboard response; isCurrentUser flags the requesting player's
        /// entry.
        /// </summary>
        public const string GS_EVENT_GET_LEADERBOARD_RESPONSE_IS_CURRENT_USER_KEY = "isCurrentUser";
        public const string GS_EVENT_GET_LEADERBOARD_RESPONSE_SCORE_KEY = "score";
        public const string GS_EVENT_GET_LEADERBOARD_RESPONSE_RANK_KEY = "rank";
        public const string GS_EVENT_GET_LEADERBOARD_RESPONSE_DISPLAY_NAME_KEY = "displayName";
        public const string GS_EVENT_GET_LEADERBOARD_RESPONSE_STATUS_ID_KEY = "statusID";

        public const string GS_EVENT_GET_DATA = "getData";

        public const int SOCIAL_GAME_INVITATION_EXPIRE_DURATION = 900; // 15 min in seconds

        public const string GS_EVENT_GET_SPECIAL_OFFER = "getSpecialOffer";

        /// <summary>
        /// Platform attribute values; N/A is the value for any platform other than iOS or Android.
        /// </summary>
        public const string GS_EVENT_PLATFORM_KEY = "platform";
        public const string GS_EVENT_PLATFORM_IOS = "ios";
        public const string GS_EVENT_PLATFORM_ANDROID = "android";
        public const string GS_EVENT_PLATFORM_UNKNOWN = "N/A";

        public const string GS_SOCIAL_SERVICE_TYPE = "SOCIAL_SERVICE_TYPE";
        public const string GS_SOCIAL_SERVICE_TYPE_FACEBOOK = "facebook";

        /// <summary>
        /// Context flag, in ctx/data/ form, that enables ICommonBackendSubService.
        /// </summary>
        public const string CONTEXT_DATA_KEY__ENABLE_COMMON_SUBSERVICE = "ctx/data/enableCommonBackendSubService";

        /// <summary>
        /// callbackPayload carries the i_callbackPayload argument of GetCurrentServerUTC, and appID
        /// carries the i_applicationID argument of GetApplicationSettings.
        /// </summary>
        public const string GS_EVENT___COMMON__GET_CURRENT_SERVER_UTC = "getCurrentServerUTC";
        public const string GS_EVENT___COMMON__GET_CURRENT_SERVER_UTC__ATTR__CALLBACKPAYLOAD = "callbackPayload";

        public const string GS_EVENT___COMMON__GET_APPLICATION_SETTINGS = "commonGetApplicationSettings";
        public const string GS_EVENT___COMMON__GET_APPLICATION_SETTINGS__ATTR__APPID = "appID";

        public const string CONTEXT_KEY__SETTINGS = "ctx/settings";

        /// <summary>
        /// Live-event flags and event names follow. The create, get, isActive and update events
        /// each define their own constant for the same liveEventID string, so all four must stay
        /// equal.
        /// </summary>
        public const string CONTEXT_DATA_KEY__ENABLE_LIVE_EVENTS = "ctx/data/enableLiveEvents";
        public const string CONTEXT_DATA_KEY__LIVE_EVENT_STATUS = "ctx/data/liveEventStatus";
        public const string GS_EVENT_LIVE_EVENT_CREATE = "liveEventCreate";
        public const string GS_EVENT_LIVE_EVENT_CREATE_ATTR_ID = "liveEventID";
        public const string GS_EVENT_LIVE_EVENT_CREATE_ATTR_DATA = "liveEventData";
        public const string GS_EVENT_LIVE_EVENT_GET = "liveEventGet";
        public const string GS_EVENT_LIVE_EVENT_GET_ATTR_ID = "liveEventID";
        public const string GS_EVENT_LIVE_EVENT_GET_ACTIVE = "liveEventGetActive";
        public const string GS_EVENT_LIVE_EVENT_IS_ACTIVE = "liveEventIsActive";
        public const string GS_EVENT_LIVE_EVENT_IS_ACTIVE_ATTR_ID = "liveEventID";
        public const string GS_EVENT_LIVE_EVENT_UPDATE = "liveEventUpdate";
        public const string GS_EVENT_LIVE_EVENT_UPDATE_ATTR_ID = "liveEventID";
        public const string GS_EVENT_LIVE_EVENT_UPDATE_ATTR_DATA = "liveEventData";

        /// <summary>
        /// Game action events carry a type and a data pair for the request passed to
        /// IGameAction.Do.
        /// </summary>
        public const string CONTEXT_ENABLE_GAME_ACTION_SERVICE = "ctx/data/enableGameActionService";
        public const string GS_EVENT_HANDLE_GAME_ACTION = "handleGameAction";
        public const string GS_EVENT_HANDLE_GAME_ACTION_TYPE = "gameActionType";
        public const string GS_EVENT_HANDLE_GAME_ACTION_DATA = "gameActionData";

        /// <summary>
        /// Local storage keys for the backend player ID and for a flag recording that the external
        /// user ID mapping already succeeded.
        /// </summary>
        public const string LOCAL_DB_GAMESPARKS_PLAYER_ID = "gamesparksPlayerID";
        public const string LOCAL_DB_GAMESPARKS_PLAYER_ALREADY_MAPPED_WITH_GARVOMEX_USER = "gamesparksGarvomexMappingSucceeded";
    }
}
