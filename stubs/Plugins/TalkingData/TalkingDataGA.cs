// Stand-in for the TalkingData game analytics SDK: every call is written to the log instead of being sent.
using System.Collections.Generic;
using UnityEngine;

public static class TalkingDataGA
{
    public static void OnStart(string appId, string channelId)
    {
        Debug.Log("TalkingData start: " + appId + " " + channelId);
    }

    /// <summary>
    /// Empty, so this stub's own Debug.Log lines still appear after it is called.
    /// </summary>
    public static void SetVerboseLogDisabled() { }

    public static void OnEvent(string actionId, Dictionary<string, object> parameters)
    {
        Debug.Log("TalkingData event: " + actionId + " " + MiniJSON.Json.Serialize(parameters));
    }
}

public class TDGAAccount
{
    private readonly string _accountId;

    private TDGAAccount(string accountId)
    {
        _accountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("TalkingData account: " + accountId);
        return new TDGAAccount(accountId);
    }

    public void SetAccountName(string accountName)
    {
        Debug.Log("TalkingData account " + _accountId + " name: " + accountName);
    }

    public void SetLevel(int level)
    {
        Debug.Log("TalkingData account " + _accountId + " level: " + level);
    }
}

public static class TDGAVirtualCurrency
{
    public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
    {
        Debug.Log("TalkingData charge request: " + orderId + " " + iapId + " " + currencyAmount + " " + currencyType + " " + virtualCurrencyAmount + " " + paymentType);
    }

    public static void OnChargeSuccess(string orderId)
    {
        Debug.Log("TalkingData charge success: " + orderId);
    }
}

public static class TDGAItem
{
    public static void OnPurchase(string item, int itemNumber, double priceInVirtualCurrency)
    {
        Debug.Log("TalkingData purchase: " + item + " x" + itemNumber + " " + priceInVirtualCurrency);
    }
}

public static class TDGAMission
{
    public static void OnBegin(string missionId)
    {
        Debug.Log("TalkingData mission begin: " + missionId);
    }

    public static void OnCompleted(string missionId)
    {
        Debug.Log("TalkingData mission completed: " + missionId);
    }
}
