/*
 * Wraps the Facebook adapter and the game backend's social manager to track Facebook login state,
 * a friends list and the gifts friends have sent. Start wires adapter and backend events, so login
 * runs as a chain: Facebook login, then backend social Connect, then the friend list request, then
 * PopulateFriends, which flips isLoggedIn and raises the logged-in event on the first pass.
 * Friends are kept in a dictionary keyed by social user id, which the gift badge, gift reading and
 * GetFriends all read from. Logout only clears the stored flag and asks the adapter to log out;
 * local state is reset later by the LOGGED_OUT listener.
 */
namespace BrataRen.Bounzy
{
    using BrataRen.Framework.Services;
    using BrataRen.Framework.Services.Database;
    using BrataRen.Framework.Services.GameBackend;
    using BrataRen.Framework.Services.GameBackend.Social;
    using BrataRen.Framework.Services.SocialNetwork.Facebook;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class MockFacebookService : IFacebookService, IProvider
    {
        public static readonly string[] FACEBOOK_PERMISSIONS = new string[] { "public_profile", "user_friends" };
        private bool sendFBLoginEvent;
        private bool isFirstLogin;
        /// <summary>
        /// Set by AcceptChestGift to the friend whose gift was just accepted, or null when
        /// accepting failed.
        /// </summary>
        private FBFriend chestGiftedByFriend;
        private bool isLoggedIn;
        private bool isTryingToLogin;
        /// <summary>
        /// Keyed by social user id so repeated friend list fetches update existing entries instead
        /// of adding duplicates.
        /// </summary>
        private Dictionary<string, FBFriend> friendsList = new Dictionary<string, FBFriend>();

        public void Awake()
        {
            // Starts true so the first successful PopulateFriends marks the service logged in and
            // raises the logged-in event once.
            this.isFirstLogin = true;
        }

        public void Destroy()
        {
        }

        private void EmptyCallback()
        {
        }

        /// <summary>
        /// The adapter's failure flag is ignored; the pending-login state is cleared so
        /// IsTryingToLogin reports false again.
        /// </summary>
        private void FBLoginFailedCallback(bool b)
        {
            this.isTryingToLogin = false;
            GameEvents.RaiseOnFacebookLoginFailed();
            AnalyticsUtils.SendFBConnectEvent("fb_fail", "facebook_menu");
        }

        /// <summary>
        /// Runs on the adapter's LOGGED_IN event, so a Facebook login from any path also connects
        /// the backend social account.
        /// </summary>
        private void FBLoginSuccessCallback()
        {
            this.AuthGSAfterFBLogin();
        }

        /// <summary>
        /// The only place isLoggedIn goes back to false; it also empties the friends list so the
        /// badge recount below shows zero.
        /// </summary>
        private void FBLogoutSuccessCallback()
        {
            this.isLoggedIn = false;
            GameEvents.RaiseOnFacebookLoggedOut();
            this.friendsList.Clear();
            this.UpdateGiftCountBadge();
        }

        public void FetchGameFriendsList()
        {
            this.GameBackendService.GetSocialManager().RequestGameFriendList(new Action<ISocialUser[]>(this.PopulateFriends), new Action<GameBackendServiceException>(this.FetchGameFriendsListFailed));
        }

        /// <summary>
        /// Does nothing until PopulateFriends has set isLoggedIn, so calls made earlier in the
        /// login chain are skipped.
        /// </summary>
        public void FetchGiftRequests()
        {
            if (this.isLoggedIn)
            {
                this.FetchGiftRequestCallback();
            }
        }

        private void FetchGiftRequestCallback()
        {
            // Hands the util a request with an empty data list, then recounts every friend's
            // gifts, refreshes the badge and tells listeners the friends changed.
            FacebookServiceUtil.ControlAndDeleteRequest(new GameRequest { data = new List<RequestDetails>() });
            this.ReadGiftsFromFriends();
            this.UpdateGiftCountBadge();
            GameEvents.RaiseOnFacebookFriendsUpdated();
        }

        private void FetchGameFriendsListFailed(GameBackendServiceException ex)
        {
        }

        public bool AcceptChestGift(FBFriend friend)
        {
            bool flag = FacebookServiceUtil.AcceptGiftFromFriend(friend);
            this.chestGiftedByFriend = !flag ? null : friend;
            return flag;
        }

        private void GSAuthWithFBCompleteCallback(ISocialUser socialUser)
        {
            Debug.Log("[FB] Auth To Gamesparks With FB is Complete On User : " + socialUser.Name);
            FacebookServiceUtil.ControlIsDailyGiftDue();
            this.FetchGameFriendsList();
            // On a first login isLoggedIn is still false here, so this call is skipped;
            // PopulateFriends calls it again once the flag is set.
            this.FetchGiftRequests();
            this.ReadGiftsFromFriends();
            this.UpdateGiftCountBadge();
        }

        /// <summary>
        /// A failed backend connect undoes the Facebook side through Logout, which ends in
        /// FBLogoutSuccessCallback.
        /// </summary>
        private void GSAuthWithFBFailedCallback(GameBackendServiceException ex)
        {
            this.Logout();
        }

        public void SendGiftChest(FBFriend friend)
        {
            FacebookServiceUtil.SendGiftChest(friend, new Action<string[]>(this.SendGiftChestSuccessCallback), new Action(this.SendGiftChestFailCallback));
        }

        private void AuthGSAfterFBLogin()
        {
            this.GameBackendService.GetSocialManager().Connect(new Action<ISocialUser>(this.GSAuthWithFBCompleteCallback), delegate (GameBackendServiceException ex) {
                this.GSAuthWithFBFailedCallback(ex);
            });
            // Raised right after the request starts, before either Connect callback can report its
            // result.
            GameEvents.RaiseOnFacebookTryingToConnect();
        }

        public FBFriend GetChestGiftedByFriend()
        {
            return this.chestGiftedByFriend;
        }

        public List<FBFriend> GetFriends()
        {
            // Returns a new list each call, so callers can sort or filter it without touching the
            // dictionary.
            return this.friendsList.Values.ToList<FBFriend>();
        }

        private void InviteFriendCallback()
        {
            AnalyticsUtils.SendFacebookInviteEvent("success");
        }

        public bool IsLoggedIn()
        {
            return this.isLoggedIn;
        }

        public bool IsTryingToLogin()
        {
            return this.isTryingToLogin;
        }

        public void Logout()
        {
            // Clears the stored binding first, even when the adapter already reports being logged
            // out.
            GameServices.GetDB().SetBool("facebookBound", false, false);
            if (this.FacebookAdapter.IsLoggedIn())
            {
                this.FacebookAdapter.Logout(new Action(this.EmptyCallback), new Action(this.EmptyCallback));
            }
        }

        /// <summary>
        /// Sets sendFBLoginEvent so the next PopulateFriends sends the profile analytics event
        /// once, and re-arms isFirstLogin for the logged-in event.
        /// </summary>
        private void LoginWithLoginButtonCallback()
        {
            this.isTryingToLogin = false;
            this.isFirstLogin = true;
            this.sendFBLoginEvent = true;
            AnalyticsUtils.SendFBConnectEvent("fb_success", "facebook_menu");
        }

        public MockFacebookService()
        {
        }

        private void PopulateFriends(ISocialUser[] friends)
        {
            // An empty array skips the merge, but the events and the gift fetch below still run.
            if (friends.Length > 0)
            {
                for (int i = 0; i < friends.Length; i++)
                {
                    string id = friends[i].Id;
                    if (this.friendsList.ContainsKey(id))
                    {
                        // A friend already present keeps its object and only refreshes its gift
                        // count; friends missing from this fetch stay in the dictionary until
                        // logout.
                        this.friendsList[id].UpdateGiftCount();
                    }
                    else
                    {
                        this.friendsList.Add(id, new FBFriend(friends[i]));
                    }
                }
            }
            GameEvents.RaiseOnFacebookFriendsUpdated();
            if (this.sendFBLoginEvent)
            {
                this.sendFBLoginEvent = false;
                // Parses the adapter's raw profile JSON into FacebookProfileData for the analytics
                // event.
                FacebookProfileData facebookProfileData = JsonUtility.FromJson<FacebookProfileData>(GameServices.GetFacebookAdapter().GetMe().RawData);
                AnalyticsUtils.SendFacebookProfileEvent(facebookProfileData);
            }
            // Setting isLoggedIn before FetchGiftRequests below lets that call actually fetch on
            // the first login.
            if (this.isFirstLogin)
            {
                this.isFirstLogin = false;
                this.isLoggedIn = true;
                GameEvents.RaiseOnFacebookLoggedIn();
            }
            this.FetchGiftRequests();
        }

        private void ReadGiftsFromFriends()
        {
            foreach (FBFriend fbfriend in this.friendsList.Values)
            {
                fbfriend.UpdateGiftCount();
            }
        }

        private void SendGiftChestFailCallback()
        {
            // Success and failure both refetch gift requests, so the badge reflects the server
            // whatever the outcome.
            this.FetchGiftRequests();
        }

        private void SendGiftChestSuccessCallback(string[] data)
        {
            this.FetchGiftRequests();
        }

        public void ShowFriendInviteDialog()
        {
            string appInviteLink = "https://fb.me/YOUR_APP_LINK_ID";
            string previewImageLink = "http://game.example/preview.jpg";
            this.FacebookAdapter.SendAppInvite(appInviteLink, previewImageLink, new Action(this.InviteFriendCallback));
        }

        public void Start()
        {
            this.FacebookAdapter.AddListener(FacebookEvent.LOGGED_IN, new Action(this.FBLoginSuccessCallback));
            this.FacebookAdapter.AddListener(FacebookEvent.LOGGED_OUT, new Action(this.FBLogoutSuccessCallback));
            // A backend authentication error also logs Facebook out, keeping both sides
            // disconnected together.
            this.GameBackendService.AddListener(GameBackendServiceEvent.AUTHENTICATION_ERROR, delegate {
                Debug.Log("[GS] Auth Error");
                this.Logout();
            });
            // Once the backend is authenticated, an existing Facebook session goes straight to the
            // backend connect; otherwise the adapter is initialized.
            this.GameBackendService.AddListener(GameBackendServiceEvent.AUTHENTICATION_SUCCESS, delegate {
                if (this.FacebookAdapter.IsLoggedIn())
                {
                    this.AuthGSAfterFBLogin();
                }
                else
                {
                    this.FacebookAdapter.Initialize();
                }
            });
            this.FacebookAdapter.AddListener(FacebookEvent.INIT_COMPLETE, delegate {
            });
        }

        public void LoginWithLoginButton()
        {
            // Login is refused while the backend is not authenticated, because the follow-up
            // Connect needs it.
            if (this.GameBackendService.IsAuthenticated)
            {
                this.isTryingToLogin = true;
                this.FacebookAdapter.Login(new Action(this.LoginWithLoginButtonCallback), new Action<bool>(this.FBLoginFailedCallback));
            }
        }

        /// <summary>
        /// Sums every friend's GiftCount: friends holding 2 and 3 gifts show a badge of 5, and an
        /// empty list shows 0.
        /// </summary>
        public void UpdateGiftCountBadge()
        {
            int num = 0;
            foreach (FBFriend fbfriend in this.friendsList.Values)
            {
                num += fbfriend.GiftCount;
            }
            UiUtils.UpdateFacebookGiftcount(num);
        }

        /// <summary>
        /// Resolved through GameServices on every access instead of being cached in a field.
        /// </summary>
        private IGameBackendService GameBackendService
        {
            get
            {
                return GameServices.GetBackendService();
            }
        }

        private IFacebook FacebookAdapter
        {
            get
            {
                return GameServices.GetFacebookAdapter();
            }
        }
    }
}
