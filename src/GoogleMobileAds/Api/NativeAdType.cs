/*
 * Declares a native ad type enum with a single value, CustomTemplate.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType {
       CustomTemplate
    }
}
