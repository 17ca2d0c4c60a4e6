using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    // Interface for the Interstitial client.
    public interface IInterstitialClient
    {
        // Called when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when an Interstitial ad is opening.
        event EventHandler<EventArgs> OnAdOpening;

        // Called when the user is about to return to the app after tapping on an ad.
        event EventHandler<EventArgs> OnAdClosed;

        // Called when an ad leaves the application (i.e., to go to the browser).
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates an Interstitial ad with an ad unit ID; a valid ad unit ID is required to make an ad request.
        void CreateInterstitialAd(string adUnitId);

        // Loads an interstitial ad.
        void LoadAd(AdRequest request);

        // Returns whether an interstitial ad has loaded.
        bool IsLoaded();

        // Shows an interstitial ad if one has been loaded.
        void ShowInterstitial();

        // Destroys the interstitial ad.
        void DestroyInterstitial();
    }
}
