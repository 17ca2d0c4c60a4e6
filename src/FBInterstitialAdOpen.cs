using AudienceNetwork;
using UnityEngine;


/// <summary>
/// Loads once at Start and requests a new ad each time an impression is logged, so one is ready for
/// the next display.
/// </summary>
public class FBInterstitialAdOpen : MonoBehaviour
{
    private FBInterstitialAdOpen()
    {
    }


    /// <summary>
    /// 是否成功载入广告数据
    /// </summary>
    private bool isLoaded;

    private static FBInterstitialAdOpen _fbInterstitial;
    
    public static FBInterstitialAdOpen Intance;
    
    /// <summary>
    /// AudienceNetwork.InterstitialAd实例
    /// </summary>
    private InterstitialAd interstitialAd;

    private void Awake()
    {
        if (Intance == null)
        {
            Intance = this;
        }
        
    }

    private void Start()
    {
        LoadInterstitial();
    }


    /// <summary>
    /// 请求载入广告数据
    /// </summary>
    public void LoadInterstitial()
    {
        Debug.Log("Loading interstitial ad...");

        // Create the interstitial unit with the placement ID.
        this.interstitialAd = new InterstitialAd("YOUR_OPEN_INTERSTITIAL_PLACEMENT_ID");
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
            // The new request replaces interstitialAd, so later calls act on the fresh ad rather
            // than the one just shown.
            LoadInterstitial();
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
        // Unlike FBInterstitialAd, this does not check isLoaded. Any created ad gets Show, loaded
        // or not.
        if (interstitialAd!=null)
        {
            interstitialAd.Show();
        }
    }

    public void OnDestroy()
    {
        // Dispose of interstitial ad when the scene is destroyed
        if (interstitialAd != null)
        {
            interstitialAd.Dispose();
        }
    }
}
