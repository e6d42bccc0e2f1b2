namespace GoogleMobileAds.Api
{
    // Special annotation-type for field and function return values to indicate
    // the client's resolution value.
    public enum PurchaseResolutionType 
    {
        // Indicates the client has finished processing a purchase and it has
        // resulted in a complicated state for which item service has no category. An
        // example of such a category is attempting to reverse a transaction for
        // which the client has given away an non-consumable electronic good. The
        // client must at least reclaim the good and "punish" the consumer in some
        // manner. In some cases such as Cupcake (1.5) the client may need to call
        // finish to indicate to the system that the purchase was accepted but result
        // in a failure state for payment.
        Failure = 0,

        // Indicates the client has finished processing a purchase and it was
        // successfully resulted in a satisfied state.
        Success = 1,

        // Indicates the client has aborted processing a purchase for some reasong.
        // The client's terms of service may allow for this. Accepted, Cancelled,
        // RefundedScam, RefundedOther and InvalidProduct are accepted serverside
        // according to past interactions when the order
        // was in the state: CHARGED or PENDING_CHARGE
        Cancelled = 2,

        // Indicates we cannot accept this purchase because its product id does not
        // match what the DefaultInAppPurchaseProcessor has record for the purchase
        // item's string id. This value should only be concidered when the
        // processor's actions result in DEFAULT.
        InvalidProduct = 3
    }
}
