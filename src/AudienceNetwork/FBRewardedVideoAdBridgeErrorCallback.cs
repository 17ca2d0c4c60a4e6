/*
 * Declares a public rewarded video callback that receives one error string.
 */
namespace AudienceNetwork
{
	public delegate void FBRewardedVideoAdBridgeErrorCallback(string error);
}
