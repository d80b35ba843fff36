// Stand-in for Prime31's Google Play billing plug-in (GoogleIAB): no store is reached, so billing answers "not available" and nothing is bought.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class GoogleIAB
    {
        private const string Unavailable = "Billing is not available";
        /// <summary>
        /// 3 is Google Play billing's BILLING_UNAVAILABLE response code, passed to
        /// purchaseFailedEvent with the message.
        /// </summary>
        private const int BillingUnavailable = 3;

        public static void enableLogging(bool shouldEnable) { }

        public static void setAutoVerifySignatures(bool shouldVerify) { }

        public static void init(string publicKey, string extra = null)
        {
            SdkCallbacks.Post(() => GoogleIABManager.billingNotSupportedEvent?.Invoke(Unavailable));
        }

        public static void unbindService() { }

        public static void queryInventory(string[] skus)
        {
            SdkCallbacks.Post(() => GoogleIABManager.queryInventoryFailedEvent?.Invoke(Unavailable));
        }

        public static void purchaseProduct(string sku, string developerPayload, string extra = null)
        {
            Debug.Log("GoogleIAB purchase refused: " + sku);
            SdkCallbacks.Post(() => GoogleIABManager.purchaseFailedEvent?.Invoke(Unavailable, BillingUnavailable));
        }

        public static void consumeProduct(string sku)
        {
            SdkCallbacks.Post(() => GoogleIABManager.consumePurchaseFailedEvent?.Invoke(Unavailable));
        }
    }

    // The billing events the game listens to.
    public static class GoogleIABManager
    {
        public static System.Action billingSupportedEvent;
        public static System.Action<string> billingNotSupportedEvent;
        public static System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
        public static System.Action<string> queryInventoryFailedEvent;
        public static System.Action<string, string> purchaseCompleteAwaitingVerificationEvent;
        public static System.Action<GooglePurchase> purchaseSucceededEvent;
        public static System.Action<string, int> purchaseFailedEvent;
        public static System.Action<GooglePurchase> consumePurchaseSucceededEvent;
        public static System.Action<string> consumePurchaseFailedEvent;
    }

    public class GooglePurchase
    {
        public enum GooglePurchaseState { Purchased }

        public string orderId;
        public string productId;
        public GooglePurchaseState purchaseState;
        public string originalJson;
        public string signature;
    }

    public class GoogleSkuInfo
    {
        public string productId;
        public string price;
    }
}
