// Stand-in for the Chartboost SDK: no ad network is reached, so no interstitial is ever cached.
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        public static void CreateWithAppId(string appId, string appSignature) { }

        public static bool hasInterstitial(CBLocation location)
        {
            return false;
        }

        public static void cacheInterstitial(CBLocation location) { }

        public static void showInterstitial(CBLocation location)
        {
            Debug.Log("Chartboost: no interstitial available");
        }
    }
}
