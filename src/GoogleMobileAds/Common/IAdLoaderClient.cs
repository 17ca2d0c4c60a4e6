using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// An ad loader client interface.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Subscribe to both events before calling LoadAd, because a handler added later misses
        /// events already raised.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads the ad loader.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
