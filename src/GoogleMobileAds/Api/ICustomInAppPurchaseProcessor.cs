namespace GoogleMobileAds.Api
{
    // The ICustomInAppPurchaseProcessor interface collects the two actions
    // processors can perform in response to a purchase: verifying and handling.
    // 
    // All user processing code should implement this interface, or subclass the
    // convenience OnInAppPurchaseFinishedEvent class. On platforms that support
    // InApp Billing you should then register your custom processing class using
    // MobileAds.InAppPurchaseManager.  On platforms that do not support InApp
    // Billing, your processor class will not be used.
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Receives each purchase, decides its outcome, and reports that outcome through the
        /// purchase's RecordResolution.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
