namespace GoogleMobileAds.Api
{
    // Gender of the user, passed along with an ad request.
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so a default Gender value reads as Unknown.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
