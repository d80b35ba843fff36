/*
 * Google Play billing backend built on the Prime31 GoogleIAB plugin. Awake subscribes to the
 * plugin's events and starts billing; RequestProductData only stores product ids, which the
 * billing-supported callback then sends as an inventory query. A successful query updates
 * configured prices, replays owned purchases to the server, and only then marks billing as
 * supported. Purchase progress is reported through IAPManager.Inst.IAPPurchaseState.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using Dravinix;
using Prime31;
using GameFramework;

public class IAPGooglePlay : AbstractIAP
{
    private bool _billingSupported;

    private List<string> _allProductIds;
    private List<GoogleSkuInfo> _skus;

    // Use this for initialization

    public void Awake()
    {
        // lets game run through to restart
        DontDestroyOnLoad(this.gameObject);

        // The nine handlers added here are removed one for one in OnDestroy; a handler added here
        // must also be removed there, or the static events keep a reference to a destroyed object.
        GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
        GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
        GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerificationEvent;
        GoogleIAB.setAutoVerifySignatures(true);
        GoogleIAB.enableLogging(false);
        GoogleIAB.init(GooglePublicKey.PublicKey, null);
    }

    public override bool BillingSupported()
    {
        // True only after an inventory query succeeds; the billing-supported callback does not set
        // it, so purchases stay blocked until prices have loaded.
        return _billingSupported;
    }

    public override void RequestProductData(List<string> productIds)
    {
        // Only stores the ids. They must be set before billingSupportedEvent arrives, because that
        // handler is the only place that queries inventory, and it sends nothing while the list is
        // null.
        _allProductIds = productIds;
    }

    private void BillingSupportedEvent()
    {
        if (_allProductIds != null)
            GoogleIAB.queryInventory(_allProductIds.ToArray());
    }

    private void BillingNotSupportedEvent(string error)
    {
        Dravinix.Debugger.Log("BillingNotSupportedEvent :" + error);
        _billingSupported = false;
    }

    private void QueryInventorySucceededEvent(
        List<GooglePurchase> purchases,
        List<GoogleSkuInfo> skus)
    {
        Dravinix.Debugger.LogForever("QueryInventorySucceededEvent : " + Json.Serialize(purchases) + "\n" + Json.Serialize(skus));
        _skus = skus;

        foreach (var sku in skus)
        {
            // Writes the store's price text for each returned SKU into the product config.
            CfgDataCollection.GetIAPProductCfgData(true).UpdateProductPrice(sku.productId, sku.price);
        }

        foreach (var purchase in purchases)
        {
            // Owned purchases that are in the Purchased state and were requested are sent to the
            // server again through PurchaseSucceededEvent. _allProductIds is non-null here because
            // the query is only issued once it is set.
            if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
            {
                Dravinix.Debugger.Log("Purchased : " + purchase.productId);
                if (_allProductIds.Contains(purchase.productId))
                {
                    PurchaseSucceededEvent(purchase);
                }
            }
        }

        _billingSupported = true;
    }


    private void QueryInventoryFailedEvent(string error)
    {
        _billingSupported = false;
        Dravinix.Debugger.Log("QueryInventoryFailedEvent :" + error);
    }

    public override void PurchaseProduct(string productIdentifier, int quantity = 1)
    {
        // quantity is not used. The user id and an empty string go along with the product id, and
        // the state is marked started after the purchase flow is launched.
        GoogleIAB.purchaseProduct(productIdentifier, Identifys.UserId, string.Empty);
        IAPManager.Inst.IAPPurchaseState = IAPPurchaseState.PurchaseStarted;
    }

    private void PurchaseSucceededEvent(GooglePurchase purchase)
    {
        Dravinix.Debugger.LogForever("PurchaseSucceededEvent : " + purchase);
        Dravinix.Debugger.LogForever("PurchaseSucceededEvent : " + purchase.originalJson);
        Dravinix.Debugger.LogForever("PurchaseSucceededEvent : " + purchase.signature);
        IAPManager.Inst.IAPPurchaseState = IAPPurchaseState.PurchaseSuccessful;

        // Sends the channel, product id, original purchase JSON, signature and order id to the
        // server. The empty continuation leaves the reply unhandled here, and this class makes no
        // consume call.
        var task = Client.Request("InAppPurchase_GooglePlay", GameConfig.ChannelId, purchase.productId, purchase.originalJson, purchase.signature, purchase.orderId);
        task.ContinueWith((t) => { });
    }

    private static void PurchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
    {
        Dravinix.Debugger.LogForever("PurchaseCompleteAwaitingVerificationEvent : " + purchaseData);
        Dravinix.Debugger.LogForever("PurchaseCompleteAwaitingVerificationEvent : " + signature);
    }

    private static void PurchaseFailedEvent(string error, int respon)
    {
        IAPManager.Inst.IAPPurchaseState = IAPPurchaseState.PurchaseFailed;
        Dravinix.Debugger.Log("PurchaseFailedEvent : " + error + " respon : " + respon);
    }

    private static void ConsumePurchaseSucceededEvent(GooglePurchase purchase)
    {
        Dravinix.Debugger.Log("ConsumePurchaseSucceededEvent : " + purchase.productId);
    }

    private static void ConsumePurchaseFailedEvent(string error)
    {
        Dravinix.Debugger.Log("ConsumePurchaseFailedEvent : " + error);
    }


    public override void FinishPurchase()
    {
        // no need for Android
    }

    void OnDestroy()
    {
        // Remove event handlers
        GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
        GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
        GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
        GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
        GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
        GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
        GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
        GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= PurchaseCompleteAwaitingVerificationEvent;
        // Releases the plugin's billing service connection after every handler is detached.
        GoogleIAB.unbindService();
    }
}
