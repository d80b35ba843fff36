/*
 * Handles purchases with no store involved: billing always counts as supported, product requests
 * do nothing, and a purchase goes straight to the server while moving IAPManager's shared purchase
 * state from started to end.
 */
using System.Collections.Generic;
using GameFramework;
using Dravinix;

public class IAPEditor : AbstractIAP
{
    private void Awake()
    {
        // Kept across scene loads so the back end that IAPManager holds stays alive.
        DontDestroyOnLoad(gameObject);
    }

    public override bool BillingSupported()
    {
        // Always true, so IAPManager's support check never blocks a purchase here.
        return true;
    }

    public override void RequestProductData(List<string> productIds)
    {
    }

    public override void PurchaseProduct(string productIdentifier, int quantity)
    {
        IAPManager.Inst.IAPPurchaseState = IAPPurchaseState.PurchaseStarted;
        // The state returns to PurchaseEnd whatever the server answers; only a successful result
        // raises OnPurchaseSuccess.
        Client.Request("InAppPurchase_Editor", GameConfig.ChannelId, productIdentifier).ContinueWith(t =>
        {
            IAPManager.Inst.IAPPurchaseState = IAPPurchaseState.PurchaseEnd;
            if (t.Result.Success)
            {
                Dravinix.Debugger.Log("PurchaseSuccess");
                if (OnPurchaseSuccess != null)
                    OnPurchaseSuccess(productIdentifier, productIdentifier, true);
            }
        });
    }

    public override void FinishPurchase()
    {
        // no need for Editor
    }
}
