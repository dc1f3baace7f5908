/*
 * Builds the fixed current user and friend list that the Facebook adapter loads. Each result is
 * handed to the success callback synchronously from the constructor.
 */
using System;
using BrataRen.Framework.Services.Database;
using UnityEngine;

namespace BrataRen.Framework.Services.SocialNetwork.Facebook
{
    class GetFriends
    {
        private readonly Action _failureCallback;

        private readonly Action<FBUser[]> _successCallback;

        public GetFriends(Action<FBUser[]> success, Action failure)
        {
            _successCallback = success;
            _failureCallback = failure;

            Callback();
        }

        private void Callback()
        {
            // Makes eight friends with Ids "2" to "9" and names "User_2" to "User_9". The index i
            // - 2 maps i = 2..9 onto array slots 0..7. These Ids are the same keys that GetScores
            // returns.
            FBUser[] friends = new FBUser[8];

            for (int i = 2; i < 10; ++i)
            {
                friends[i - 2] = new FBUser { Id = i.ToString(), Name = "User_" + i };
            }
 
            _successCallback(friends);

            return;
        }
    }

    class GetMe
    {
        private readonly Action _failureCallback;

        private readonly Action<FBUser> _successCallback;

        public GetMe(Action<FBUser> success, Action failure, bool i_detailed = false)
        {
            _successCallback = success;
            _failureCallback = failure;

            Callback();
        }

        private void Callback()
        {
            // Id "1" is what FBUser.IsSelf and GetMyPicture treat as the current user. RawData
            // repeats the Id and Name as JSON.
            FBUser self = new FBUser { Id = "1", Name = "User_1", RawData = "{\"id\":\"1\",\"name\":\"User_1\"}" };

            _successCallback(self);

            return;
        }
    }
}
