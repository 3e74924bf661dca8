// Stand-in for the app store's billing service: one call that buys a product. It answers unpaid;
// only a test's own call (Store.paid, visible to tests/ alone) makes it answer paid.
using UnityEngine;

namespace Billing
{
    public static class Store
    {
        internal static bool paid;

        /// <summary>Asks the store to buy the product; true when it was paid.</summary>
        public static bool Buy(string product)
        {
            Debug.Log("store: " + product + (paid ? " paid" : " not paid"));
            return paid;
        }
    }
}
