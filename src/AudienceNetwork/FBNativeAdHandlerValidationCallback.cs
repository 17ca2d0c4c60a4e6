/*
 * Declares a public native ad validation callback that reports a bool success.
 */
namespace AudienceNetwork
{
	public delegate void FBNativeAdHandlerValidationCallback(bool success);
}
