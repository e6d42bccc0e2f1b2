namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Various native ad types supported by the Mobile Ads SDK. Not all ad loaders
    /// support all ad types.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Template ad types offered by Ad Manager.
        /// </summary>
        CustomTemplate,
    }
}
