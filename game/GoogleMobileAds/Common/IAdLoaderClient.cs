#if UNITY_ANDROID

using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for an AdLoader object.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Ad event fired when an AdLoader failed receiving an ad.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Ad event fired when a CustomNativeAd template ad is loaded by an AdLoader.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
#endif
