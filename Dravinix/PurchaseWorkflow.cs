/*
 * Runs one purchase of a resource. When ResHelper reports enough, the price is deducted and the
 * success callback runs. Otherwise the NeedMoreMoney pop page opens with the resource id, amount,
 * both callbacks and detail text, and takes over from there. The success callback is kept in a
 * field that is cleared after it fires, so each StartPurchase triggers it at most once.
 */
using System;
using UnityEngine;
using Dravinix;

public class PurchaseWorkflow : Singleton<PurchaseWorkflow>
{
    /// <summary>
    /// Only the latest handler is kept; a new StartPurchase overwrites an earlier one.
    /// </summary>
    Action onPurchaseSuccess;

    /// <summary>
    /// 执行购物流程
    /// </summary>
    /// <param name="price">物品价格</param>
    /// <param name="purchaseSuccessHandle">资源充足时执行的方法</param>
    /// <param name="tryDiamondFailHandle">资源不足钻石不足时执行的方法</param>
    public void StartPurchase(ResCost price, string str, Action purchaseSuccessHandle, Action tryDiamondFailHandle = null)
    {
        StartPurchase(price.CostType, price.CostValue, str, purchaseSuccessHandle, tryDiamondFailHandle);
    }

    /// <summary>
    /// 执行购物流程
    /// </summary>
    /// <param name="resId">资源类型</param>
    /// <param name="price">物品价格</param>
    /// <param name="purchaseSuccessHandle">资源充足时执行的方法</param>
    /// <param name="tryDiamondFailHandle">资源不足钻石不足时执行的方法</param>
    public void StartPurchase(string resId, int price, string str, Action purchaseSuccessHandle, Action tryDiamondFailHandle = null)
    {
        onPurchaseSuccess = purchaseSuccessHandle;

        var isEnough = ResHelper.IsResEnough(resId, price, false);

        if (isEnough)
        {
            // Deduction comes before the callback, so the handler already sees the reduced
            // balance.
            ResHelper.SubResAmount(resId, price);
            CallPurchaseSuccessHandle();
        }
        else
        {
            PageMgr.ShowPopPage("PopPage_NeedMoreMoney", PageParam.Hash(
                    "missingResId", resId,
                    "missingResAmt", price,
                    "handle", purchaseSuccessHandle,
                    "failHandle", tryDiamondFailHandle,
                    "detail", str
                ));
        }
    }

    void CallPurchaseSuccessHandle()
    {
        if (onPurchaseSuccess != null)
        {
            onPurchaseSuccess();
            onPurchaseSuccess = null;
        }
    }
}
