/*
 * Adapts a social-network user into a Facebook friend entry that holds the gift state shown on the
 * friend's gift button. The name, status ID and stage come from the user's optional Data
 * dictionary, with fallbacks when a key is missing. The gift count is read from
 * FacebookServiceUtil's stored values. Any change to the gift or connection flags fires
 * giftButtonStatusChanged so listeners can redraw the button. The remaining types are plain
 * serializable containers for profile and result payloads.
 */
using BrataRen.Framework.Services.GameBackend.Social;
using BrataRen.Framework.Services.SocialNetwork.Facebook;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

namespace BrataRen.Bounzy
{
    public class FBFriend : FBUser
    {
        ISocialUser socialUser;
        int giftCount;
        bool isProcessingGiftSend;
        bool isConnectionFailed;
        /// <summary>
        /// Raised after a connection error or a gift-count refresh.
        /// </summary>
        public UnityEvent giftButtonStatusChanged;

        public FBFriend(ISocialUser socialUser)
        {
            this.socialUser = socialUser;
            this.Id = socialUser.SocialNetworkUserId;
            SetName();
            giftButtonStatusChanged = new UnityEvent();
        }

        public bool IsProcessingGiftSend
        {
            get { return isProcessingGiftSend;}
            set { isProcessingGiftSend = value; }
        }

        public bool IsConnectionFailed
        {
            get { return isConnectionFailed; }
            set { isConnectionFailed = value; }
        }

        public bool HasGifts
        {
            get { return giftCount > 0; }
        }

        public int GiftCount
        {
            get { return giftCount; }
        }

        public int StatusId
        {
            // Returns 0 when the key is absent, null or not an integer.
            get { return TryGetKeyData("statusID"); }
        }

        public int Stage
        {
            get {  return TryGetKeyData("playerStage"); }
        }

        public void SetConnectionErrorDisplay()
        {
            isConnectionFailed = true;
            isProcessingGiftSend = false;
            InvokeGiftButtonChangeEvent();
        }

        public void UpdateGiftCount()
        {
            // A successful refresh clears any earlier connection-error state before the button is
            // redrawn.
            isConnectionFailed = false;
            // The stored count is clamped to 0..10.
            giftCount = FacebookServiceUtil.GetGiftCountFromFriend(this);
            InvokeGiftButtonChangeEvent();
        }

        private void SetName()
        {
            // The network's display name is the default. A non-null "name" entry in Data overrides
            // it.
            Name = socialUser.Name;

            if (socialUser.Data == null)
                return;

            if (!socialUser.Data.Keys.Contains("name"))
                return;

            if (socialUser.Data["name"] == null)
                return;

            Name = socialUser.Data["name"];
        }

        private void InvokeGiftButtonChangeEvent()
        {
            if(giftButtonStatusChanged != null)
            {
                giftButtonStatusChanged.Invoke();
            }
        }

        private int TryGetKeyData(string key, int defaultValue = 0)
        {
            var value = defaultValue;

            if (socialUser.Data == null)
                return value;

            if (!socialUser.Data.Keys.Contains(key))
                return value;

            if (socialUser.Data[key] == null)
                return value;

            // When parsing fails, int.TryParse sets value to 0, so an unparseable entry yields 0
            // even when another defaultValue is passed.
            int.TryParse(socialUser.Data[key], out value);
            return value;
        }
    }

    [System.Serializable]
    public class BaseResult
    {
        public bool success;
    }

    [System.Serializable]
    public class AgeRange
    {
        public int min;
        public int max;
    }

    [System.Serializable]
    public class FacebookProfileData
    {
        public string id;
        public string name;
        public string first_name;
        public string last_name;
        public AgeRange age_range;
        public string gender;
        public string locale;
        public int timezone;
        public bool verified;
    }

}
