/*
 * Advertising contract for rewarded videos, interstitials and a positioned banner. Each
 * full-screen ad has prepare, can-show and show calls, and a rewarded video reports back through a
 * callback.
 */
using BrataRen.Framework.Services;
using BrataRen.Framework.Services.Advertising;
using System;

public interface IAdProvider : IProvider
{
    void PrepareRewardedVideo();

    bool CanShowRewardedVideo();

    void ShowRewardedVideo(Action callback);

    void PrepareInterstitial();

    bool CanShowInterstitial();

    void ShowInterstitial();

    void ShowBanner();

    void HideBanner();

    bool IsBannerShown();

    void SetBannerPosition(BannerPosition bannerPosition);

    void showVideoResult();
}
