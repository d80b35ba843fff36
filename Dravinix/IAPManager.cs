/*
 * Single entry point for in-app purchases: it lazily creates an "IAP" GameObject carrying
 * IAPGooglePlay, forwards product requests and purchases to it, and holds the shared purchase
 * state that the backend updates. GetIAPState folds the enable flag, initialization and billing
 * support into one value.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using Dravinix;
using GA;
using Common;

public class IAPManager : Singleton<IAPManager>
{
    public AbstractIAP IAP;

    public IAPPurchaseState IAPPurchaseState = IAPPurchaseState.PurchaseEnd;

    public bool IAPEnable = true;

    void InitIAP()
    {
        // Creates a backend only while none exists. GetIAPState and the verification calls never
        // call this, so they see no backend until a product request or a purchase has run.
        if (IAP != null) return;

        var go = new GameObject("IAP");
        IAP = go.AddComponent<IAPGooglePlay>();
    }

    public void RequestProductData(List<string> productIds)
    {
        InitIAP();
        if (IAP != null)
        {
            IAP.RequestProductData(productIds);
        }
        else
        {
            UnityEngine.Debug.LogWarning("iap plugin not integrated");
        }
    }

    public void PurchaseProduct(string productIdentifier, int quantity = 1)
    {
        // Checks run in order: connectivity, then the enable flag, then billing support. Each
        // stops with its own page or tip before analytics are logged and the purchase starts.
        if (!Utility.InternetReachabe)
        {
            VelviVo.PageHepler.ShowDisconnectPage();
            return;
        }

        if (!IAPEnable)
        {
            TipsMar.Inst.Create("IAPDisable", TipsType.Common);
            return;
        }

        InitIAP();
        if (IAP != null)
        {
            if (IAP.BillingSupported())
            {
                Debug.Log("productIdentifier : " + productIdentifier);
                GameAnalysis.PurchaseIAP(productIdentifier);
                IAP.PurchaseProduct(productIdentifier, quantity);
            }
            else
            {
                TipsMar.Inst.Create("IAPNotSupported", TipsType.Common);
            }
        }
        else
        {
            UnityEngine.Debug.LogWarning("iap plugin not integrated");
        }
    }

    /// <summary>
    /// The server's answer on a purchase sent through the older server queue: a verified one is
    /// finished in the store, a refused one ends as failed.
    /// </summary>
    public void VerificationSuccess(string productId)
    {
        // With the IAPGooglePlay backend FinishPurchase does nothing, so a verified purchase
        // changes no state here.
        if (IAP != null)
            IAP.FinishPurchase();
    }

    public void VerificationFailed(string productId)
    {
        IAPPurchaseState = IAPPurchaseState.PurchaseFailed;
    }

    public IAPState GetIAPState()
    {
        if (!IAPEnable)
            return IAPState.Disabled;
        if (IAP != null)
        {
            if (IAP.BillingSupported() == false)
                return IAPState.NotSupported;
        }
        else
            return IAPState.UnInit;
        return IAPState.Normal;
    }
}
