/*
 * Holds AliPay merchant settings as static strings and relays payment results: each public
 * callback on AliPayManager logs the result string, then raises the matching static event only
 * when a handler is subscribed.
 */
using UnityEngine;
using System;

public class AliPayConfig  
{
    public static string partnerId = "YOUR_ALIPAY_PARTNER_ID";					// 合作商户ID。用签约支付宝账号登录ms.alipay.com后，在账户信息页面获取。

    public static string sellerId = "seller@shop.example";			// 签约支付宝账号-邮箱。

    public static string notifyUrl = "http://203.0.113.10/AliPay/notify_url.php";
}

public class AliPayManager : MonoBehaviour
{
    /// <summary>
    /// These events are static, so handlers stay attached regardless of any manager instance's
    /// lifetime.
    /// </summary>
    public static event Action<string> PaySuccessEvent;
    public static event Action<string> PayNowPayingEvent;
    public static event Action<string> PayFailEvent;

    public void PaySuccess(string result) 
    {
        Debug.Log("PaySuccess : " + result);

        if (PaySuccessEvent != null)
            PaySuccessEvent(result);
    }

    public void PayNowPaying(string result)
    {
        Debug.Log("PayNowPaying : " + result);
        if (PayNowPayingEvent != null)
            PayNowPayingEvent(result);
    }

    public void PayFail(string result)
    {
        Debug.Log("PayFail : " + result);
        if (PayFailEvent != null)
            PayFailEvent(result);
    }
}
