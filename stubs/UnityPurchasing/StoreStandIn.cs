// Stand-in for Unity IAP (Unity's billing service): the stand-in store's own settings. Whoever sets
// up the store fills the price list; only a test turns on approved purchases.

using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public static class StoreStandIn
    {
        private static readonly Dictionary<string, string> prices = new Dictionary<string, string>();

        /// <summary>
        /// False (the default): every purchase is declined. A test may set it true so that
        /// purchases are approved and reach the listener's ProcessPurchase.
        /// </summary>
        public static bool approvePurchases;

        /// <summary>
        /// The price the store reports for a product; read when the store is initialized.
        /// </summary>
        public static void SetPrice(string productId, string localizedPriceString)
        {
            prices[productId] = localizedPriceString;
        }

        /// <summary>
        /// Clears the price list and declines purchases again.
        /// </summary>
        public static void Reset()
        {
            prices.Clear();
            approvePurchases = false;
        }

        internal static string GetPrice(string productId)
        {
            string price;
            return productId != null && prices.TryGetValue(productId, out price) ? price : string.Empty;
        }
    }
}
