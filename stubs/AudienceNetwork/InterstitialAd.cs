// Stand-in for the Audience Network SDK's interstitial: an ad never loads (the failure callback fires),
// and showing an unloaded ad does nothing.
using UnityEngine;

namespace AudienceNetwork
{
    public class InterstitialAd : System.IDisposable
    {
        public FBInterstitialAdBridgeCallback InterstitialAdDidLoad;
        public FBInterstitialAdBridgeErrorCallback InterstitialAdDidFailWithError;
        public FBInterstitialAdBridgeCallback InterstitialAdWillLogImpression;
        public FBInterstitialAdBridgeCallback InterstitialAdDidClick;

        public InterstitialAd(string placementId) { }
        public void Register(GameObject gameObject) { }
        public void LoadAd()
        {
            if (InterstitialAdDidFailWithError != null) InterstitialAdDidFailWithError("No fill");
        }
        public bool Show() { return false; }
        public void Dispose() { }
    }
}
