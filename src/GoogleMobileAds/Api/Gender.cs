namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Used to specify the gender of the user for ad targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown comes first, so it is the default value of Gender.
        /// </summary>
        Unknown,
        Male,
        Female
    }
}
