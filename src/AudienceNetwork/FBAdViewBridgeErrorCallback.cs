/*
 * Declares a public ad view callback that receives one error string.
 */
namespace AudienceNetwork
{
	public delegate void FBAdViewBridgeErrorCallback(string error);
}
