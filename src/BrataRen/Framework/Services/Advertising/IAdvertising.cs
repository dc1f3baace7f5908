/*
 * Ad service contract covering banners, interstitials and rewarded videos, plus listeners typed by
 * AdEvent. Interstitial and rewarded ads each follow the same shape: a prepare call, loaded,
 * loading and can-show queries, and a show call, all keyed by a unit string. The analytics
 * provider reaches the ad service through RegisterProvider, which it inherits from
 * IHasOPDependency<IAnalytics>.
 */
using System;
using BrataRen.Framework.Services.Analytics;

namespace BrataRen.Framework.Services.Advertising
{
    public enum AdType
    {
        UNKOWN,
        BANNER,
        INTERSTITIAL,
        REWARDED_VIDEO
    }

    public enum AdDeviceType
    {
        MOBILE,
        TABLET,

    }

    public interface IAdvertising : IProvider, IHasOPDependency<IAnalytics>
    {
        bool IsBannerShown();
        void ShowBanner();

        void HideBanner();

        void SetBannerPosition(BannerPosition bannerPosition);

        void ShowInterstitial(string adUnitId, bool reloadAfterDismiss = false);

        void PrepareInterstitial(string adUnitId);

        bool IsInterstitialLoaded(string adUnitId);
        bool IsInterstitialLoading(string adUnitId);
        bool CanShowInterstitial(string adUnitId);

        void EnableRewardedVideo();

        void PrepareRewardedVideo(string adUnitId);
        void ShowRewardedVideo(string adUnitId, bool reloadAfterDismiss = false);

        bool IsRewardedVideoLoaded(string unitType);

        bool IsRewardedVideoLoading(string unitType);

        bool CanShowRewardedVideo(string unitType);
        void ResetListeners();

        /// <summary>
        /// singleFire defaults to false, so a listener stays registered across events unless the
        /// caller asks for a single firing.
        /// </summary>
        void AddListener(AdEvent eventType, Action<AdEvent, AdEventData> callBack, bool singleFire = false);

        void RemoveListener(AdEvent eventType, Action<AdEvent, AdEventData> callBack);

        void sendReward();
    }
}
