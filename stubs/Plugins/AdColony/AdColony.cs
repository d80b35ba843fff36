// Stand-in for the AdColony SDK, legacy (global AdColony, AdColonyAd) and newer (Ads, InterstitialAd ...,
// nested here because a namespace AdColony can't stand beside the class): no ad network is reached, so no ad is ever available.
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

    public enum AdOrientationType { AdColonyOrientationPortrait, AdColonyOrientationLandscape, AdColonyOrientationAll }

    public class AppOptions
    {
        public bool DisableLogging;
        public AdOrientationType AdOrientation;
        public string UserId;
    }

    public class AdOptions
    {
        public bool ShowPrePopup;
        public bool ShowPostPopup;
    }

    public class InterstitialAd
    {
        public string ZoneId;
        public bool Expired;
    }

    // No interstitial is ever delivered, so OnRequestInterstitial and OnExpiring never fire.
    public static class Ads
    {
        public static event Action<InterstitialAd> OnRequestInterstitial;
        public static event Action<InterstitialAd> OnExpiring;

        public static void Configure(string appId, AppOptions options, string[] zoneIds) { }

        public static void RequestInterstitialAd(string zoneId, AdOptions options)
        {
            Debug.Log("AdColony: no interstitial available in zone " + zoneId);
        }

        public static void ShowAd(InterstitialAd ad) { }
    }
}

public class AdColonyAd
{
    public string toString()
    {
        return ToString();
    }
}
