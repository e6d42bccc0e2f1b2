namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Represents an ad loader tied to a specific parent object.
    //
    // Internal ad loader clients are responsible for communicating directly with the underlying
    // native API in order to make requests and handle callbacks. They should also perform data
    // conversions when needed.
    internal interface INativeExpressAdClient
    {
        // Raised when an ad is loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad fails to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when the ad is opening in-app.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad is closing, returning to the APPLICATION.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the click destination is opening out of app.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a native express ad view.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Calling this method results in an ad request being made.
        void LoadAd(AdRequest request);

        // Show the native express ad view.
        void ShowNativeExpressAdView();

        // Hide the native express ad view.
        void HideNativeExpressAdView();

        // Destroys the native express ad view.
        void DestroyNativeExpressAdView();
    }
}
