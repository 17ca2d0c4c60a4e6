/*
 * Declares a client contract with one method, Initialize, taking an app id string.
 */
namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}
