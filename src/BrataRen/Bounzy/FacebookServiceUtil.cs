/*
 * Keeps the Facebook chest-gift bookkeeping in the game database. It tracks a per-friend count of
 * received gifts, a per-friend "sent today" flag, a daily received counter and the next reset
 * time. Incoming requests that carry the gift message are counted, capped at 10 per friend and 10
 * per day, and accepting a gift spends one from the friend's count. Sending a gift sets the sent
 * flag for that friend. ControlIsDailyGiftDue clears those flags and the daily counter once local
 * midnight has passed.
 */
using System;
using System.Linq;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class FacebookServiceUtil
    {
        const string CHEST_GIFT_MESSAGE = "Here's a chest for you!";

        public static bool AcceptGiftFromFriend(FBFriend friend)
        {
            // Keys are built as "GiftCountFromFriend_" plus the friend's ID. A missing key reads
            // as 0, so nothing is accepted.
            int chestCount = GameServices.GetDB().GetInt("GiftCountFromFriend_" + friend.Id);

            if (chestCount <= 0)
                return false;

            GameServices.GetDB().SetInt("GiftCountFromFriend_" + friend.Id, chestCount - 1);
            GameServices.GetDB().PersistData();
            AnalyticsUtils.SendChestGiftEvent("receive", friend.Id);
            return true;
        }

        public static void SendGiftChest(FBFriend friend, Action<string[]> onSucces, Action onFail)
        {
            string message = CHEST_GIFT_MESSAGE;
            string[] friendIds = new string[] { friend.Id };
            // Shared by both callbacks and the timeout, so whichever result arrives first stops
            // the timeout from reporting a failure.
            bool requestCompleted = false;

            SendAppRequest(message, friendIds, null, null, null, (string[] parameters) => {
                requestCompleted = true;
                Debug.Log("[FB] Gift Sent : " + friend.Id + " - " + friend.Name);
                // The sent flag is what CanGiftToFriend checks, which blocks a second gift to the
                // same friend before the next daily reset.
                GameServices.GetDB().SetBool("GiftSentToFriend_" + friend.Id, true);
                GameServices.GetDB().PersistData();
                friend.IsProcessingGiftSend = false;
                friend.UpdateGiftCount();
                onSucces(null);
                AnalyticsUtils.SendChestGiftEvent("send", friend.Id);
            },
            () => {
                requestCompleted = true;
                Debug.Log("[FB] Gift Failed To Send : " + friend.Id + " - " + friend.Name);
                friend.SetConnectionErrorDisplay();
                onFail();
            });


            // As a safeguard.. set this to eventually timeout if no reply from FB
            LeanTween.delayedCall(12f, () => {
                if (requestCompleted)
                    return;

                Debug.Log("[FB] Gift Send Timed Out : " + friend.Id + " - " + friend.Name);
                friend.SetConnectionErrorDisplay();
                onFail();
            });
        }

        private static void SendAppRequest(string message, string[] friendIds = null, object payload = null, 
            object[] filters = null, string[] excludeIds = null, Action<string[]> 
            onComplete = null, Action onFail = null)
        {
            // Logs the message and reports completion straight away through onComplete with a null
            // argument.
            Debug.Log("[FB] " + "Sending app request. Message: " + message);

            onComplete(null);
        }


        public static void ControlIsDailyGiftDue()
        {
            // With no stored reset time the default is now, so the difference is not positive and
            // the first call performs a reset.
            long nextResetTime = GameServices.GetDB().GetLong("GiftResetTime", DateTimeExtensions.TotalSeconds(DateTime.Now));
            long timeUntilExpired = nextResetTime - DateTimeExtensions.TotalSeconds(DateTime.Now);

            // For example, with a reset stored for midnight and the clock at 23:00, 3600 seconds
            // remain, so nothing changes.
            if (timeUntilExpired > 0)
                return; // Still have time left

            Debug.Log("[FB] Gifting time is due. Reseting friend gifting details.");
            ClearFriendKeys();
            SetFacebookResetTimer();
        }

        public static bool CanGiftToFriend(FBFriend friend)
        {
            return !GameServices.GetDB().GetBool("GiftSentToFriend_" + friend.Id);
        }

        public static int GetGiftCountFromFriend(FBFriend friend)
        {
            int giftCount = GameServices.GetDB().GetInt("GiftCountFromFriend_" + friend.Id);

            // Kept within 0..10 to match the per-friend cap in SaveReceivedGift.
            return Mathf.Clamp(giftCount, 0, 10);
        }

        public static void ControlAndDeleteRequest(GameRequest gameRequest)
        {
            foreach (RequestDetails rd in gameRequest.data)
            {
                // Only requests whose message matches the gift text exactly are counted. Other
                // requests are ignored.
                if (!string.IsNullOrEmpty(rd.message) && string.Equals(rd.message, CHEST_GIFT_MESSAGE))
                {
                    ControlDailyGiftCountAndSave(rd);
                }
            }
        }

        private static void ControlDailyGiftCountAndSave(RequestDetails gameRequest)
        {
            int currentCount = GameServices.GetDB().GetInt("GiftReceivedToday");

            // The daily counter goes up even when a gift is dropped. The tenth gift (count 9) is
            // saved and leaves 10; the eleventh is not saved and leaves 11.
            if (currentCount < 10)
            {
                SaveReceivedGift(gameRequest);
            }
            else
            {
                Debug.Log("[FB] Max Gift Receieved For Today. Not Saving.");
            }
            currentCount++;
            GameServices.GetDB().SetInt("GiftReceivedToday", currentCount);
            GameServices.GetFacebookService().UpdateGiftCountBadge();
        }

        private static void SaveReceivedGift(RequestDetails gameRequest)
        {
            Debug.Log("[FB] Saving gift from : " + gameRequest.from.name);
            int currentCount = GameServices.GetDB().GetInt("GiftCountFromFriend_" + gameRequest.from.id);

            // The per-friend cap works separately from the daily cap, so at 10 stored gifts a
            // friend's new gift is dropped.
            if (currentCount < 10)
            {
                GameServices.GetDB().SetInt("GiftCountFromFriend_" + gameRequest.from.id, ++currentCount);
                GameServices.GetDB().PersistData();
            }
        }

        private static void ClearFriendKeys()
        {
            // The keys are copied to a list first, so changing entries does not alter the
            // collection being looped over.
            var dbKeys = GameServices.GetDB().GetKeys().ToList();
            foreach (string entry in dbKeys)
            {
                if (entry != null && entry.StartsWith("GiftSentToFriend_"))
                {
                    // Flags are set to false rather than removed, so CanGiftToFriend reads them as
                    // "not sent".
                    GameServices.GetDB().SetBool(entry, false);
                }
            }
            GameServices.GetDB().PersistData();
        }

        private static void SetFacebookResetTimer()
        {
            // The next reset is now plus the seconds until the next midnight from Util, in the
            // same local-clock seconds that ControlIsDailyGiftDue compares against.
            long postTime = DateTimeExtensions.TotalSeconds(DateTime.Now) + (long)Util.GetTimeUntilNextMidnight().TotalSeconds;

            GameServices.GetDB().SetInt("GiftReceivedToday", 0);
            GameServices.GetDB().SetLong("GiftResetTime", postTime);
            GameServices.GetDB().PersistData();
        }
    }
}
