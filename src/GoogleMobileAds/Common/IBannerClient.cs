namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Represents a banner ad tied to a specific parent object.
    //
    // Internal banner clients are responsible for communicating directly with the underlying native
    // API in order to make requests and handle callbacks. They should also perform data conversions
    // when needed.
    internal interface IBannerClient
    {
        // Raised when an ad is loaded into the banner view.
        event EventHandler<EventArgs> OnAdLoaded;

        // Raised when an ad fails to load into the banner view.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when the ad is opening in-app.
        event EventHandler<EventArgs> OnAdOpening;

        // Raised when the ad is closing, returning to the APPLICATION.
        event EventHandler<EventArgs> OnAdClosed;

        // Raised when the click destination is opening out of app.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner ad view.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Calling this method results in an ad request being made. The ad request will be sent
        // using the ad size passed to the constructor. Calling LoadAd before the previous
        // ad request completed will result in the previous ad request being cancelled.
        void LoadAd(AdRequest request);

        // Show the banner ad view.
        void ShowBannerView();

        // Hide the banner ad view.
        void HideBannerView();

        // Destorys the banner ad view.
        void DestroyBannerView();
    }
}
