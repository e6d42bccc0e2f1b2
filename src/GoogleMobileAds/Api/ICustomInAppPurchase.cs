namespace GoogleMobileAds.Api 
{
    // The ICustomInAppPurchase interface gives the user processing functionality
    // the purchased product and a way to record the purchase's resolution.
    public interface ICustomInAppPurchase 
    {
        /// <summary>
        /// Identifies the purchased product that the resolution recorded below applies to.
        /// </summary>
        string ProductId { get; }

        // Records the client's resolution for this purchase. The resolution
        // indicates what state the app should be in as a result of this purchase;
        // e.g. possessing a gift, refunding a scam, etc.
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
