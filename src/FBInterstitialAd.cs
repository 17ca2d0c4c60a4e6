using AudienceNetwork;
using UnityEngine;
using System.Collections;
using SolitaireGame;


/// <summary>
/// Preloads one interstitial with up to maxLoadTime attempts spaced by loadInterval.
/// ShowInterstitial otherwise waits briefly behind a mask.
/// </summary>
public class FBInterstitialAd : MonoBehaviour
{
    private FBInterstitialAd()
    {
    }


    /// <summary>
    /// 是否成功载入广告数据
    /// </summary>
    private bool isLoaded;

    private static FBInterstitialAd _fbInterstitial;
    
    public static FBInterstitialAd Intance;
    
    /// <summary>
    /// AudienceNetwork.InterstitialAd实例
    /// </summary>
    private InterstitialAd interstitialAd;

    /// <summary>
    /// Cached so every retry yields on the same 15-second object instead of allocating a new one.
    /// </summary>
    private WaitForSeconds loadInterval = new WaitForSeconds(15);

    private int maxLoadTime = 5;

    private int loadTime;

    private float beginTime;
    private float maxWaitTime = 2;

    private void Awake()
    {
        // The first instance wins; later copies still run but are not reachable through Intance.
        if (Intance == null)
        {
            Intance = this;
        }
    }

    private void Start()
    {
        StartCoroutine(PreLoadInterstitial());
    }


    /// <summary>
    /// 请求载入广告数据
    /// </summary>
    public void LoadInterstitial()
    {
        Debug.Log("Loading interstitial ad...");

        // The previous ad is disposed, so its callbacks no longer reach this object.
        if (this.interstitialAd != null)
        {
            this.interstitialAd.Dispose();
        }

        // Create the interstitial unit with the placement ID.
        this.interstitialAd = new InterstitialAd("YOUR_INTERSTITIAL_PLACEMENT_ID");
        // Make sure to set the listener immediately.
        interstitialAd.Register(gameObject);

        // Set delegates to get notified on changes or when the user interacts with the ad.
        interstitialAd.InterstitialAdDidLoad = delegate ()
        {
            Debug.Log("Interstitial ad loaded.");
            isLoaded = true;
            Debug.Log("Ad loaded. Click show to present!");
        };
        interstitialAd.InterstitialAdDidFailWithError = delegate (string error)
        {
            Debug.Log("Interstitial ad failed to load with error: " + error);
            Debug.Log("Interstitial ad failed to load. Check console for details.");
        };
        interstitialAd.InterstitialAdWillLogImpression = delegate ()
        {
            Debug.Log("Interstitial ad logged impression.");
        };
        interstitialAd.InterstitialAdDidClick = delegate ()
        {
            Debug.Log("Interstitial ad clicked.");
        };

        // Initiate the request to load the ad.
        interstitialAd.LoadAd();
    }

    /// <summary>
    /// 载入并显示
    /// </summary>
    public void ShowInterstitial()
    {
        if (isLoaded)
        {
            interstitialAd.Show();
            // Cleared after showing, so the next ShowInterstitial requests a fresh ad.
            isLoaded = false;
            Debug.Log("");
        }
        else
        {
            StartCoroutine(TryLoadAndShow());
        }
    }

    public void OnDestroy()
    {
        // Dispose of interstitial ad when the scene is destroyed
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
        Debug.Log("FBInterstitialAd was destroyed!");
        LoadInterstitial();
    }

    private IEnumerator PreLoadInterstitial()
    {
        // Stops once an ad reports loaded or after 5 attempts. At 15 s apart, the fifth request
        // goes out about 60 s after Start.
        while (!(interstitialAd != null && isLoaded) && !(loadTime >= maxLoadTime))
        {
            LoadInterstitial();
            loadTime++;
            yield return loadInterval;
        }
    }

    private IEnumerator TryLoadAndShow()
    {
        
        Debug.Log("openMask");
        UIManager.Instance.OpenUI("UIMaskImage");
        beginTime = Time.time;
        LoadInterstitial();
        // Polls once per frame for at most maxWaitTime (2 s of Time.time). If nothing loads, no ad
        // is shown.
        while ((Time.time - beginTime) < maxWaitTime)
        {
            if (interstitialAd != null && isLoaded)
            {
                break;
            }
            yield return null;
        }
        Debug.Log("closeMask");
        // Closed before Show, so the mask never stays open whether or not the ad arrived.
        UIManager.Instance.CloseUI("UIMaskImage");
        if (interstitialAd != null && isLoaded)
        {
            Debug.Log("SHOW");
            interstitialAd.Show();
            isLoaded = false;
        }
    }
}
