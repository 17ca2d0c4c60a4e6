/*
 * Declares a public interstitial callback that receives one error string.
 */
namespace AudienceNetwork
{
	public delegate void FBInterstitialAdBridgeErrorCallback(string error);
}
