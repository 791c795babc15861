// Stand-in for the Google Play store reached through Unity Purchasing: products are registered with their own price text; a purchase
// answers unpaid (it fails with a reason) unless a test has called PayNextPurchase, which pays the next purchase only.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ProductUnavailable
    }

    public static class BillingStore
    {
        private static readonly Dictionary<string, ProductMetadata> products = new Dictionary<string, ProductMetadata>();
        private static bool payNext;

        /// <summary>Every purchase asked for, as "sku paid" or "sku failed Reason".</summary>
        public static readonly List<string> Purchases = new List<string>();

        public static void AddProduct(string productId, string localizedPriceString)
        {
            products[productId] = new ProductMetadata(localizedPriceString);
        }

        /// <summary>A new dictionary on every call, product id to metadata.</summary>
        public static Dictionary<string, ProductMetadata> GetProductMetadata()
        {
            return new Dictionary<string, ProductMetadata>(products);
        }

        /// <summary>Only a test calls this: the next purchase of a registered product is paid.</summary>
        public static void PayNextPurchase()
        {
            payNext = true;
        }

        public static void Purchase(string productId, Action<string> onPaid, Action<string, PurchaseFailureReason> onFailed)
        {
            if (!products.ContainsKey(productId))
            {
                Fail(productId, PurchaseFailureReason.ProductUnavailable, onFailed);
            }
            else if (!payNext)
            {
                Fail(productId, PurchaseFailureReason.PurchasingUnavailable, onFailed);
            }
            else
            {
                payNext = false;
                Record(productId + " paid");
                onPaid(productId);
            }
        }

        private static void Fail(string productId, PurchaseFailureReason reason, Action<string, PurchaseFailureReason> onFailed)
        {
            Record(productId + " failed " + reason);
            onFailed(productId, reason);
        }

        private static void Record(string line)
        {
            Purchases.Add(line);
            Console.WriteLine("[Billing] " + line);
        }
    }
}
