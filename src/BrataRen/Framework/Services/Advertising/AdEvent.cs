/*
 * The ad events an IAdvertising adapter reports to its listeners.
 */
namespace BrataRen.Framework.Services.Advertising
{
    public enum AdEvent
    {
        REWARDED_LOADED,
        REWARDED_SHOWN,
        REWARDED_DISMISSED,
        REWARDED_REWARD_RECEIVED,
        INTERSTITIAL_LOADED,
        INTERSTITIAL_SHOWN,
        INTERSTITIAL_DISMISSED,
        BANNER_SHOWN,
        BANNER_DISMISSED
    }
}
