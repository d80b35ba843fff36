// Stand-in for the Tapjoy SDK (TapjoyUnity): no ad network is reached, so connecting fails and no placement content is ever ready.
using System;

namespace TapjoyUnity
{
    public static class Tapjoy
    {
        public static event Action OnConnectSuccess;
        public static event Action OnConnectFailure;

        public static bool IsConnected { get { return false; } }

        public static void SetDebugEnabled(bool enable) { }

        public static void Connect(string sdkKey)
        {
            SdkCallbacks.Post(() => OnConnectFailure?.Invoke());
        }

        public static void SetUserID(string userId) { }

        public static void SetCurrencyMultiplier(float multiplier) { }
    }

    public class TJPlacement
    {
        public static event Action<TJPlacement> OnContentReady;
        public static event Action<TJPlacement> OnContentDismiss;
        public static event Action<TJPlacement, string> OnRequestFailure;

        private string _name;

        public static TJPlacement CreatePlacement(string placementName)
        {
            return new TJPlacement { _name = placementName };
        }

        public void RequestContent()
        {
            SdkCallbacks.Post(() => OnRequestFailure?.Invoke(this, "Ads are not available"));
        }

        public bool IsContentReady()
        {
            return false;
        }

        public void ShowContent() { }

        public string GetName()
        {
            return _name;
        }
    }
}

namespace TapjoyUnity.Internal
{
    // Hooks the Android half of the SDK in; there is none here.
    public static class ApiBindingAndroid
    {
        public static void Install() { }
    }
}
