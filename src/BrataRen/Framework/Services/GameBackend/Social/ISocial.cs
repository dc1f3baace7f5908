/*
 * Social network connection contract. Connect yields an ISocialUser, and RequestGameFriendList
 * returns an array of friend users. AppInvite takes an options dictionary and reports string IDs;
 * every one of its arguments defaults to null.
 */
using System;
using System.Collections.Generic;


namespace BrataRen.Framework.Services.GameBackend.Social
{
    public interface ISocial
    {
        bool IsConnected { get; }
        void Connect(Action<ISocialUser> onSuccess, Action<GameBackendServiceException> onError);
        void RequestGameFriendList(Action<ISocialUser[]> onSuccess, Action<GameBackendServiceException> onError);
        void AppInvite(Dictionary<string, object> options = null
            , Action<string[]> onSuccess = null
            , Action<GameBackendServiceException> onError = null);
    }
}
