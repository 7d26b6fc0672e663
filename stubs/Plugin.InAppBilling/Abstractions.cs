// Stand-in for Plugin.InAppBilling.Abstractions: the store's purchase, product and error types.
using System;

namespace Plugin.InAppBilling.Abstractions
{
    /// <summary>
    /// Only InAppPurchase here; the real plugin's ItemType also has Subscription.
    /// </summary>
    public enum ItemType { InAppPurchase }

    public enum PurchaseState { Purchased }

    public enum PurchaseError { UserCancelled, AlreadyOwned }

    public class InAppBillingPurchase
    {
        public string Id { get; set; }
        public string ProductId { get; set; }
        public PurchaseState State { get; set; }
    }

    public class InAppBillingProduct
    {
        public string LocalizedPrice { get; set; }
    }

    public class InAppBillingPurchaseException : Exception
    {
        public PurchaseError PurchaseError { get; }

        public InAppBillingPurchaseException(PurchaseError error) : base(error.ToString()) => PurchaseError = error;
    }
}
