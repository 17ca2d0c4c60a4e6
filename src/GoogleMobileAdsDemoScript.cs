using System;
using GoogleMobileAds.Api;
using SolitaireGame;
using UnityEngine;

/// <summary>
/// Google interstitial and native ads: loads them, shows the interstitial when it is loaded, and the
/// quit ad, after which the app ends.
/// </summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public static GoogleMobileAdsDemoScript Instance;
    public string InterstitialId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
    public string NativeId = "YOUR_NATIVE_AD_UNIT_ID";
    private InterstitialAd _interstitial;
    private NativeExpressAdView _nativeAd;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        RequestInterstitial();
        RequestNativeAd();
    }

    void RequestInterstitial()
    {
        if (_interstitial != null)
            _interstitial.Destroy();
        _interstitial = new InterstitialAd(InterstitialId);
        _interstitial.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) => Debug.Log("Interstitial failed to load: " + args.Message);
        _interstitial.OnAdClosed += (object sender, EventArgs args) => RequestInterstitial();
        _interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    void RequestNativeAd()
    {
        _nativeAd = new NativeExpressAdView(NativeId, AdSize.SmartBanner, AdPosition.Center);
        _nativeAd.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) => Debug.Log("Native ad failed to load: " + args.Message);
        _nativeAd.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Shows the interstitial when it is loaded and ads are on; otherwise asks for a new one.
    /// </summary>
    public void ShowInterstitial()
    {
        if (AppMain.Instance.UserData.isShowAd && _interstitial.IsLoaded())
        {
            AppMain.Instance.IsLookAdorFB = true;
            _interstitial.Show();
        }
        else
        {
            RequestInterstitial();
        }
    }

    /// <summary>
    /// The quit ad: AppMain ends the app when it comes back from it. Without a loaded ad the app
    /// quits at once.
    /// </summary>
    public void ShowInterQuit()
    {
        if (_interstitial.IsLoaded())
        {
            AppMain.Instance.isQuitAd = true;
            _interstitial.Show();
        }
        else
        {
            Application.Quit();
        }
    }

    public void DestoryNaticeAD()
    {
        if (_nativeAd != null)
        {
            _nativeAd.Destroy();
            _nativeAd = null;
        }
    }
}
