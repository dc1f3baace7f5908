/*
 * Facebook integration in which the IFacebook provider handles login, logout, profile and friend
 * lookup, app requests and invites, and raises FacebookEvent notifications to listeners. Score and
 * picture handling hang off it as settable implementations through IFacebookScores and
 * IFacebookPictures, which it extends. The constants name a context and a detailed-profile flag.
 */
using System;

namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
    public static class FacebookAdapterServiceConsts 
    {
        public const string CONTEXT_NAME = "FacebookAdapterService";

        public const string FACEBOOK_DETAILED_PROFILE_FLAG = "FacebookDetailedProfileFlag";
    }
   
    public enum FacebookEvent
    {
        LOGGED_IN,
        LOGGED_OUT,
        SCORE_UPDATE,
        INIT_COMPLETE,
        FACEBOOK_PROVIDER_ERROR
    }

    public interface IFacebook : IProvider, IFacebookScores, IFacebookPictures
    {
        void Initialize();

        /// <summary>
        /// Login's failure callback receives a bool, unlike Logout's parameterless failure
        /// callback.
        /// </summary>
        void Login(Action success, Action<bool> failure);

        void Logout(Action success, Action failure);

        bool IsLoggedIn();

        FBUser GetMe();

        FBUser GetFriend(string id);

        FBUser[] GetFriends();

        void AddListener(FacebookEvent anEvent, Action listener);

        void RemoveListener(FacebookEvent anEvent, Action listener);

        void UpdateFBScore();

        string GetCurrentAccessToken();
        void RefreshFriends();

        /// <summary>
        /// Only message is required; the recipients, payload, filters, exclusions and both
        /// callbacks default to null.
        /// </summary>
        void SendAppRequest(string message, string[] friendIds = null,
                        object payload = null, object[] filters = null,
                        string[] excludeIds = null,
                        Action<string[]> onComplete = null,
                        Action onFail = null);

        void SendAppInvite(string appLinkUrl, string previewImageUrl, Action callback = null);
    }

    public interface IFacebookScores
    {
        ScoreImplementation fbScore { get; set; }
    }

    public interface IFacebookPictures
    {
        PictureImplementation fbPicture { get; set; }
    }
}
