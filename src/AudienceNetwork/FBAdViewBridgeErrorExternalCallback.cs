/*
 * Declares an internal ad view error callback taking an int id and message.
 */
namespace AudienceNetwork
{
	internal delegate void FBAdViewBridgeErrorExternalCallback(int uniqueId, string error);
}
