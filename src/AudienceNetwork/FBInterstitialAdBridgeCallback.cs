/*
 * Declares a public, parameterless callback type for interstitial bridge events.
 */
namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeCallback();
}
