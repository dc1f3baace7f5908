/*
 * Extension methods that let callers ask an IFacebook provider, or an FBUser, for scores and
 * pictures by forwarding to the provider's fbScore and fbPicture helpers. The FBUser overloads
 * look up the IFacebook service in ServiceLocator on each call and pass the user's Id, so that
 * service must be registered before they are used. Results arrive only through the success or
 * failure callbacks.
 */
using System;
using UnityEngine;


namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
    #region Extention methods

    public static class ScoreExtensions
    {
        public static void SetScore(this IFacebook fbProvider, long score, Action successCallback, Action failureCallback)
        {
            fbProvider.fbScore.SetScore(score, successCallback, failureCallback);
        }
        
        public static void GetScore(this IFacebook fbProvider, string facebookId, Action<long> successCallback, Action failureCallback)
        {
            fbProvider.fbScore.GetScore(facebookId, successCallback, failureCallback);
        }

        public static void GetScoredFriends(this IFacebook fbProvider, bool includeSelf, Action<ScoredFBUser[]> successCallback, Action failureCallback)
        {
            // The provider itself is passed along because the score helper reads the friend list
            // and the current user from it.
            fbProvider.fbScore.GetScoredFriends(fbProvider, includeSelf, successCallback, failureCallback);
        }

        public static void GetMyScore(this IFacebook fbProvider, Action<long> successCallback, Action failureCallback)
        {
            fbProvider.fbScore.GetMyScore(successCallback, failureCallback);
        }

        public static void GetScore(this FBUser fbUser, Action<long> successCallback, Action failureCallback)
        {
            // Resolved from ServiceLocator on every call rather than stored.
            var provider = ServiceLocator.Instance.GetService<IFacebook>();
            provider.GetScore(fbUser.Id, successCallback, failureCallback);
        }
    }

    public static class PictureExtensions
    {
        public static void GetMyPicture(this IFacebook fbProvider, Action<Texture2D> successCallback, Action failureCallback)
        {
            // "1" is the Id that FBUser.IsSelf treats as the current user.
            fbProvider.fbPicture.GetPicture("1", successCallback, failureCallback);
        }
        
        public static void GetPicture(this IFacebook fbProvider, string facebookId, Action<Texture2D> successCallback, Action failureCallback)
        {
            fbProvider.fbPicture.GetPicture(facebookId, successCallback, failureCallback);
        }

        public static void GetPicture(this FBUser fbUser, Action<Texture2D> successCallback, Action failureCallback)
        {
            var provider = ServiceLocator.Instance.GetService<IFacebook>();
            provider.GetPicture(fbUser.Id, successCallback, failureCallback);
        }
    }

    #endregion
}
