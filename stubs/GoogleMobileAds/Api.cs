// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): ads never load (the failed-to-load
// event fires), and showing an unloaded ad does nothing. Only a test's own call (TestFill) may fill one.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder { public AdRequest Build() { return new AdRequest(); } }
    }
    public class AdFailedToLoadEventArgs : EventArgs { public string Message { get; set; } }
    public class CustomNativeEventArgs : EventArgs { }
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }
    public enum AdPosition { Center }

    public class InterstitialAd
    {
        /// <summary>Test hook: while set, an interstitial loads.</summary>
        public static bool TestFill;
        bool _loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }
        public void LoadAd(AdRequest request)
        {
            _loaded = TestFill;
            if (!_loaded && OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }
        public bool IsLoaded() { return _loaded; }
        public void Show() { }
        public void Destroy() { }
    }

    public class NativeExpressAdView
    {
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public NativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request)
        {
            if (OnAdFailedToLoad != null) OnAdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }
        public void Destroy() { }
    }
}
