using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface for the NativeExpressAdView client.
    public interface INativeExpressAdClient
    {
        // Called when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when an ad is clicked.
        event EventHandler<EventArgs> OnAdOpening;

        // Called when the user returned from the app after an ad click.
        event EventHandler<EventArgs> OnAdClosed;

        // Called when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a NativeExpress ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Overload that places the view at explicit x and y instead of a preset AdPosition.
        /// Implementations must provide both overloads. This interface does not fix the unit of x
        /// and y.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows a NativeExpress ad view.
        void ShowNativeExpressAdView();

        // Hides a NativeExpress ad view.
        void HideNativeExpressAdView();

        // Destroys a NativeExpress ad view.
        void DestroyNativeExpressAdView();
    }
}
