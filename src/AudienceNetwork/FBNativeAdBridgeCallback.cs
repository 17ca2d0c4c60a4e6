/*
 * Declares a public, parameterless callback type for native ad bridge events.
 */
namespace AudienceNetwork
{
	public delegate void FBNativeAdBridgeCallback();
}
