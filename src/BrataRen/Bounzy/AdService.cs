/*
 * Wraps the shared ad system for the game's interstitial, rewarded-video and banner placements,
 * and keeps ad-free players away from the interstitial and banner calls. Start subscribes to the
 * rewarded-loaded and reward-received events and Destroy removes the same handlers, so events
 * reach this object only between those two calls. ShowRewardedVideo stores a caller's callback in
 * showCallback. The callback runs at most once, either when the reward event arrives or through
 * showVideoResult, and is then cleared. Show calls fall back to preparing an ad when none can be
 * shown yet.
 */
using WelneVia;
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Advertising;
using System;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class AdService : IAdProvider, IProvider
    {
        /// <summary>
        /// Pending reward callback for the rewarded video being shown. A second ShowRewardedVideo
        /// before the reward arrives replaces it.
        /// </summary>
        private Action showCallback;

        public AdService() {

        }

        public void Awake()
        {

        }

        public void Start()
        {
            GameServices.GetAds().AddListener(AdEvent.REWARDED_LOADED, HandleOnVideoLoaded);
            GameServices.GetAds().AddListener(AdEvent.REWARDED_REWARD_RECEIVED, HandleOnRewardedReceived);
        }

        public void Destroy()
        {
            GameServices.GetAds().RemoveListener(AdEvent.REWARDED_LOADED, HandleOnVideoLoaded);
            GameServices.GetAds().RemoveListener(AdEvent.REWARDED_REWARD_RECEIVED, HandleOnRewardedReceived);
        }

        private bool IsAdFreeUser()
        {
            // A player is ad-free when ads are switched off for them or they have made a purchase.
            // Either condition alone is enough.
            return !PlayerUtils.CanSeeAds() || PlayerUtils.DidIAP();
        }

        public bool CanShowInterstitial()
        {
            if (IsAdFreeUser())
                return false;

            return GameServices.GetAds().CanShowInterstitial("INTERSTITIAL");
        }

        public bool CanShowRewardedVideo()
        {
            // Unlike interstitials and banners, rewarded videos are not gated by IsAdFreeUser.
            return GameServices.GetAds().CanShowRewardedVideo("REWARDED_VID");
        }

        public void PrepareInterstitial()
        {
            if (IsAdFreeUser())
                return;

            // Requests a load only when the placement is neither loaded nor already loading, so
            // repeated calls never queue duplicate requests.
            if (!GameServices.GetAds().IsInterstitialLoaded("INTERSTITIAL") && !GameServices.GetAds().IsInterstitialLoading("INTERSTITIAL"))
            {
                GameServices.GetAds().PrepareInterstitial("INTERSTITIAL");
            }
        }

        public void PrepareRewardedVideo()
        {
            if (!GameServices.GetAds().IsRewardedVideoLoaded("REWARDED_VID") && !GameServices.GetAds().IsRewardedVideoLoading("REWARDED_VID"))
            {
                GameServices.GetAds().PrepareRewardedVideo("REWARDED_VID");
            }
        }

        public void ShowInterstitial()
        {
            if (!IsAdFreeUser())
            {
                if (CanShowInterstitial())
                {
                    GameServices.GetAds().ShowInterstitial("INTERSTITIAL", true);
                }
                else
                {
                    // No interstitial is ready, so a load starts now and a later call can show it.
                    PrepareInterstitial();
                }
            }
        }

        public void ShowRewardedVideo(Action callback = null)
        {
            if (CanShowRewardedVideo())
            {
                // Stored before the show call so the reward event can find it.
                showCallback = callback;
				GameServices.GetAds().ShowRewardedVideo("REWARDED_VID", true);
                // The rewarded-status UI is refreshed right after showing, because the ad just
                // used may leave none available.
                UiUtils.UpdateRewardedStatus(GameServices.GetAdManager().CanShowRewardedVideo());
            }
            else
            {
                PrepareRewardedVideo();
            }
        }

        public void ShowBanner()
        {
            if (IsAdFreeUser())
                return;

			GameServices.GetAds().ShowBanner();
        }

        public void showVideoResult() {
            // Clearing the callback after it runs means a later reward event finds nothing and
            // does not fire it a second time.
            if(showCallback != null){
                showCallback();
                showCallback = null;
            }
        }

        public void HideBanner()
        {
            GameServices.GetAds().HideBanner();
        }

        public bool IsBannerShown()
        {
			return GameServices.GetAds().IsBannerShown();
        }

        public void SetBannerPosition(BannerPosition bannerPosition)
        {
            GameServices.GetAds().SetBannerPosition(bannerPosition);
        }

        private void HandleOnVideoLoaded(AdEvent arg1, AdEventData arg2)
        {
            UiUtils.UpdateRewardedStatus(GameServices.GetAdManager().CanShowRewardedVideo());
        }

        /// <summary>
        /// Runs the pending callback once and clears it, so it fires a single time whichever path
        /// arrives first.
        /// </summary>
        private void HandleOnRewardedReceived(AdEvent arg1, AdEventData arg2)
        {
            WelneViaHelper.callPlatformFunc("log", "adservice HandleOnRewardedReceived");
            if (showCallback != null)
            {
                WelneViaHelper.callPlatformFunc("log", "adservice showCallback != null");
                showCallback();
                showCallback = null;
            }
        }
    }
}
