/*
 * Fronts the game backend as one object. Start picks an adapter name, asks one factory per feature
 * for its adapter, turns on optional sub-services when the shared Context says so, and then starts
 * authentication. Each public operation afterwards checks that its adapter exists, and for stored
 * data and the player profile that the player is authenticated, then hands its callbacks straight
 * through to the adapter. Authentication outcomes are also broadcast to listeners registered with
 * AddListener. Before Start, every callback-taking call answers at once through onError; after
 * Destroy, the same holds for calls that need the cleared adapters.
 */
using System.Collections.Generic;
using System;

using BrataRen.Framework.Context;
using BrataRen.Framework.Logger;
using BrataRen.Framework.Services.Database;
using BrataRen.Framework.Services.UserService;
using BrataRen.Framework.Services.GameBackend.Authentication;
using BrataRen.Framework.Services.GameBackend.Persistency;
using BrataRen.Framework.Services.GameBackend.Social;
using BrataRen.Framework.Services.GameBackend.PlayerProfile;
using BrataRen.Framework.Services.GameBackend.SpecialOffers;
using BrataRen.Framework.Services.GameBackend.LeaderboardSystem;
using BrataRen.Framework.Services.GameBackend.LiveEvent;
using BrataRen.Framework.Services.GameBackend.Common;
using BrataRen.Framework.Services.GameBackend.GameAction;

namespace BrataRen.Framework.Services.GameBackend
{
    public class GameBackendService : IGameBackendService, IProvider, IAuthentication, IPersistedDatabase, IPlayerProfile, ISpecialOfferService
    {
		/// <summary>
		/// Adapters filled in by Start. While one is null, the members that use it report an error
		/// or throw instead of calling it.
		/// </summary>
		private IAuthentication 				_authenticationAdapter;
		private IPersistedDatabase 				_persistedDatabaseAdapter;
		private ISocial 						_socialManager;
		private IPlayerProfile 					_playerProfileAdapter;
		private ISpecialOfferService			_specialOfferService;
		private ILiveEventBackendService 		_liveEventBackendService;
        private IGameAction						_gameActionService;

		/// <summary>
		/// Typed object but always read back with `as string`, so a non-string value would reach
		/// the factories as null.
		/// </summary>
		private object	_chosenAdapter				= null;
		/// <summary>
		/// Feature switches set by Start. GetLeaderboard and GetSpecialOffer test theirs on every
		/// call. The live-event, common and game-action flags come from Context in the enable
		/// methods and gate the matching Get...Service accessors.
		/// </summary>
		private bool	_leaderboardIsEnabled		= false;
		private bool	_playerProfileIsEnabled		= false;
		private bool	_persistencyIsEnabled		= false;
		private bool	_specialOfferServiceIsEnabled = false;
		private bool	_socialServiceIsEnabled 	= false;
		/// <summary>
		/// Social provider name, handed to SocialManagerFactory together with the adapter name.
		/// </summary>
		private string	_socialServiceType			= null;
		private bool	_liveEventBackendServiceEnabled = false;
		private bool	_commonBackendSubServiceEnabled = false;
        private bool    _gameActionServiceIsEnabled = false;

        /// <summary>
        /// Listeners per event. A key's list is created on its first AddListener and stays in the
        /// dictionary even after it has been emptied.
        /// </summary>
        private readonly Dictionary<GameBackendServiceEvent, List<Action>> _listeners = new Dictionary<GameBackendServiceEvent, List<Action>>();

        /// <summary>
        /// Throws instead of returning null when no live-event adapter exists, for example when the
        /// Context flag was off. Unlike GetLiveEventBackendService, it does not look at the enabled
        /// flag itself.
        /// </summary>
        public ILiveEventBackendService LiveEventService
        {
            get
            {
                if (_liveEventBackendService == null)
                {
                    throw new GameBackendServiceException("LiveEventBackentService is not ready. Try again later.");
                }

                return _liveEventBackendService;
            }
        }

        /// <summary>
        /// Same contract as LiveEventService: it throws while _gameActionService is null, which
        /// also happens when the flag is on but no adapter name was set.
        /// </summary>
        public IGameAction GameActionService
        {
            get
            {
                if (_gameActionService == null)
                {
                    throw new GameBackendServiceException("GameActionService is not ready. Try again later.");
                }

                return _gameActionService;
            }
        }

        //------------------------------------------------------------------------
        public bool IsAvailable
        {
            get
            {
                // Delegates to GameBackendServiceUtils.IsAvailable, which returns true
                // unconditionally.
                return GameBackendServiceUtils.IsAvailable();
            }
        }

        //------------------------------------------------------------------------
        public void Awake()
		{
        }

        //------------------------------------------------------------------------
        public void Start()
        {
			Log("GameBackendService Unity SDK version: 0.13.0");
			Log("GameSparks Unity SDK version: " + GameSparks.Core.GS.Version);

			// Configuration is fixed here: every adapter comes from the same name, and social uses
			// the facebook provider.
			_chosenAdapter					= "Mock";
			_persistencyIsEnabled			= true;
			_leaderboardIsEnabled			= true;
			_playerProfileIsEnabled			= true;
			_specialOfferServiceIsEnabled	= true;
			_socialServiceIsEnabled			= true;
			_socialServiceType				= "facebook";

			// These lines only log; the factory calls below run whatever the flags say.
			Log("Enabling Authentication adapter");
			if (_persistencyIsEnabled)			Log("Enabling Persistency adapter");
			if (_leaderboardIsEnabled)			Log("Enabling Leaderboard adapter");
			if (_playerProfileIsEnabled)		Log("Enabling Player Profile adapter");
			if (_specialOfferServiceIsEnabled) 	Log("Enabling Special Offer Service adapter");
			if (_socialServiceIsEnabled)		Log("Enabling Social Service adapter");

			// The core adapters are built before anything else, so the enable methods and
			// Authenticate below find _chosenAdapter and _authenticationAdapter already set.
			_authenticationAdapter				= AuthenticationFactory.GetAuthenticationAdapter(_chosenAdapter as string);
			_persistedDatabaseAdapter 			= PersistedDatabaseFactory.GetDatabaseAdapter(_chosenAdapter as string);
			_playerProfileAdapter				= PlayerProfileFactory.GetPlayerProfileAdapter(_chosenAdapter as string);
			_specialOfferService				= SpecialOfferFactory.GetSpecialOfferServiceAdapter(_chosenAdapter as string);
			_socialManager						= SocialManagerFactory.GetSocialManager(_socialServiceType, _chosenAdapter as string);

            // Each optional sub-service reads its own Context switch. They need _chosenAdapter set
            // first, or they fall back to the parameterless factory call (or, for game actions, to
            // no adapter at all).
            enableCommonBackendSubService();
            enableLiveEventService();
            enableGameActionService();

            // Authentication runs last, once its adapter exists. The result is only logged here;
            // Authenticate itself notifies the registered listeners.
            Authenticate(() => {
                Log("GameSparks authentication succeeded.");
            }, (GameBackendServiceException ex) => {
                Log("GameSparks authentication failed. Error details: " + ex.Message);
            });
        }

        //------------------------------------------------------------------------
        public void Destroy()
        {
			// Clearing these makes later calls that need them fail through onError, makes
			// IsAuthenticated return false and makes LiveEventService throw. The feature flags
			// keep their values, so GetLeaderboard keeps working.
			_authenticationAdapter			= null;
			_persistedDatabaseAdapter		= null;
			_playerProfileAdapter			= null;
			_specialOfferService			= null;
			_liveEventBackendService		= null;
        }

		//------------------------------------------------------------------------
		private void enableLiveEventService()
		{
			// The Context value must be a boxed bool. Null counts as off, and any other type makes
			// the unboxing cast throw InvalidCastException.
			object ob = Context.Context.GetInstance().GetData("Context_GameBackend", "ctx/data/enableLiveEvents");
			this._liveEventBackendServiceEnabled = ob != null ? ((bool) ob) : false;
			if (this._liveEventBackendServiceEnabled)
			{
				Log("Enabling LiveEventBackendService adapter");
				// Start always sets _chosenAdapter before this runs, so the parameterless call
				// only matters without it; the factory returns the mock either way.
				if (this._chosenAdapter != null)
				{
					this._liveEventBackendService = LiveEventBackendServiceFactory.GetLiveEventBakendServiceAdapter(this._chosenAdapter as string);
				}
				else
				{
					this._liveEventBackendService = LiveEventBackendServiceFactory.GetLiveEventBakendServiceAdapter();
				}
				// The confirmation is logged only when the factory returned an instance.
				if (this._liveEventBackendService != null)
				{
					Log("Enabled LiveEventBackendService adapter");
				}
			}
		}

		//------------------------------------------------------------------------
		private void enableCommonBackendSubService()
		{
			// Same pattern as enableLiveEventService, for the sub-service later read through
			// GetCommonBackendSubService.
			object ob							= Context.Context.GetInstance().GetData("Context_GameBackend", "ctx/data/enableCommonBackendSubService");
			this._commonBackendSubServiceEnabled	= ob != null ? ((bool) ob) : false;
			if (this._commonBackendSubServiceEnabled)
			{
				Log("Enabling CommonBackendSubService adapter");
				if (this._chosenAdapter != null)
				{
					this._commonBackendSubService = CommonBackendSubServiceFactory.GetCommonServiceAdapter(this._chosenAdapter as string);
				}
				else
				{
					this._commonBackendSubService = CommonBackendSubServiceFactory.GetCommonServiceAdapter();
				}
				if (this._commonBackendSubService != null)
				{
					Log("Enabled CommonBackendSubService adapter");
				}
			}
		}

        //------------------------------------------------------------------------
        private void enableGameActionService()
        {
            // Unlike the other two enable methods, there is no fallback factory call. Without an
            // adapter name the service stays null, and GameActionService then throws.
            object ob							    = Context.Context.GetInstance().GetData("Context_GameBackend", "ctx/data/enableGameActionService");
            this._gameActionServiceIsEnabled	    = ob != null ? ((bool)ob) : false;
            if (this._gameActionServiceIsEnabled)
            {
                Log("Enabling GameActionService adapter");
                if (this._chosenAdapter != null)
                {
                    this._gameActionService = GameActionFactory.GetGameActionAdapter(this._chosenAdapter as string);
                }
                else
                {
                    this._gameActionService = null;
                }
                if (this._gameActionService != null)
                {
                    Log("Enabled GameActionService adapter");
                }
            }
        }

        #region - IAuthentication (PUBLIC)

        //------------------------------------------------------------------------
        public bool IsAuthenticated
        {
            get
            {
				// Reports false instead of failing when Start has not run or Destroy has cleared
				// the adapter.
				if (_authenticationAdapter == null)	return false;
				return _authenticationAdapter.IsAuthenticated;
            }
        }

        //------------------------------------------------------------------------
        public void Authenticate(Action onSuccess, Action<GameBackendServiceException> onError)
        {
			// A missing adapter is reported synchronously through onError before this method
			// returns.
			if (_authenticationAdapter == null)
			{
				onError(new GameBackendServiceException("Authentication adapter is not set. Try again later."));
				return;
			}
			// The caller's callback runs first and the listeners after it, so an exception from
			// onSuccess or onError keeps the listeners from being notified.
			_authenticationAdapter.Authenticate(()=> {
				onSuccess();
				TriggerListeners(GameBackendServiceEvent.AUTHENTICATION_SUCCESS);
			}, (GameBackendServiceException ex) => {
				onError(ex);
				TriggerListeners(GameBackendServiceEvent.AUTHENTICATION_ERROR);
			});
        }

        //------------------------------------------------------------------------
        public void IsPlayerActive(Action<bool, string> onSuccess, Action<GameBackendServiceException> onError)
        {
			// Only the adapter is checked here, not IsAuthenticated, unlike the data and profile
			// calls.
			if (_authenticationAdapter == null)
			{
				onError(new GameBackendServiceException("Authentication adapter is not set. Try again later."));
				return;
			}
			_authenticationAdapter.IsPlayerActive((bool isActive, string reason) => {
				onSuccess(isActive, reason);
			}, (GameBackendServiceException ex) => {
				onError(ex);
			});
        }
        #endregion

        #region - IPersistedDatabase (PUBLIC)

        //------------------------------------------------------------------------
        public string Namespace
        {
            get
            {
				// Without an adapter the getter yields null and the setter drops the value, so a
				// namespace set before Start is lost.
				if (_persistedDatabaseAdapter == null)	return null;
				return _persistedDatabaseAdapter.Namespace;
            }

            set
            {
				if (_persistedDatabaseAdapter == null)	return;
				_persistedDatabaseAdapter.Namespace = value;
            }
        }

        //------------------------------------------------------------------------
        public void ClearData(string dataKey, string dataNamespace, Action onSuccess, Action<GameBackendServiceException> onError)
        {
			// Guard order used by every data and profile method: adapter first, then
			// authentication. With neither in place, the caller sees the adapter message.
			if (_persistedDatabaseAdapter == null)
			{
				onError(new GameBackendServiceException("Persisted database adapter is not set."));
				return;
			}
			if (IsAuthenticated == false)
			{
				onError(new GameBackendServiceException("You must authenticate to the backend service first"));
				return;
			}

			// The adapter's outcome reaches the caller unchanged; no listeners are triggered for
			// data calls.
			_persistedDatabaseAdapter.ClearData(dataKey, dataNamespace, () => {
				onSuccess();
			}, (GameBackendServiceException ex) => {
				onError(ex);
			});
        }

        //------------------------------------------------------------------------
        public void ClearData(string dataKey, Action onSuccess, Action<GameBackendServiceException> onError)
        {
			if (_persistedDatabaseAdapter == null)
			{
				onError(new GameBackendServiceException("Persisted database adapter is not set."));
				return;
			}
			if (IsAuthenticated == false)
			{
				onError(new GameBackendServiceException("You must authenticate to the backend service first"));
				return;
			}

			_persistedDatabaseAdapter.ClearData(dataKey, () => {
				onSuccess();
			}, (GameBackendServiceException ex) => {
				onError(ex);
			});
        }

        //------------------------------------------------------------------------
        public void GetData(string dataKey, string dataNamespace, Action<string, string, string> onSuccess, Action<GameBackendServiceException> onError)
        {
			if (_persistedDatabaseAdapter == null)
			{
				onError(new GameBackendServiceException("Persisted database adapter is not set."));
				return;
			}
			if (IsAuthenticated == false)
			{
				onError(new GameBackendServiceException("You must authenticate to the backend service first"));
				return;
			}

			// The three strings are forwarded in the order the adapter supplies them.
			_persistedDatabaseAdapter.GetData(dataKey, dataNamespace, (string n, string k, string v) => {
				onSuccess(n, k, v);
			}, (GameBackendServiceException ex) => {
				onError(ex);
			});
        }

        //------------------------------------------------------------------------
        public void GetData(string dataKey, Action<string, string> onSuccess, Action<GameBackendServiceException> onError)
        {
			if (_persistedDatabaseAdapter == null)
			{
				onError(new GameBackendServiceException("Persisted database adapter is not set."));
				return;
			}
			if (IsAuthenticated == false)
			{
				onError(new GameBackendServiceException("You must authenticate to the backend service first"));
				return;
			}

			_persistedDatabaseAdapter.GetData(dataKey, (string k, string v) => {
				onSuccess(k, v);
			}, (GameBackendServiceException ex) => {
				onError(ex);
			});
        }

        //------------------------------------------------------------------------
        public void SetData(string dataKey, string dataValue, string dataNamespace, Action onSuccess, Action<GameBackendServiceException> onError)
        {
			if (_persistedDatabaseAdapter == null)
			{
				onError(new GameBackendServiceException("Persisted database adapter is not set."));
				return;
			}
			if (IsAuthenticated == false)
			{
				onError(new GameBackendServiceException("You must authenticate to the backend service first"));
				return;
			}

			_persistedDatabaseAdapter.SetData(dataKey, dataValue, dataNamespace, () => {
				onSuccess();
			}, (GameBackendServiceException ex) => {
				onError(ex);
			});
        }

        //------------------------------------------------------------------------
        public void SetData(string dataKey, string dataValue, Action onSuccess, Action<GameBackendServiceException> onError)
        {
			if (_persistedDatabaseAdapter == null)
			{
				onError(new GameBackendServiceException("Persisted database adapter is not set."));
				return;
			}
			if (IsAuthenticated == false)
			{
				onError(new GameBackendServiceException("You must authenticate to the backend service first"));
				return;
			}

			_persistedDatabaseAdapter.SetData(dataKey, dataValue, () => {
				onSuccess();
			}, (GameBackendServiceException ex) => {
				onError(ex);
			});
        }

        //------------------------------------------------------------------------
        public void SyncDataWithFacebookAuth(string accessToken, Action<Dictionary<string, string>> onSuccess, Action<GameBackendServiceException> onError)
        {
			if (_persistedDatabaseAdapter == null)
			{
				onError(new GameBackendServiceException("Persisted database adapter is not set."));
				return;
			}
			if (IsAuthenticated == false)
			{
				onError(new GameBackendServiceException("You must authenticate to the backend service first"));
				return;
			}

			// The token goes to the adapter as is, and the resulting dictionary reference is
			// passed on without copying or filtering.
			_persistedDatabaseAdapter.SyncDataWithFacebookAuth(accessToken, (Dictionary<string, string> syncedData) => {
				onSuccess(syncedData);
			}, (GameBackendServiceException ex) => {
				onError(ex);
			});
        }

        #endregion

		#region - IPlayerProfile (PUBLIC)
		//------------------------------------------------------------------------
        public void SetDisplayName(string displayName, Action onSuccess, Action<GameBackendServiceException> onError)
        {
			if (_playerProfileAdapter == null)
			{
				onError(new GameBackendServiceException("Player profile adapter is not set."));
				return;
			}
			if (IsAuthenticated == false)
			{
				onError(new GameBackendServiceException("You must authenticate to the backend service first"));
				return;
			}

			_playerProfileAdapter.SetDisplayName(displayName, () => {
				onSuccess();
			}, (GameBackendServiceException ex) => {
				onError(ex);
			});
        }

        //------------------------------------------------------------------------
		public void SetDisplayName(string displayName, bool shouldBeUnique, Action onSuccess, Action<GameBackendServiceException> onError)
        {
			if (_playerProfileAdapter == null)
			{
				onError(new GameBackendServiceException("Player profile adapter is not set."));
				return;
			}
			if (IsAuthenticated == false)
			{
				onError(new GameBackendServiceException("You must authenticate to the backend service first"));
				return;
			}

			// shouldBeUnique is only passed through; this method does no check of its own.
			_playerProfileAdapter.SetDisplayName(displayName, shouldBeUnique, () => {
				onSuccess();
			}, (GameBackendServiceException ex) => {
				onError(ex);
			});
        }
		
		//------------------------------------------------------------------------
		public void GetPlayerProfileData(Action<PlayerProfileData> onSuccess, Action<GameBackendServiceException> onError)
		{
			if (_playerProfileAdapter == null)
			{
				onError(new GameBackendServiceException("Player profile adapter is not set."));
				return;
			}
			if (IsAuthenticated == false)
			{
				onError(new GameBackendServiceException("You must authenticate to the backend service first"));
				return;
			}

			_playerProfileAdapter.GetPlayerProfileData((PlayerProfileData playerProfileData) => {
				onSuccess(playerProfileData);
			}, (GameBackendServiceException ex) => {
				onError(ex);
			});
		}

		#endregion

		#region - Logging
		/// <summary>
		/// Creates the shared "GameBackend" writer on first use and returns that same writer
		/// afterwards. Because the field is static, one writer serves every instance.
		/// </summary>
		public static LogWriter GetLogger()
		{
			if (_logWriter == null) {
				_logWriter = GGLogger.GetLogWriter("GameBackend");
			}
			
			return _logWriter;
		}
		
		/// <summary>
		/// Called by the factories to mark that a mock adapter was handed out, in the logger's mock
		/// colour.
		/// </summary>
		public static void LogMock(string message)
		{
            GetLogger().Log(LogLevel.Custom, message, GGLogger.DEFAULT_MOCK_LOG_COLOR);
		}
		#endregion

        #region - Leaderboards
            //------------------------------------------------------------------------
            public void GetLeaderboard(string leaderboardName, Action<ILeaderboard> onSuccess, Action<GameBackendServiceException> onError, int leaderboardIndex = 0, bool isAroundMeLeaderboard = false, bool isSocial = false)
        {
			// Only the flag set by Start is checked, not authentication or any adapter field, so
			// this fails before Start and proceeds after it.
			if (_leaderboardIsEnabled == false)
			{
				onError(new GameBackendServiceException("Leaderboard is not enabled."));
				return;
			}

			// The factory gives a fresh leaderboard object on every call, so results are never
			// shared between calls. Name must be set before Update, which rejects an empty name.
			// Example: GetLeaderboard("weekly", ...) with the mock yields five rankings, with
			// onSuccess about half a second later.
			ILeaderboard newLeaderboard		 = LeaderboardFactory.GetLeaderboardAdapter(_chosenAdapter as string);
			newLeaderboard.Name				 = leaderboardName;
			newLeaderboard.Update(() => {
				onSuccess(newLeaderboard);
			}, (GameBackendServiceException ex) => {
				onError(ex);
			}, leaderboardIndex, isAroundMeLeaderboard, isSocial);
        }
        #endregion

        #region - Social
        //------------------------------------------------------------------------
        public ISocial GetSocialManager()
        {
			// Returned without any enabled check; null before Start.
			return _socialManager;
        }
        #endregion

		#region - Live events
		//------------------------------------------------------------------------
		public ILiveEventBackendService GetLiveEventBackendService()
		{
			// Returns null rather than throwing when the Context flag was off or no adapter was
			// built.
			return this._liveEventBackendServiceEnabled && this._liveEventBackendService != null ? this._liveEventBackendService : null;
		}
		#endregion
		
		#region - _commonBackendSubService
		//------------------------------------------------------------------------
		public ICommonBackendSubService GetCommonBackendSubService()
		{
			return this._commonBackendSubServiceEnabled && this._commonBackendSubService != null ? this._commonBackendSubService : null;
		}
		#endregion

        #region - Game Action
        //------------------------------------------------------------------------
        public IGameAction GetGameActionService()
        {
            return this._gameActionServiceIsEnabled && this._gameActionService != null ? this._gameActionService : null;
        }
        #endregion

        #region - Special Offer
        //------------------------------------------------------------------------
        public void GetSpecialOffer(Action<SpecialOffer> onSuccess, Action<GameBackendServiceException> onError, bool getFromCacheWhenPossible = true)
        {
			// Checks the flag and the adapter but not authentication. getFromCacheWhenPossible
			// goes through to the adapter untouched.
			if (_specialOfferServiceIsEnabled == false || _specialOfferService == null)
			{
				onError(new GameBackendServiceException("Special Offer Service is not enabled."));
				return;
			}
			
			_specialOfferService.GetSpecialOffer((SpecialOffer specialOffer) => {
				onSuccess(specialOffer);
			}, (GameBackendServiceException ex) => {
				onError(ex);
			}, getFromCacheWhenPossible);
        }
        #endregion

        #region Event triggering and listener handling
        //------------------------------------------------------------------------
        public void AddListener(GameBackendServiceEvent anEvent, Action listener)
        {
            // Duplicates are kept, so a listener added twice runs twice per event.
            if (!_listeners.ContainsKey(anEvent))
            {
                _listeners.Add(anEvent, new List<Action>());
            }
            _listeners[anEvent].Add(listener);
        }

        //------------------------------------------------------------------------
        public void RemoveListener(GameBackendServiceEvent anEvent, Action listener)
        {
            // List.Remove drops only the first match, so one call undoes one AddListener of the
            // same delegate.
            if (_listeners.ContainsKey(anEvent) && _listeners[anEvent].Contains(listener))
            {
                _listeners[anEvent].Remove(listener);
            }
        }

        //------------------------------------------------------------------------
        private void TriggerListeners(GameBackendServiceEvent anEvent)
        {
            if (!_listeners.ContainsKey(anEvent)) return;

            // Iterating a copy lets a listener add or remove listeners during the loop without
            // disturbing it. Such changes apply from the next trigger, so a listener removed
            // mid-loop still runs this time.
            var localListeners = new List<Action>();
            localListeners.AddRange(_listeners[anEvent]);

            for (var i = 0; i < localListeners.Count; i++)
            {
                localListeners[i].Invoke();
            }
        }
        #endregion

		#region - Private members
		/// <summary>
		/// Static, so one writer is shared by all instances and by the static Log helpers.
		/// </summary>
		private static 	LogWriter _logWriter = null;
		/// <summary>
		/// Set by enableCommonBackendSubService and read only through GetCommonBackendSubService.
		/// </summary>
		private	ICommonBackendSubService 		_commonBackendSubService;
		#endregion

		#region - Class helpers
		//------------------------------------------------------------------------
		public static void Log(String message)
		{
            // Logs with no colour, unlike LogMock.
            GetLogger().Log(LogLevel.Custom, message, null);
		}
		#endregion
	}

    /// <summary>
    /// Carries an extra JSON string in rawAsJSON only when built with the two-argument constructor;
    /// otherwise that field stays null.
    /// </summary>
    public class GameBackendServiceException : Exception
    {
        public string rawAsJSON;
        public GameBackendServiceException(string message) : base (message)
        {
        }
        public GameBackendServiceException(string i_message, string i_rawAsJSON) : base (i_message)
        {
			rawAsJSON = i_rawAsJSON;
        }
    }
}
