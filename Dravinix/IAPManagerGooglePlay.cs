/*
 * Google Play billing backend built on the Prime31 GoogleIAB plugin. Awake subscribes to the
 * plugin's events and starts the service. Once billing is available, it queries inventory for
 * every configured product id, copies store prices into IAPProductManager and resends still-owned
 * purchases to the server. A purchase goes from PurchaseProduct to the store, then
 * PurchaseSucceededEvent forwards the receipt and signature to the server. A later
 * VerificationSuccess consumes the product. Release removes the handlers and unbinds the service.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class IAPManagerGooglePlay : MonoSingleton<IAPManagerGooglePlay>, IIAP {

	/// <summary>
	/// Becomes true only after an inventory query succeeds, not when billingSupportedEvent fires,
	/// so BillingSupported reports false until prices have been fetched.
	/// </summary>
	private bool billingSupported = false;

	void Awake()
	{
		// Kept across scene loads so the plugin's events always have a live receiver.
		DontDestroyOnLoad( gameObject );

		GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
		GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
		GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += ConsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += ConsumePurchaseFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += PurchaseCompleteAwaitingVerificationEvent;
		GoogleIAB.setAutoVerifySignatures( true );
		// enables/disables logging from both the GoogleIABPlugin and GoogleIAB. The user would set these to false for release
		GoogleIAB.enableLogging( false );
		// Handlers are attached before init so its result events reach them.
		GoogleIAB.init( PlatformToolsBinding.GetGoogleKey() );
	}

    public bool BillingSupported()
    {
        return billingSupported;
    }

    /// <summary>
    /// Empty: on this platform product data is requested from BillingSupportedEvent instead.
    /// </summary>
    public void RequestProductData(List<string> productIds)
    {

    }

    void BillingSupportedEvent()
	{
		MyDebug.Debug.Log( "BillingSupportedEvent" );
        MyDebug.Debug.Log(MiniJSON.Json.Serialize(DataMgrSingleton<IAPProductManager>.Inst.allProductIds));
		// Queries every id IAPProductManager loaded; if its config has not loaded yet the list is
		// empty.
		GoogleIAB.queryInventory( DataMgrSingleton<IAPProductManager>.Inst.allProductIds.ToArray() );
	}

	void BillingNotSupportedEvent( string error )
	{
		MyDebug.Debug.LogError( "BillingNotSupportedEvent :" + error );
		billingSupported = false;
	}

	void QueryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		MyDebug.Debug.Log( "QueryInventorySucceededEvent : " + MiniJSON.Json.Serialize( purchases ) + "\n" + MiniJSON.Json.Serialize( skus ) );
		billingSupported = true;

		foreach( GoogleSkuInfo skuInfo in skus )
		{
			DataMgrSingleton<IAPProductManager>.Inst.UpdateProductPrice( skuInfo.productId, skuInfo.price );
		}

		// Purchases still in the Purchased state were never consumed, so they are sent to the
		// server again through PurchaseSucceededEvent; ids absent from the current config are
		// skipped.
		foreach( GooglePurchase purchase in purchases )
		{
			if( purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased )
			{
				MyDebug.Debug.Log( "Purchased : " + purchase.productId );
				if( DataMgrSingleton<IAPProductManager>.Inst.ContainProduct( purchase.productId ) )
				{
					PurchaseSucceededEvent( purchase );
				}
			}
		}
	}

	void QueryInventoryFailedEvent( string error )
	{
		billingSupported = false;
		MyDebug.Debug.LogError( "QueryInventoryFailedEvent :" + error );
	}

	#region IIAP implementation

	public void PurchaseProduct (string productIdentifier, int quantity = 1)
	{
		// quantity is unused; Identifys.UserId is handed to the plugin along with the product id.
		GoogleIAB.purchaseProduct( productIdentifier, Identifys.UserId);
	}

	void PurchaseSucceededEvent( GooglePurchase purchase )
	{
		MyDebug.Debug.Log( "PurchaseSucceededEvent : " + purchase );
		MyDebug.Debug.Log( "PurchaseSucceededEvent : " + purchase.originalJson );
		MyDebug.Debug.Log( "PurchaseSucceededEvent : " + purchase.signature );
		// The server gets the raw purchase JSON, its signature and the channel id; the product
		// stays unconsumed until VerificationSuccess is called for it.
		MonoSingleton<Client>.inst.Request("InAppPurchase_GooglePlay", purchase.originalJson, purchase.signature, MonoBehaviourSingleton<ChannelManager>.inst.GetChannelId());
	}

	void PurchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		// Only logs; no server request is made from this event.
		MyDebug.Debug.Log( "PurchaseCompleteAwaitingVerificationEvent : " + purchaseData );
		MyDebug.Debug.Log( "PurchaseCompleteAwaitingVerificationEvent : " + signature );
	}

	public void VerificationSuccess(string productId)
	{
		MyDebug.Debug.Log( "VerificationSuccess : " + productId  );
		// Consuming lets the product be bought again and keeps it out of later inventory results,
		// which would otherwise resend it to the server.
		GoogleIAB.consumeProduct( productId );
	}

	public void VerificationFailed(string productId)
	{
	}

	void PurchaseFailedEvent( string error, int respon )
	{
        // Hides the MaskPage and shows a failure dialog; respon is the plugin's response code and
        // is only logged.
        MonoSingleton<PageController>.inst.HidePage("MaskPage");
        ConfirmDialogPage.Show("PurchaseFailed", "PurchaseFailed");
		MyDebug.Debug.LogError( "PurchaseFailedEvent : " + error + " respon : " + respon );
    }

	void ConsumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		MyDebug.Debug.Log( "ConsumePurchaseSucceededEvent : " + purchase.productId );
	}

	void ConsumePurchaseFailedEvent( string error )
	{
		MyDebug.Debug.LogError( "ConsumePurchaseFailedEvent : " + error );
	}

	public override void Release()
	{
		// Mirrors Awake: every handler added there is removed here before the service is unbound.
		GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
		GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
		GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= ConsumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= ConsumePurchaseFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= PurchaseCompleteAwaitingVerificationEvent;
        
        GoogleIAB.unbindService();
	}

	#endregion
}
