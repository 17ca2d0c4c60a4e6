/*
 * Declares an internal ad view callback that takes only an int id.
 */
namespace AudienceNetwork
{
	internal delegate void FBAdViewBridgeExternalCallback(int uniqueId);
}
