/*
 * Declares a public native ad callback that receives one error string.
 */
namespace AudienceNetwork
{
	public delegate void FBNativeAdBridgeErrorCallback(string error);
}
