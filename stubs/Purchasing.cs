// Stand-in for Unity IAP (UnityEngine.Purchasing): no store here. It answers a second of game time after
// the purchase, unpaid, so every purchase fails; only a test's own call to Approve makes the next
// purchase of a product complete.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PaymentDeclined }

    public class Product
    {
        public readonly string id;
        public Product(string id) => this.id = id;
    }

    public static class Store
    {
        static readonly HashSet<string> approved = new HashSet<string>();
        public static void Approve(string productId) => approved.Add(productId);

        /// <summary>What a buy button does: it asks the store and, as its dialog takes a moment, hands the answer to its handlers a second later.</summary>
        public static void Purchase(string productId, Action<Product> onComplete, Action<Product, PurchaseFailureReason> onFailed) => Engine.After(1, () =>
        {
            var product = new Product(productId);
            if (approved.Remove(productId)) { Console.WriteLine($"[store] {productId}: paid"); onComplete(product); return; }
            Console.WriteLine($"[store] {productId}: not paid");
            onFailed(product, PurchaseFailureReason.PaymentDeclined);
        });
    }
}
