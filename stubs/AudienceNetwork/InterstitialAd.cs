// Stand-in for the Audience Network SDK's interstitial: an ad never loads (the failure callback fires),
// and showing an unloaded ad does nothing. Only a test's own call (TestFill) may fill one.
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd : System.IDisposable
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick;
        /// <summary>Test hook: while set, an ad loads.</summary>
        public static bool TestFill;
        readonly string _placementId;
        bool _loaded;

        public InterstitialAd(string placementId) { _placementId = placementId; }
        public void Register(GameObject gameObject) { }
        public void LoadAd()
        {
            _loaded = TestFill;
            if (_loaded && InterstitialAdDidLoad != null) InterstitialAdDidLoad();
            if (!_loaded && InterstitialAdDidFailWithError != null) InterstitialAdDidFailWithError("No fill");
        }
        public bool Show() { return _loaded; }
        public void Dispose() { }
    }
}
