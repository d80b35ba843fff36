/*
 * Switches the camera to close-up on a double tap that lands inside the FingerRect area. The tap
 * is ignored while the tutorial is working or a UI element is selected. Construct subscribes the
 * tap handler and Release removes it. Playing points the ViewControl orbit at the Han Stand
 * transform and focuses once.
 */
using UnityEngine;
using Dravinix;

public class CameraCloseUp : MonoSingleton<CameraCloseUp>
{
    public GameObject focusPlane;
    public ViewControl vc;
    public float autoRotateSpeed = 10;
    public bool IsCloseUp { get; private set; }
    bool initFocused = false;
    void OnDoubleTapEvt(TapGesture gesture)
    {
        if (MonoSingletonAC<Dravinix.TutorialMgr>.Inst.IsWork)
        {
            return;
        }

        if (PageMgr.UICam != null)
        {
            if (UnityEngine.EventSystems.EventSystem.current.currentSelectedGameObject != null)
            {
                return;
            }

            if (MonoSingleton<FingerRect>.Inst.Contain(gesture.StartPosition))
            {
                // The preference is stored only when the tap passes every check above.
                ProfileMgr.LocalUserProfile.Prefs.SetInt("DoubleClickSwitchCloseUp", 1);
                Action();
            }
        }
    }

    public void Action()
    {
        // IsCloseUp is cleared first, so Play always receives true.
        IsCloseUp = false;
        Play(!IsCloseUp);
    }

    void Play(bool forward)
    {
        // The orbit target changes only when focusPlane is assigned.
        if (forward && focusPlane != null)
            vc.cameraOribitParams.target = MonoSingleton<Han>.Inst.Stand;
        // vc.Focus runs only on the first Play. Later calls can only retarget the orbit.
        if (!initFocused)
        {
            vc.Focus(forward);
            initFocused = true;
        }
    }


    public override void Release()
    {
        ExtFingerGestures.OnDoubleTapEvt -= OnDoubleTapEvt;
    }

    protected override void Construct()
    {
        ExtFingerGestures.OnDoubleTapEvt += OnDoubleTapEvt;

        if (vc == null)
            vc = GetComponent<ViewControl>();
    }
}
