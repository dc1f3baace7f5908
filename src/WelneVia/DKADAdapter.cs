/*
 * Adapts the game's advertising interface to platform ad calls. Show and hide requests go through
 * WelneViaHelper.callPlatformFunc, and outcomes are announced to subscribers by AdEvent. Start
 * must run first, because it builds the listener tables that AddListener, RemoveListener and
 * FireListeners index into. Rewarded videos go through WelneViaSDKManager, whose completion
 * callback raises the reward event only when the video was watched. Banner and interstitial
 * display are skipped once PlayerUtils.DidIAP() reports a purchase, and the readiness queries
 * return fixed answers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrataRen.Bounzy;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Advertising;
using BrataRen.Framework.Services.Analytics;
using UnityEngine;

namespace WelneVia
{
    public class DKADAdapter : IAdvertising, IProvider, IHasOPDependency<IAnalytics>
    {
        /// <summary>
        /// Persistent subscribers per event; they stay until RemoveListener or ResetListeners drops
        /// them.
        /// </summary>
        private Dictionary<AdEvent, List<Action<AdEvent, AdEventData>>> _listeners;
        /// <summary>
        /// Subscribers added with singleFire; each runs on the next firing of its event and is then
        /// dropped.
        /// </summary>
        private Dictionary<AdEvent, Queue<Action<AdEvent, AdEventData>>> _oneTimeListeners;

        private readonly string _prefix = "[DKADAdapter] ";
        
        public DKADAdapter()
        {
        }

        /// <summary>
        /// Fires with null data, so handlers of REWARDED_REWARD_RECEIVED must not dereference the
        /// data argument.
        /// </summary>
        public void sendReward()
        {
            FireListeners(AdEvent.REWARDED_REWARD_RECEIVED, null);
        }

        private void Log(IComparable<string> toPrint)
        {
            Debug.Log(_prefix + toPrint);
        }
        public void Awake()
        {
        }

        public void Start()
        {
            // Rebuilding the tables here discards anything registered before Start; until this
            // runs both fields are null and any listener call throws.
            ResetListeners();

            WelneViaHelper.callPlatformFunc("ad", "init");
        }

        public void Destroy()
        {
        }

        private void OnAdSettingChange()
        {
        }

        public void EnableRewardedVideo()
        {
            Log("Enabling rewarded video!");
        }

        public void PrepareRewardedVideo(string infoId)
        {
            Log("Preparing rewarded video!");
        }

        public bool CanShowRewardedVideo(string infoId)
        {
            // Always true for any infoId, so callers go straight to ShowRewardedVideo.
            return true;
        }

        public void ShowRewardedVideo(string infoId, bool reloadAfterDismiss = false)
        {
            // REWARDED_SHOWN fires before the platform is asked to play, so it marks the request,
            // not the playback.
            FireListeners(AdEvent.REWARDED_SHOWN, null);
            OutLog.LogError("====>>Call AD Function");
            WelneViaHelper.callPlatformFunc("ad", "video");
            // The reward event follows only if the SDK reports watched as true; a false result
            // fires nothing.
            WelneViaSDKManager.instance.ShowVideoAd(watched => { if (watched) sendReward(); });
        }

        public bool IsRewardedVideoLoaded(string infoId)
        {
            return true;
        }

        public bool IsRewardedVideoLoading(string infoId)
        {
            return false;
        }

        public void ShowBanner()
        {
            // After a purchase this returns without firing BANNER_SHOWN, so listeners waiting on
            // it are not called.
            if (PlayerUtils.DidIAP()) return;
            Log("Showing banner");
            WelneViaHelper.callPlatformFunc("ad", "banner");
            FireListeners(AdEvent.BANNER_SHOWN, AdEventData.CreateCompletedEventData());
        }

        public void HideBanner()
        {
            Log("Hiding banner");
            // Hiding is not gated on purchases, so BANNER_DISMISSED fires on every call.
            WelneViaHelper.callPlatformFunc("ad", "hidebanner");
            FireListeners(AdEvent.BANNER_DISMISSED, AdEventData.CreateCompletedEventData());
        }

        public bool IsBannerShown()
        {
            return true;
        }

        public void SetBannerPosition(BannerPosition bannerPosition)
        {
            Log("Banner position is set to: " + bannerPosition);
        }

        public bool CanShowInterstitial(string infoId)
        {
            if (PlayerUtils.DidIAP()) return false;
            return true;
        }

        public void ShowInterstitial(string infoId, bool reloadAfterDismiss = false)
        {
            if (PlayerUtils.DidIAP()) return;
            Log("Showing interstitial of type: " + infoId);
            WelneViaHelper.callPlatformFunc("ad", "interstitial");
            FireListeners(AdEvent.INTERSTITIAL_SHOWN, AdEventData.CreateCompletedEventData());
        }

        public void PrepareInterstitial(string infoId)
        {
            Log("Preparing interstitial of type: " + infoId);
            // Nothing is loaded here; INTERSTITIAL_LOADED fires at once with completed data.
            FireListeners(AdEvent.INTERSTITIAL_LOADED, AdEventData.CreateCompletedEventData());
        }

        public bool IsInterstitialLoaded(string infoId)
        {
            return true;
        }

        public bool IsInterstitialLoading(string infoId)
        {
            return false;
        }

        public void ResetListeners()
        {
            _listeners = new Dictionary<AdEvent, List<Action<AdEvent, AdEventData>>>();
            _oneTimeListeners = new Dictionary<AdEvent, Queue<Action<AdEvent, AdEventData>>>();

            // Every AdEvent value gets an empty entry, so lookups by any event never miss a key.
            var enumValues = Enum.GetValues(typeof(AdEvent));
            foreach (AdEvent adEvent in enumValues)
            {
                _listeners[adEvent] = new List<Action<AdEvent, AdEventData>>();
                _oneTimeListeners[adEvent] = new Queue<Action<AdEvent, AdEventData>>();
            }
        }

        public void AddListener(AdEvent eventType, Action<AdEvent, AdEventData> callBack, bool singleFire = false)
        {
            Log("add listener " + eventType);
            if (singleFire)
            {
                _oneTimeListeners[eventType].Enqueue(callBack);
            }
            else
            {
                _listeners[eventType].Add(callBack);
            }
        }

        public void RemoveListener(AdEvent eventType, Action<AdEvent, AdEventData> callBack)
        {
            Log("remove listener " + eventType);
            // Only persistent listeners are removed; a callback queued with singleFire still runs
            // on its next event.
            _listeners[eventType].Remove(callBack);
        }

        void FireListeners(AdEvent eventType, AdEventData eventData)
        {
            // The one-time queue is copied and cleared before any callback runs. A callback that
            // re-registers itself with singleFire is therefore kept for the next firing instead of
            // being lost or run again now.
            var onceCallbacks = _oneTimeListeners[eventType].ToArray();
            _oneTimeListeners[eventType].Clear();

            foreach (var onceCallback in onceCallbacks)
            {
                onceCallback(eventType, eventData);
            }

            // Iterating a copy lets callbacks add or remove listeners for this event without
            // breaking the loop; one-time callbacks always run before persistent ones.
            foreach (var callback in _listeners[eventType].ToArray())
            {
                callback(eventType, eventData);
            }
        }

        public void RegisterProvider(IAnalytics provider)
        {
            // The given provider is not stored; the call only logs.
            Debug.Log("[DummyAdAdapter] Analytics disabled for editor!");
        }
    }
}
