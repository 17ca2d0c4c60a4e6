/*
 * Declares an internal contract with two string setters: test device and URL prefix.
 */
namespace AudienceNetwork
{
	internal interface IAdSettingsBridge
	{
		void addTestDevice(string deviceID);

		void setUrlPrefix(string urlPrefix);
	}
}
