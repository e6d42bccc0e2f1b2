namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    // Represents a custom native ad tied to a specific parent object.
    //
    // Internal ad loader clients are responsible for communicating directly with the underlying
    // native API in order to make requests and handle callbacks. They should also perform data
    // conversions when needed.
    internal interface ICustomNativeTemplateClient
    {
        // The ID of the ad's template.
        string GetTemplateId();

        // Returns the image asset to which key maps as a byte array.
        byte[] GetImageByteArray(string key);

        // Returns list of available asset names in the CustomNativeTemplateAd.
        List<string> GetAvailableAssetNames();        

        // Returns the string to which key maps.
        string GetText(string key);

        // Performs a click action for the CustomNativeTemplateAd given an assetName.
        void PerformClick(string assetName);

        // Records an impression with the Google Mobile Ads SDK on behalf of the
        // native custom template ad.
        void RecordImpression();
    }
}
