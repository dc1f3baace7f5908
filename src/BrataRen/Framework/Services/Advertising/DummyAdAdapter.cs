/*
 * Implements the advertising interface without any ad network. Every ad reports as ready and
 * loaded, and each show, hide or prepare call logs a message and synchronously fires the matching
 * ad events to registered callbacks, always with null event data. Callbacks live in two per-event
 * collections that ResetListeners creates and Start calls, so Start must run before AddListener or
 * any call that fires events. A firing runs the queued single-fire callbacks first, then the
 * persistent ones. Analytics providers offered through the dependency hook are only logged.
 */
using System;
using System.Collections.Generic;
using BrataRen.Bounzy;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Analytics;
using UnityEngine;

namespace BrataRen.Framework.Services.Advertising
{
    public class DummyAdAdapter : IAdvertising, IHasOPDependency<IAnalytics>
    {
        /// <summary>
        /// Persistent callbacks per event, invoked on every firing in the order they were added; a
        /// callback added twice is kept twice and invoked twice.
        /// </summary>
        Dictionary<AdEvent, List<Action<AdEvent, AdEventData>>> _listeners;
        /// <summary>
        /// Single-fire callbacks per event, dequeued and invoked once on the next firing of that
        /// event.
        /// </summary>
        Dictionary<AdEvent, Queue<Action<AdEvent, AdEventData>>> _oneTimeListeners;
        readonly string _prefix = "[DummyAdAdapter] ";

        /// <summary>
        /// Accepts any IComparable&lt;string&gt;, which string satisfies; concatenating it with the
        /// prefix turns the argument into text.
        /// </summary>
        void Log(IComparable<string> toPrint)
        {
            Debug.Log(_prefix + toPrint);
        }

        public void sendReward()
        {
        }

        public void Awake()
        {
        }

        public void Start()
        {
            ResetListeners();
        }

        public void Destroy()
        {
        }

        void OnAdSettingChange()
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
            return true;
        }

        /// <summary>
        /// Fires shown, dismissed and reward received in that order within this call, so a listener
        /// sees the reward after the dismissal; infoId and reloadAfterDismiss are not used.
        /// </summary>
        public void ShowRewardedVideo(string infoId, bool reloadAfterDismiss = false)
        {
            Log("Showing rewarded video!");
            FireListeners(AdEvent.REWARDED_SHOWN, null);
            FireListeners(AdEvent.REWARDED_DISMISSED, null);
            FireListeners(AdEvent.REWARDED_REWARD_RECEIVED, null);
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
            Log("Showing banner");
            FireListeners(AdEvent.BANNER_SHOWN, null);
        }

        public void HideBanner()
        {
            Log("Hiding banner");
            FireListeners(AdEvent.BANNER_DISMISSED, null);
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
            return true;
        }

        /// <summary>
        /// Fires shown and then dismissed at once; only PrepareInterstitial fires the loaded event.
        /// </summary>
        public void ShowInterstitial(string infoId, bool reloadAfterDismiss = false)
        {
            Log("Showing interstitial of type: " + infoId);
            FireListeners(AdEvent.INTERSTITIAL_SHOWN, null);
            FireListeners(AdEvent.INTERSTITIAL_DISMISSED, null);
        }

        public void PrepareInterstitial(string infoId)
        {
            Log("Preparing interstitial of type: " + infoId);
            FireListeners(AdEvent.INTERSTITIAL_LOADED, null);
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
            // Replaces both collections, which drops every registered callback, including
            // single-fire ones that have not fired yet.
            _listeners = new Dictionary<AdEvent, List<Action<AdEvent, AdEventData>>>();
            _oneTimeListeners = new Dictionary<AdEvent, Queue<Action<AdEvent, AdEventData>>>();

            // Creating an entry for every enum value up front lets AddListener and FireListeners
            // index the dictionaries directly without checking for a missing key.
            foreach (AdEvent k in Enum.GetValues(typeof(AdEvent)))
            {
                _listeners[k] = new List<Action<AdEvent, AdEventData>>();
                _oneTimeListeners[k] = new Queue<Action<AdEvent, AdEventData>>();
            }
        }

        public void AddListener(AdEvent eventType, Action<AdEvent, AdEventData> callBack, bool singleFire = false)
        {
            if (singleFire)
            {
                _oneTimeListeners[eventType].Enqueue(callBack);
            }
            else
            {
                _listeners[eventType].Add(callBack);
            }
        }

        /// <summary>
        /// Removes only the first matching persistent callback; a single-fire callback stays queued
        /// until its event fires.
        /// </summary>
        public void RemoveListener(AdEvent eventType, Action<AdEvent, AdEventData> callBack)
        {
            _listeners[eventType].Remove(callBack);
        }

        void FireListeners(AdEvent eventType, AdEventData eventData)
        {
            // Each callback is dequeued before it is invoked, so it runs at most once; for
            // example, two callbacks queued on BANNER_SHOWN both run on the first ShowBanner and
            // neither runs on the second.
            int pending = _oneTimeListeners[eventType].Count;
            while (pending-- > 0 && _oneTimeListeners[eventType].Count > 0)
            {
                Action<AdEvent, AdEventData> listener = _oneTimeListeners[eventType].Dequeue();
                listener.Invoke(eventType, eventData);
            }

            foreach (Action<AdEvent, AdEventData> listener in _listeners[eventType].ToArray())
            {
                listener.Invoke(eventType, eventData);
            }
        }

        /// <summary>
        /// The provider is not stored; this call only writes a log line.
        /// </summary>
        public void RegisterProvider(IAnalytics provider)
        {
            Debug.Log("[DummyAdAdapter] Analytics disabled for editor!");
        }
    }
}
