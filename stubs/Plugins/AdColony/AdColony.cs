// Stand-in for the legacy AdColony SDK (global AdColony, AdColonyAd): no ad network is reached, so no video is ever available.
using System;
using UnityEngine;

public static class AdColony
{
    public delegate void AdAvailabilityChangeDelegate(bool available, string zoneId);
    public delegate void V4VCResultDelegate(bool success, string name, int amount);
    public delegate void VideoFinishedWithInfoDelegate(AdColonyAd ad);

    public static event AdAvailabilityChangeDelegate OnAdAvailabilityChange;
    public static event V4VCResultDelegate OnV4VCResult;
    public static event VideoFinishedWithInfoDelegate OnVideoFinishedWithInfo;

    public static void SetCustomID(string customId) { }

    public static void Configure(string appVersion, string appId, params string[] zoneIds) { }

    public static bool IsV4VCAvailable(string zoneId)
    {
        return false;
    }

    public static bool ShowV4VC(bool popup, string zoneId)
    {
        Debug.Log("AdColony: no video available in zone " + zoneId);
        return false;
    }
}

public class AdColonyAd
{
    public string toString()
    {
        return ToString();
    }
}
