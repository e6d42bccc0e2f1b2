namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Represents an ad loader tied to a specific parent object.
    //
    // Internal ad loader clients are responsible for communicating directly with the underlying
    // native API in order to make requests and handle callbacks. They should also perform data
    // conversions when needed.
    internal interface IAdLoaderClient
    {
        // Raised when an ad load attempt failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when a custom native template ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Requests a new ad from the ad loader.
        void LoadAd(AdRequest request);
    }
    
}
