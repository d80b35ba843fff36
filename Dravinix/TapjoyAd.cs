/*
 * Implements a PointWallAd on the Tapjoy SDK for one placement named in AdParams. Awake subscribes
 * to the SDK's static connect and placement events, keeps the object across scene loads and reads
 * the parameters. Start connects, and only a successful connect sets the user ID and currency
 * multiplier and creates and requests the placement. Until then PlayAd and RequestAd do nothing,
 * and IsAdAvailable reports false. Content-ready and dismiss events both raise
 * OnAdAvailabilityChange, so listeners can query IsAdAvailable again.
 */
using UnityEngine;
using TapjoyUnity;

public sealed class TapjoyAd : PointWallAd
{
    TapjoyParam _tapjoyParam;
    TJPlacement _placement = null;

    void Awake()
    {
        // These events are static and the handlers do not filter by placement, so they react to
        // every placement's callbacks.
        Tapjoy.OnConnectSuccess += HandleConnectSuccess;
        Tapjoy.OnConnectFailure += HandleConnectFailure;

        TJPlacement.OnContentReady += HandlePlacementContentReady;
        TJPlacement.OnContentDismiss += HandlePlacementDismiss;
        TJPlacement.OnRequestFailure += OnRequestFailure;
        DontDestroyOnLoad(gameObject);
        // The parameters must be read here, before Start, because Start and every handler use
        // _tapjoyParam.
        this._tapjoyParam = AdParams.GetParams().TapjoyParam;
    }

    // Use this for initialization
    void Start()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the native binding is installed before any other Tapjoy call.
            TapjoyUnity.Internal.ApiBindingAndroid.Install();
        }    
        Tapjoy.SetDebugEnabled(_tapjoyParam.EnableLog);
        Tapjoy.Connect(_tapjoyParam.SdkKey);
    }

    void HandleConnectSuccess()
    {
        Debug.Log("Connect Success");

        Tapjoy.SetUserID(UserId);
        Tapjoy.SetCurrencyMultiplier(_tapjoyParam.Multiplier);

        this._placement = TJPlacement.CreatePlacement(_tapjoyParam.PlacementId);

        _placement.RequestContent();
    }

    public override void PlayAd()
    {
        if (Tapjoy.IsConnected)
        {
            if (_placement != null)
            {
                if (_placement.IsContentReady())
                {
                    // The user ID and multiplier are set again just before showing, so any change
                    // to UserId since connecting is applied.
                    Tapjoy.SetUserID(UserId);
                    Tapjoy.SetCurrencyMultiplier(_tapjoyParam.Multiplier);
                    _placement.ShowContent();
                }
                else if (_tapjoyParam.EnableLog)
                {
                    Debug.LogError("placement is not ready");
                }
            }
            else if (_tapjoyParam.EnableLog)
            {
                Debug.LogError("placement is null");
            }
        }
        else if (_tapjoyParam.EnableLog)
        {
            Debug.LogError("not connected");
        }
    }

    public override bool IsAdAvailable()
    {
        if (!Tapjoy.IsConnected)
        {
            return false;
        }
        // A connected SDK without a placement yet, as before the connect callback runs, still
        // counts as unavailable.
        return _placement != null && _placement.IsContentReady();
    }

    public override void RequestAd()
    {
        if (Tapjoy.IsConnected && _placement != null)
        {
            // A request needs the placement created by a successful connect; without one it is
            // dropped without logging.
            _placement.RequestContent();
        }
    }

    void HandleConnectFailure()
    {
        if (_tapjoyParam.EnableLog)
        {
            Debug.Log("Connect failure");
        }
    }

    void OnRequestFailure(TJPlacement placement, string error)
    {
        if (_tapjoyParam.EnableLog)
        {
            Debug.Log("OnRequestFailure : " + placement.GetName() + " " + error);
        }
    }

    void HandlePlacementContentReady(TJPlacement placement)
    {
        if (_tapjoyParam.EnableLog)
        {
            Debug.LogFormat("HandlePlacementContentReady {0} IsContentReady : {1}", placement.GetName(), placement.IsContentReady());
        }
        if (OnAdAvailabilityChange != null)
        {
            // Listeners should call IsAdAvailable, since this callback fires both when content
            // arrives and after it is dismissed.
            OnAdAvailabilityChange();
        }
    }

    void HandlePlacementDismiss(TJPlacement placement)
    {
        if (_tapjoyParam.EnableLog)
        {
            Debug.LogFormat("HandlePlacementDismiss: {0} IsContentReady : {1}", placement.GetName(), placement.IsContentReady());
        }
        if (OnAdAvailabilityChange != null)
        {
            OnAdAvailabilityChange();
        }
    }

    private void OnDestroy()
    {
        // The handlers must be removed because the events are static and would otherwise keep
        // calling this destroyed component.
        Tapjoy.OnConnectSuccess -= HandleConnectSuccess;
        Tapjoy.OnConnectFailure -= HandleConnectFailure;

        TJPlacement.OnContentReady -= HandlePlacementContentReady;
        TJPlacement.OnContentDismiss -= HandlePlacementDismiss;
        TJPlacement.OnRequestFailure -= OnRequestFailure;
    }
}
