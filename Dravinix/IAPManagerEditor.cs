/*
 * Editor billing backend that always reports billing as supported and fills display prices from
 * the CN prices. It sends purchases straight to the server as InAppPurchase_Editor with the
 * channel id. Its verification callbacks do nothing.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class IAPManagerEditor : Singleton<IAPManagerEditor>, IIAP
{
    public bool BillingSupported()
    {
        return true;
    }

    public void RequestProductData(List<string> productIds)
    {
        DataMgrSingleton<IAPProductManager>.Inst.UpdateProductPriceCN();
    }

    public void PurchaseProduct(string productIdentifier, int quantity)
    {
        MonoSingleton<Client>.inst.Request("InAppPurchase_Editor", productIdentifier, MonoBehaviourSingleton<ChannelManager>.inst.GetChannelId());
    }


    #region IIAP implementation

    public void VerificationSuccess(string productId)
    {
    }

    public void VerificationFailed(string productId)
    {
    }



    #endregion
}
