/*
 * Wraps a single Tapjoy offer-wall placement in a singleton component. Init connects once; the
 * connect-success handler then sets the user ID and currency multiplier, creates the placement and
 * requests its content. The content-ready and dismiss callbacks raise onAdAvailabilityChange so
 * listeners can re-read PointsWallAvailable, which is true only while TapjoyVisible is set and the
 * placement has content ready. SDK callbacks are hooked in OnEnable and unhooked in OnDisable, and
 * dismissals and failed requests start new content requests.
 */
using UnityEngine;
using Dravinix;

using TapjoyUnity;

using TapjoyUnity.Internal;

using MyDebug;

using Debug = MyDebug.Debug;



#region public class PointsWall : MonoSingleton<PointsWall>

public class PointsWall : MonoSingleton<PointsWall>  {



    /// <summary>
    /// Set when Connect is first called, not when it succeeds, so Init never retries after a
    /// connect failure.
    /// </summary>
    private bool connected;

    /// <summary>
    /// Stays null until HandleConnectSuccess creates the placement.
    /// </summary>
    private TJPlacement p;



    /// <summary>
    /// Carries no data: listeners read PointsWallAvailable to learn the new state.
    /// </summary>
    public event System.Action onAdAvailabilityChange;



    const string sdkKey = "YOUR_TAPJOY_SDK_KEY";

    // select placement name

    const float multiplier = 1.2f;

    const string placement = "PointWall";

    

    public bool visibleInEditor = true;





    /// <summary>
    /// Read only by PointsWallAvailable, so clearing it hides the wall even when content is ready.
    /// </summary>
    public bool TapjoyVisible { private get; set; }


    #region Awake

    /// <summary>
    /// Awake does not connect; Init must be called afterwards.
    /// </summary>
    void Awake () {

        connected = false;





        // install Android Bindings

        ApiBindingAndroid.Install();





        // disable debug messages that appear in the Log

        TapjoyUnity.Tapjoy.SetDebugEnabled(false);



    }

    #endregion



    #region new methods 



    public void ShowPointsWall()

    {
        
        // Does nothing unless TapjoyVisible is set and content is ready.
        if (this.PointsWallAvailable)

        {

            if (this.p != null)
            {

                if (p.IsContentReady())

                {

                    p.ShowContent();

                }

                else

                {

                    p.RequestContent();

                }

            }
            else
            {
                Debug.Log("placement is null");
            }

        }

    }

  #endregion



    // Register for Tapjoy connection and placement callbacks

    void OnEnable() {

        Tapjoy.OnConnectSuccess += HandleConnectSuccess;

        Tapjoy.OnConnectFailure += HandleConnectFailure;

        TJPlacement.OnContentReady += HandlePlacementContentReady;

        TJPlacement.OnContentDismiss += HandlePlacementDismiss;

        TJPlacement.OnRequestFailure += OnRequestFailure;

    }

    /// <summary>
    /// Lets the event be raised by hand from the component's Inspector context menu.
    /// </summary>
    [ContextMenu("VisibleChange")]
    public void VisibleChange()
    {
        if (onAdAvailabilityChange != null)
        {
            onAdAvailabilityChange();
        }
    }



    #region public bool PointsWallAvailable

    public bool PointsWallAvailable {

        get {

            if (TapjoyVisible) {

                // Before the connect succeeds there is no placement, so this reports false.
                return p == null ? false : p.IsContentReady();

            }

            else {

                return false;

            }

        }

    }

    #endregion





    #region public void Init()

    public void Init() {

        // Repeated calls are ignored.
        if (!connected) {

            connected = true;

            Tapjoy.Connect(sdkKey);

        }

    }

    #endregion



    #region public void HandleConnectSuccess()

    public void HandleConnectSuccess() {

        Debug.Log("Connect Success");

        // The user ID and multiplier are set before the placement is created and first requested.
        Tapjoy.SetUserID(Identifys.UserId);

        Tapjoy.SetCurrencyMultiplier(multiplier);

        p = TJPlacement.CreatePlacement(placement);

        p.RequestContent();

    }

    #endregion



    #region public void HandleConnectFailure()

    public void HandleConnectFailure() {

        Debug.Log("Connect failure");

    }

    #endregion



    public void OnRequestFailure(TJPlacement placement, string error)
    {
        Debug.Log("OnRequestFailure : " + error);
        if (p != null)
        {
            // While a battle exists and its over page is not ready, the failed request is not
            // retried; otherwise it is requested again at once.
            if (BattleManager.Exist() && !BattleManager.Inst.OverPageReady)
            {
                return;
            }
            p.RequestContent();
        }
    }

    #region public void HandlePlacementContentReady(TJPlacement tjPlacement)

    public void HandlePlacementContentReady(TJPlacement tjPlacement)
    {
        Debug.Log("HandlePlacementContentReady " + tjPlacement.GetName() + "  IsContentReady : " + tjPlacement.IsContentReady());
        if (onAdAvailabilityChange != null)
        {
            onAdAvailabilityChange();
        }
    }

    #endregion



    #region public void HandlePlacementDismiss(TJPlacement tjPlacement)

    public void HandlePlacementDismiss(TJPlacement tjPlacement) {

        Debug.Log("HandlePlacementDismiss " + tjPlacement.GetName() + "  IsContentReady : " + tjPlacement.IsContentReady());

        // Raised before the re-request, so listeners see the not-ready state after the wall
        // closes.
        if (onAdAvailabilityChange != null)

        {

            onAdAvailabilityChange();

        }

        

        // Reloads content after a dismissal so the wall can be shown again.
        if (!tjPlacement.IsContentReady())
        {
            tjPlacement.RequestContent();
        }
    }

    #endregion



    /// <summary>
    /// Removes every handler added in OnEnable, so a disabled component gets no SDK callbacks.
    /// </summary>
    void OnDisable() {

        TJPlacement.OnContentReady -= HandlePlacementContentReady;

        Tapjoy.OnConnectSuccess -= HandleConnectSuccess;

        Tapjoy.OnConnectFailure -= HandleConnectFailure;

        TJPlacement.OnContentDismiss -= HandlePlacementDismiss;

        TJPlacement.OnRequestFailure -= OnRequestFailure;

    }

    public override void Release()
    {
        
    }


}
#endregion
