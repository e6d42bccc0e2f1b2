namespace GoogleMobileAds.Api
{
    // Represents an in-app purchase.
    public interface IInAppPurchaseResult
    {
        string ProductId { get; }
        /// <summary>
        /// Call when processing of this purchase is complete.
        /// </summary>
        void FinishPurchase();
    }
}
