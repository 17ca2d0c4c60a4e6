/*
 * Declares a public, parameterless callback type for rewarded video bridge events.
 */
namespace AudienceNetwork
{
	public delegate void FBRewardedVideoAdBridgeCallback();
}
