/*
 * Implements the IFacebook service without a network login. It marks the account bound in the data
 * store, always reports itself logged in, and builds the current user and eight friends from the
 * GetMe and GetFriends classes. After Initialize or a delayed Login, CheckUserPermissions compares
 * the static granted permissions with the configured read and publish lists, requests whichever
 * set is missing and checks again. Once both sets are present it loads self, then friends, and
 * raises LOGGED_IN. Listeners registered per FacebookEvent hear about init, login, logout, score
 * updates and errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrataRen.Framework.Services.Database;
using UnityEngine;

namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
    /// <summary>
    /// Plain data holder for one user. RawData carries the user's JSON text when it is set, as
    /// GetMe does.
    /// </summary>
    public class FBUser
    {
        public string Name;
        public string Id;
        public string RawData;

        public bool IsSelf()
        {
            // "1" is the Id that GetMe assigns to the current user.
            return Id == "1";
        }
    }

    public class MockFacebookAdapterService : IFacebook, IProvider, IFacebookScores, IFacebookPictures
    {
        /// <summary>
        /// Public so the extension methods in ScoreExtensions and PictureExtensions can reach them.
        /// </summary>
        public ScoreImplementation fbScore { get; set; }
        public PictureImplementation fbPicture { get; set; }

        /// <summary>
        /// Data-store key for the bound flag. It is set on login and on permission grants, and
        /// cleared on logout.
        /// </summary>
        private const string FACEBOOK_BOUND_KEY = "facebookBound";

        /// <summary>
        /// One callback list per event; AddListener creates each list the first time its event is
        /// used.
        /// </summary>
        private readonly Dictionary<FacebookEvent, List<Action>> _listeners = new Dictionary<FacebookEvent, List<Action>>();

        /// <summary>
        /// Null until LoadFriends completes, so GetFriends returns null before then.
        /// </summary>
        private FBUser[] _friends;
        private FBUser _self;
        /// <summary>
        /// Passed to GetMe; the constructor sets it to true.
        /// </summary>
        private bool detailedProfileFlag;

        /// <summary>
        /// Permissions that CheckUserPermissions requires. A null constructor argument becomes an
        /// empty array, which makes the matching HasEvery check pass at once.
        /// </summary>
        private string[] READ_PERMISSIONS;
        private string[] PUBLISH_PERMISSIONS;

        public MockFacebookAdapterService(string[] readPermissions = null, string[] publishPermissions = null)
        {
            if (readPermissions != null)
            {
                READ_PERMISSIONS = readPermissions;
            }
            else
            {
                READ_PERMISSIONS = new string[0];
            }
            if (publishPermissions != null)
            {
                PUBLISH_PERMISSIONS = publishPermissions;
            }
            else
            {
                PUBLISH_PERMISSIONS = new string[0];
            }

            fbScore = new ScoreImplementation();
            fbPicture = new PictureImplementation();
            detailedProfileFlag = true;
        }

        public void Awake()
        {
            
        }

        public void Start()
        {
        }

        public void Destroy()
        {
            
        }

        /// <summary>
        /// Runs synchronously: OnInitComplete, and with it INIT_COMPLETE, runs before Initialize
        /// returns.
        /// </summary>
        public void Initialize()
        {
            Debug.Log("[FB] Initing...");
            OnInitComplete();
        }

        public void Login(Action success, Action<bool> failure)
        {
            ((IWDataStore)GetDataService()).SetBool(FACEBOOK_BOUND_KEY, true);
            // With a null success callback the bound flag is still set, but no login flow is
            // scheduled.
            if (success != null)
            {
                // The permission check is deferred by 3.5 through Util.DelayedCall, so Login
                // returns before any LOGGED_IN event.
                Util.DelayedCall(3.5f, () => OnLoginCompleted(success, failure));
            }
        }

        public void Logout(Action success, Action failure)
        {
            ((IWDataStore)GetDataService()).SetBool (FACEBOOK_BOUND_KEY, false);
            // Only listeners are notified; the cached self and friends stay in place.
            TriggerListeners(FacebookEvent.LOGGED_OUT);
        }

        public bool IsFacebookBound()
        {
            return GetDataService().GetBool(FACEBOOK_BOUND_KEY);
        }

        public bool IsLoggedIn()
        {
            // Always true, so RefreshFriends never returns early and OnInitComplete goes straight
            // to OnLoginCompleted.
            return true;
        }

        public FBUser GetMe()
        {
            return _self;
        }

        public void UpdateFBScore()
        {
            TriggerListeners(FacebookEvent.SCORE_UPDATE);
        }

        public FBUser GetFriend(string id)
        {
            // Linear scan of friends by Id; returns null when no friend matches.
            for (int i = 0; i < _friends.Length; ++i)
            {
                if (_friends [i].Id == id)
                {
                    return _friends [i];
                }
            }
            return null;
        }

        public FBUser[] GetFriends()
        {
            return _friends;
        }

        public void AddListener(FacebookEvent anEvent, Action listener)
        {
            if (!_listeners.ContainsKey(anEvent))
            {
                _listeners.Add(anEvent, new List<Action>());
            }

            // The same listener can be added more than once and is then called once per
            // registration.
            _listeners[anEvent].Add(listener);
        }

        public void RemoveListener(FacebookEvent anEvent, Action listener)
        {
            // List.Remove drops only the first matching registration.
            if (_listeners.ContainsKey(anEvent) && _listeners[anEvent].Contains(listener))
            {
                _listeners[anEvent].Remove(listener);
            }
        }
        
        public string GetCurrentAccessToken()
        {
            // Returns a fixed string, not a token obtained from any SDK.
            return "AccessToken.CurrentAccessToken.TokenString";
        }

        public void RefreshFriends()
        {
            if (!IsLoggedIn())
            {
                return;
            }

            // Unlike CheckUserPermissions, this reloads self and friends only when both permission
            // sets are already granted, and requests nothing otherwise.
            new Permissions(userPermissions =>
                            {
                                if (HasEveryReadPermission(userPermissions) && HasEveryPublishPermission(userPermissions))
                                {
                                    LoadSelf();
                                }
                            }, () => { });
        }

        public void SendAppRequest(string message, string[] friendIds = null, object payload = null, object[] filters = null,
                                    string[] excludeIds = null, Action<string[]> onComplete = null, Action onFail = null)
        {
            Debug.Log("[FB] Sending app request. Message: " + message);
            if (onComplete != null)
            {
                // Reports completion synchronously with an empty array.
                onComplete(new string[0]);
            }
        }

        public void SendAppInvite(string appLinkUrl, string previewImageUrl, Action callback)
        {
            Debug.Log("[FB] Sending app invite. App link url: " + appLinkUrl + ", previewImageUrl: " + previewImageUrl);
            if (callback != null)
            {
                callback();
            }
        }

        private void TriggerListeners(FacebookEvent anEvent)
        {
            if (!_listeners.ContainsKey(anEvent))
            {
                return;
            }

            // Iterates over a copy, so listeners that add or remove listeners for this event
            // during dispatch do not change the current round.
            var listeners = new List<Action>();

            listeners.AddRange(_listeners[anEvent]);

            for (var i = 0; i < listeners.Count; ++i)
            {
                listeners[i]();
            }
        }

        private void OnInitComplete()
        {
            Debug.Log("[FB] Init completed");
            TriggerListeners(FacebookEvent.INIT_COMPLETE);
            if (!IsLoggedIn())
            {
                Debug.Log("[FB] User is not logged in");

                if (GetDataService().GetBool(FACEBOOK_BOUND_KEY) && Application.internetReachability != NetworkReachability.NotReachable)
                {
                    Debug.Log("[FB] Will login");
                    Login(() => OnLoginCompleted(() => { }, hasReadPerm => { Debug.LogError("[FB] Facebook failed to log in. Has read permissions: " + hasReadPerm); OnError(); }),
                            hasReadPerm => { Debug.LogError("[FB] Facebook failed to log in. Has read permissions: " + hasReadPerm); OnError(); }); // If rejected, don't launch fb permissions.
                }
                return;
            }

            // The success callback does nothing. The failure callback logs and raises
            // FACEBOOK_PROVIDER_ERROR through OnError.
            OnLoginCompleted(() => { }, hasReadPerm => { Debug.LogError("[FB] Facebook failed to log in. Has read permissions: " + hasReadPerm); OnError(); });
        }

        private void OnLoginCompleted(Action success, Action<bool> failure)
        {
            Debug.Log("[FB] Login complete: " + success);
            CheckUserPermissions(success, failure);
        }

        private void LoadSelf()
        {
            // GetMe calls OnSelfRetrieved synchronously, which chains into LoadFriends. So _self
            // and _friends are both set, and LOGGED_IN raised, before LoadSelf returns.
            new GetMe(OnSelfRetrieved, OnError, detailedProfileFlag);
        }

        private void OnSelfRetrieved(FBUser obj)
        {
            _self = obj;
            LoadFriends();
        }

        private void LoadFriends()
        {
            new GetFriends(OnFriendsCompleted, OnError);
        }

        private void OnError()
        {
            Debug.LogError("There was an error in Facebook Provider.");
            TriggerListeners(FacebookEvent.FACEBOOK_PROVIDER_ERROR);
        }

        private void OnFriendsCompleted(FBUser[] obj)
        {
            _friends = obj;
            // Raised only after both self and friends are stored, so listeners can read GetMe and
            // GetFriends.
            TriggerListeners(FacebookEvent.LOGGED_IN);
        }

        private void CheckUserPermissions(Action success, Action<bool> failure)
        {
            // There are three outcomes. If both sets are granted, success runs and then the
            // profile loads. If only the read set is granted, the publish set is requested after a
            // 1 delay via LeanTween and this check runs again. Otherwise the read set is requested
            // and the check runs again. Example: with read {"a"}, publish {"b"} and nothing
            // granted, the first pass grants "a", the second grants "b", and the third calls
            // success and LoadSelf.
            new Permissions(userPermissions =>
                            {
                                if(HasEveryReadPermission(userPermissions) && HasEveryPublishPermission(userPermissions))
                                {
                                    // success runs before LoadSelf, so on a first login GetMe can
                                    // still return null inside it.
                                    success();
                                    LoadSelf();
                                }
                                else if(HasEveryReadPermission(userPermissions))
                                {
                                    // Failure in this branch passes true to report that the read
                                    // permissions were present; the read branch below passes
                                    // false.
                                    LeanTween.delayedCall(1f, () =>
                                                          {
                                        new LoginWithPublishPermissions(PUBLISH_PERMISSIONS, () =>
                                                                        {
                                            ((IWDataStore)GetDataService()).SetBool(FACEBOOK_BOUND_KEY, true);
                                            OnLoginCompleted(success, failure);
                                        }, () => { Debug.LogError("[FB] Facebook failed to log in. No read permissions. "); OnError(); failure(true); });
                                    });

                                }
                                else
                                {
                                    new LoginWithReadPermissions(READ_PERMISSIONS, () =>
                                                                {
                                        ((IWDataStore)GetDataService()).SetBool(FACEBOOK_BOUND_KEY, true);
                                        OnLoginCompleted(success, failure);
                                    }, () => { Debug.LogError("[FB] Facebook failed to log in. No read permissions. "); OnError(); failure(false); });
                                }
                            }, OnError);
        }

        /// <summary>
        /// True when every configured read permission appears in userPermissions; an empty
        /// configuration always passes.
        /// </summary>
        private bool HasEveryReadPermission(string[] userPermissions)
        {
            var hasEveryReadPerm = true;

            foreach (var readPerm in READ_PERMISSIONS)
            {
                if (ArrayContains(userPermissions, readPerm))
                {
                    continue;
                }

                hasEveryReadPerm = false;

                break;
            }

            return hasEveryReadPerm;
        }

        /// <summary>
        /// Applies the same rule as HasEveryReadPermission to the publish list.
        /// </summary>
        private bool HasEveryPublishPermission(string[] userPermissions)
        {
            var hasEveryPublishPerm = true;

            foreach (var publishPerm in PUBLISH_PERMISSIONS)
            {
                if (ArrayContains(userPermissions, publishPerm))
                {
                    continue;
                }

                hasEveryPublishPerm = false;

                break;
            }

            return hasEveryPublishPerm;
        }

        /// <summary>
        /// Linear search using string ==, which compares ordinally and is case-sensitive.
        /// </summary>
        private static bool ArrayContains(IList<string> userPermissions, string s)
        {
            for (var i = 0; i < userPermissions.Count; ++i)
            {
                if (userPermissions[i] == s)
                {
                    return true;
                }
            }

            return false;
        }
        
        /// <summary>
        /// Resolved on each call. The write paths cast the result to IWDataStore, so the registered
        /// store must implement that interface or the cast throws InvalidCastException.
        /// </summary>
        private IDataStore GetDataService()
        {
            return ServiceLocator.Instance.GetService<IDataStore>();
        }
    }
}
