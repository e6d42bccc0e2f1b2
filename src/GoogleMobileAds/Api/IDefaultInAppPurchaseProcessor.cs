namespace GoogleMobileAds.Api
{
    // The IDefaultInAppPurchaseProcessor offers the three default actions the
    // SDK's default IAP processor may perform in response to a purchase:
    // verifying, handling and finishing.
    public interface IDefaultInAppPurchaseProcessor
    {
        // Processes a completed InApp purchase. ProcessCompletedInAppPurchase will
        // be called when a purchase has occurred and the Default Processor has
        // verified the purchase by confirming the purchase's item in its white-
        // list of valid products.
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        // Returns whether a product is valid in the application.  Only called if
        // this application has been registered for In App purchases.
        bool IsValidPurchase(string sku);

        // Gets the public key string used for verification. This key is
        // required only when using InAppBilling v2 on Android. This value will be
        // ignored on all platforms other than Android or when using InAppBilliing
        // v3.
        string AndroidPublicKey { get; }
    }
}
