/*
 * Exposes the Audience Network SDK build string as a fixed static property.
 */
namespace AudienceNetwork
{
    public class SdkVersion
    {
        public static string Build 
        {
            get
            {
                return "4.26.0";
            }
        }
    }
}
