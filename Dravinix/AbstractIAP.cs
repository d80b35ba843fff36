/*
 * Abstract store backend that IAPManager drives: a subclass reports billing support, stores
 * product ids, starts purchases and finishes verified ones.
 */
#define TalkingData

using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractIAP : MonoBehaviour, IIAP
{
    public Action<string, string, bool> OnPurchaseSuccess;

    public abstract bool BillingSupported();

    public abstract void PurchaseProduct(string productIdentifier, int quantity);

    public abstract void RequestProductData(List<string> productIds);

    public abstract void FinishPurchase();
}
