// Stand-in for Plugin.InAppBilling's CrossInAppBilling (the phone's store). It answers unpaid: no
// purchase goes through and nothing is owned, unless a test's own call recorded a purchase.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Plugin.InAppBilling.Abstractions;

namespace Plugin.InAppBilling
{
    public class CrossInAppBilling
    {
        static readonly List<InAppBillingPurchase> owned = new List<InAppBillingPurchase>();

        public static CrossInAppBilling Current { get; } = new CrossInAppBilling();

        /// <summary>
        /// For a test's own call only (no app code, setting or device command calls it): records, in
        /// memory, that the store's user owns this product. Null forgets every recorded purchase.
        /// </summary>
        public static void RecordPurchaseForTest(string productId)
        {
            lock (owned)
            {
                if (productId == null) owned.Clear();
                else owned.Add(new InAppBillingPurchase { ProductId = productId, State = PurchaseState.Purchased, Id = "GPA.test." + (owned.Count + 1) });
            }
        }

        public Task<bool> ConnectAsync(ItemType itemType = ItemType.InAppPurchase) => Task.FromResult(true);

        public Task DisconnectAsync() => Task.CompletedTask;

        /// <summary>The user does not pay: null, the purchase did not go through; an owned product throws AlreadyOwned.</summary>
        public Task<InAppBillingPurchase> PurchaseAsync(string productId, ItemType itemType, string verifyPurchase)
        {
            lock (owned)
                if (owned.Any(p => p.ProductId == productId))
                    throw new InAppBillingPurchaseException(PurchaseError.AlreadyOwned);
            return Task.FromResult<InAppBillingPurchase>(null);
        }

        public Task<IEnumerable<InAppBillingPurchase>> GetPurchasesAsync(ItemType itemType)
        {
            lock (owned) return Task.FromResult<IEnumerable<InAppBillingPurchase>>(owned.ToList());
        }

        /// <summary>The store's listing: every product asked for, at the phone's local price.</summary>
        public Task<IEnumerable<InAppBillingProduct>> GetProductInfoAsync(ItemType itemType, params string[] productIds)
        {
            return Task.FromResult(productIds.Select(id => new InAppBillingProduct { LocalizedPrice = "$1.99" }));
        }
    }
}
