/*
 * Drives a hangar orbit camera through a four-state cycle: Normal tweens to the initial pose,
 * Focusing tweens to a focus pose and then becomes Focused, and Backing tweens back and then
 * returns to Normal. Each tween blends from the distance and angles captured when the state was
 * entered toward targetDistance and targetEuler. In Focused the camera orbits the target using yaw
 * x and pitch y built up from drag input. HandleTouchInput smooths that input and gives it inertia
 * after release. LateUpdate runs the state each frame and first picks up a target when one
 * appears.
 */
using UnityEngine;
using System;
using UnityEngine.EventSystems;
using DigitalRubyShared;

/// <summary>
/// Orbit settings shared by the input paths. xSpeed and ySpeed scale the per-frame touch delta in
/// TouchControl, and the SpeedScale values scale the screen-relative drag path.
/// </summary>
[Serializable]
public class CameraOrbitParams
{
    public Transform target;
    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;

    /// <summary>
    /// Pitch limits in degrees, applied to y in the Focused state.
    /// </summary>
    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    public float xSpeedScale = 0.5f;
    public float ySpeedScale = 0.25f;
}

public class ViewControl : MonoBehaviour
{
    public Transform orbitCamera;
    public CameraOrbitParams cameraOribitParams;

    //Lerp相关
    public float initDistance = 25f;
    public float focusDistance = 19.6f;
    private float enterFocusTweenSustain = 0.5f;
    private float exitFocusTweenSustain = 0.5f;
    public Vector3 initEuler = new Vector3(18f, 0, 0f);
    public Vector3 focusEuler = new Vector3(16f, 70f, 0f);
    /// <summary>
    /// Starts steep and flattens out at 1, so tweens move fast at first and ease into the
    /// destination.
    /// </summary>
    private AnimationCurve tweenToDestCurve = new AnimationCurve(new Keyframe(0, 0, 3.245f, 3.245f), new Keyframe(1,1, 0, 0));
    private Vector3 targetEuler = Vector3.zero;

    //观察相关
    private float x;
    private float y;
    /// <summary>
    /// Marks that no finger has been claimed yet by TouchControl.
    /// </summary>
    private const int INVALID_FINGER_IDX = -2;
    private int fingerId = INVALID_FINGER_IDX;
    /// <summary>
    /// Smoothed delta is a true average over the first 10 inputs and an exponential blend after
    /// that.
    /// </summary>
    private int cacheDeltaCnt = 10;
    /// <summary>
    /// After 5 identical deltas in a row, the smoothing cache is replaced by that delta.
    /// </summary>
    private int resetCacheAfterSequenceCnt = 5;
    private int cacheDeltaIndex;
    private int sameDeltaSequence;
    private Vector2 cacheSmoothDelta = Vector2.zero;
    private Vector2 lastInputDelta = Vector2.zero;
    private bool isDraging;

    public enum TouchScheme
    {
        TouchScheme1,
        TouchScheme2,
    }
    /// <summary>
    /// With TouchScheme2, input comes from drag gesture events; TouchScheme1 polls Input.touches in
    /// LateUpdate instead.
    /// </summary>
    private TouchScheme activeTouchScheme3 = TouchScheme.TouchScheme2;


    public enum ViewStatus
    {
        Normal,
        Focusing,
        Focused,
        Backing,
    }

    private ViewStatus vStatus;
    private float enterStateTime;
    /// <summary>
    /// Start values captured in SetViewStatus or FocusSpecialPosAndEuler, used by TweenToDest as
    /// the blend origin.
    /// </summary>
    private float targetDistance;
    private float disBeforeEnterState;
    private Vector3 eulerBebeforeEnterState;

    void Start()
    {
        SetCameraFOV();
    }

    void OnEnable()
    {
        ExtFingerGestures.OnDragEvt += OnFingerDrag;
        Messenger.AddListener("HangarSwitchRotateMode", OnHangarSwitchRotateMode);
    }

    void OnDisable()
    {
        ExtFingerGestures.OnDragEvt -= OnFingerDrag;
        Messenger.RemoveListener("HangarSwitchRotateMode", OnHangarSwitchRotateMode);
    }

    /// <summary>
    /// Starts a tween toward the focus pose when forward is true, otherwise toward the initial
    /// pose.
    /// </summary>
    public void Focus(bool forward)
    {
        if (forward)
        {
            SetViewStatus(ViewStatus.Focusing);
        }
        else
        {
            SetViewStatus(ViewStatus.Backing);
        }
    }

    void OnFingerDrag(DigitalRubyShared.DragGesture gesture)
    {
        if (activeTouchScheme3 != TouchScheme.TouchScheme2)
            return;
        // Drags are ignored except in the Focused state, so they cannot disturb a running tween.
        if (vStatus != ViewStatus.Focused)
            return;
        if (orbitCamera == null)
            return;
        if (IsTouchedGUI(0))
            return;
        switch (gesture.Phase)
        {
            case ContinuousGesturePhase.Started:
                FingerGestures_OnFingerDragBegin(0, gesture.Position, gesture.StartPosition);
                break;
            case ContinuousGesturePhase.Updated:
                FingerGestures_OnFingerDragMove(0, gesture.Position, gesture.DeltaMove);
                break;
            case ContinuousGesturePhase.Ended:
                FingerGestures_OnFingerDragEnd(0, gesture.Position);
                break;
        }
    }

    void FingerGestures_OnFingerDragBegin(int fingerIndex, Vector2 fingerPos, Vector2 startPos)
    {
        isDraging = true;
    }

    /// <summary>
    /// Converts a pixel delta into degrees relative to screen size. For example, 100 px on a 1000
    /// px wide screen gives 36 degrees, which xSpeedScale 0.5 turns into 18.
    /// </summary>
    void FingerGestures_OnFingerDragMove(int fingerIndex, Vector2 fingerPos, Vector2 delta)
    {
        float finalXSpeed = (float)delta.x / Screen.width * 360f;
        float finalYSpeed = (float)delta.y / Screen.height * 360f;
        finalXSpeed *= cameraOribitParams.xSpeedScale;
        finalYSpeed *= cameraOribitParams.ySpeedScale;
        HandleTouchInput(true, finalXSpeed, finalYSpeed);
    }

    void FingerGestures_OnFingerDragEnd(int fingerIndex, Vector2 fingerPos)
    {
        isDraging = false;
    }

    void MouseTouchControl()
    {
        if (Input.GetMouseButton(0))
        {
            if (IsTouchedGUI(0))
                return;
            float finalXSpeed = Input.GetAxis("Mouse X") * cameraOribitParams.xSpeed * Time.deltaTime;
            float finalYSpeed = Input.GetAxis("Mouse Y") * cameraOribitParams.ySpeed * Time.deltaTime;
            HandleTouchInput(true, finalXSpeed, finalYSpeed);
        }
        else
        {
            HandleTouchInput(false, 0, 0);
        }
    }

    /// <summary>
    /// Claims the first touch that begins outside the UI and then follows only that finger. Only a
    /// moving or stationary phase of that finger counts as input.
    /// </summary>
    void TouchControl()
    {
        var toggled = false;
        var finalXSpeed = 0f;
        var finalYSpeed = 0f;
        for (var i = 0; i < Input.touches.Length; i++)
        {
            var touch = Input.touches[i];
            if (fingerId == INVALID_FINGER_IDX)
            {
                if (IsTouchedGUI(touch.fingerId))
                    continue;

                if (touch.phase == TouchPhase.Began)
                {
                    fingerId = touch.fingerId;
                    toggled = true;
                }
            }
            else if (fingerId == touch.fingerId)
            {
                if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                {
                    finalXSpeed = touch.deltaPosition.x * cameraOribitParams.xSpeed * Time.deltaTime;
                    finalYSpeed = touch.deltaPosition.y * cameraOribitParams.ySpeed * Time.deltaTime;
                    toggled = true;
                }
            }
        }

        HandleTouchInput(toggled, finalXSpeed, finalYSpeed);
    }

    bool IsTouchedGUI(int fingerId = 0)
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
                return true;
        }

        return false;
    }

    /// <summary>
    /// With touched true, records the delta and adds it to x and y, keeping a smoothed copy. With
    /// touched false, lets the smoothed delta decay so the orbit coasts to a stop.
    /// </summary>
    void HandleTouchInput(bool touched, float deltaX, float deltaY)
    {
        if (touched)
        {
            if (Mathf.Abs(lastInputDelta.x - deltaX) < 0.0001f && Mathf.Abs(lastInputDelta.y - deltaY) < 0.0001f)
            {
                sameDeltaSequence++;
            }
            else
            {
                sameDeltaSequence = 0;
            }
            lastInputDelta.x = deltaX;
            lastInputDelta.y = deltaY;

            // Repeated identical deltas, such as a held stationary finger giving the same value,
            // make the smoothed value equal that delta outright.
            if (sameDeltaSequence >= resetCacheAfterSequenceCnt)
            {
                cacheDeltaIndex = 0;
                cacheSmoothDelta.x = lastInputDelta.x;
                cacheSmoothDelta.y = lastInputDelta.y;
            }
            else
            {
                if (cacheDeltaIndex < cacheDeltaCnt)
                {
                    // Running mean over the inputs so far: with index 0 and delta 2 the result is
                    // 2, then with index 1 and delta 4 it becomes (2*1+4)/2 = 3.
                    cacheSmoothDelta.x = (cacheSmoothDelta.x * cacheDeltaIndex + lastInputDelta.x) / (cacheDeltaIndex + 1);
                    cacheSmoothDelta.y = (cacheSmoothDelta.y * cacheDeltaIndex + lastInputDelta.y) / (cacheDeltaIndex + 1);
                }
                else
                {
                    // Once 10 samples are seen, each new delta has a weight of one tenth:
                    // (3*9+13)/10 = 4.
                    cacheSmoothDelta.x = (cacheSmoothDelta.x * (cacheDeltaCnt - 1) + lastInputDelta.x) / cacheDeltaCnt;
                    cacheSmoothDelta.y = (cacheSmoothDelta.y * (cacheDeltaCnt - 1) + lastInputDelta.y) / cacheDeltaCnt;
                }
                cacheDeltaIndex++;
            }

            x += lastInputDelta.x;
            // y is subtracted, so an upward drag lowers the pitch value.
            y -= lastInputDelta.y;
        }
        else
        {
            // Resetting the index makes the next drag start a fresh average rather than blending
            // with old samples.
            cacheDeltaIndex = 0;
            if (Mathf.Abs(cacheSmoothDelta.x) > 0.01f)
            {
                // Each call keeps 90% of the smoothed delta, for example 3 then 2.7 then 2.43, and
                // stops once it is within 0.01 of zero.
                cacheSmoothDelta.x = Mathf.Lerp(cacheSmoothDelta.x, 0, 0.1f);
                x += cacheSmoothDelta.x;
            }
            if (Mathf.Abs(cacheSmoothDelta.y) > 0.01f)
            {
                cacheSmoothDelta.y = Mathf.Lerp(cacheSmoothDelta.y, 0, 0.1f);
                y -= cacheSmoothDelta.y;
            }
        }
    }

    void LateUpdate()
    {
        // When no target is set and a close-up focus plane exists, the target is taken from the
        // Stand of the Han singleton. The camera then snaps to the initial pose and restarts in
        // Normal.
        if (cameraOribitParams.target == null && MonoSingleton<CameraCloseUp>.Exist() && MonoSingleton<CameraCloseUp>.Inst.focusPlane != null)
        {
            //在某些情况下（比如战斗选机或者准备界面的选机），由于一开始不知道选了哪个机型，这里的target就没有起去，这个范围不明确，所以必须每帧检查，只要1帧之内就行了，基本没有性能开销的
            cameraOribitParams.target = MonoSingleton<Han>.Inst.Stand;
            ResetToInitPosAndRot();
            SetViewStatus(ViewStatus.Normal);
            return;
        }
        if (vStatus == ViewStatus.Normal)
        {
            if (cameraOribitParams.target == null)
            {
                return;
            }
            // Normal keeps tweening toward the initial pose; the clamped ratio holds the camera
            // there once the tween time has passed.
            TweenToDest(enterFocusTweenSustain);
        }
        else if (vStatus == ViewStatus.Focusing)
        {
            if (cameraOribitParams.target == null)
            {
                return;
            }
            var ratio = TweenToDest(enterFocusTweenSustain);
            if (ratio >= 1.0f)
            {
                SetViewStatus(ViewStatus.Focused);
            }
        }
        else if (vStatus == ViewStatus.Focused)
        {
            if (activeTouchScheme3 == TouchScheme.TouchScheme1)
            {
                TouchControl();
            }
            else if (activeTouchScheme3 == TouchScheme.TouchScheme2)
            {
                // With TouchScheme2 and no drag in progress, this call runs the inertia decay each
                // frame.
                if (!isDraging)
                    HandleTouchInput(false, 0, 0);
            }
            if (cameraOribitParams.target == null)
            {
                return;
            }
            // Orbits at targetDistance, the value kept from the Focusing state or
            // FocusSpecialPosAndEuler.
            y = MathUtil.ClampAngle(y, cameraOribitParams.yMinLimit, cameraOribitParams.yMaxLimit);
            Quaternion rotation = Quaternion.Euler(y, x, 0);
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -targetDistance) + cameraOribitParams.target.position;
            orbitCamera.rotation = rotation;
            orbitCamera.position = position;
        }
        else if (vStatus == ViewStatus.Backing)
        {
            if (cameraOribitParams.target == null)
            {
                return;
            }
            var ratio = TweenToDest(exitFocusTweenSustain);
            if (ratio >= 1.0f)
            {
                SetViewStatus(ViewStatus.Normal);
            }
        }
    }

    /// <summary>
    /// Turns the time since the state was entered into a 0 to 1 ratio over tweenSustain seconds and
    /// shapes it with the curve. It blends angles and distance from their start values and returns
    /// the shaped ratio so callers can detect completion. It needs a non-null target.
    /// </summary>
    private float TweenToDest(float tweenSustain)
    {
        var time = Time.time - enterStateTime;
        var ratio = Mathf.Clamp01(time / tweenSustain);
        ratio = tweenToDestCurve.Evaluate(ratio);
        var euler = Vector3.Lerp(eulerBebeforeEnterState, targetEuler, ratio);
        orbitCamera.eulerAngles = euler;
        var dis = Mathf.Lerp(disBeforeEnterState, targetDistance, ratio);
        orbitCamera.position = orbitCamera.rotation * new Vector3(0.0f, 0.0f, -dis) + cameraOribitParams.target.position;
        return ratio;
    }

    /// <summary>
    /// Same as entering Focusing, but toward a caller-given distance and angles instead of
    /// focusDistance and focusEuler.
    /// </summary>
    public void FocusSpecialPosAndEuler(float dis, Vector3 euler)
    {
        vStatus = ViewStatus.Focusing;
        enterStateTime = Time.time;
        targetDistance = dis;
        targetEuler = euler;

        if (cameraOribitParams.target != null && orbitCamera != null)
        {
            disBeforeEnterState = (cameraOribitParams.target.position - orbitCamera.position).magnitude;
            eulerBebeforeEnterState = orbitCamera.localEulerAngles;
        }
        // Brings the start yaw into -180 to 180: 350 becomes -10, so a blend to 70 turns 80
        // degrees instead of 280.
        eulerBebeforeEnterState.y = MathUtil.PruneAngleTo_0_360(eulerBebeforeEnterState.y);
        if (eulerBebeforeEnterState.y > 180f)
        {
            eulerBebeforeEnterState.y -= 360f;
        }
    }

    /// <summary>
    /// Sets the destination for the new state and restarts the tween clock. It captures the current
    /// camera distance and angles as the blend origin; these stay unchanged if the target or camera
    /// is missing.
    /// </summary>
    private void SetViewStatus(ViewStatus status)
    {
        vStatus = status;
        enterStateTime = Time.time;
        if (status == ViewStatus.Normal)
        {
            targetDistance = initDistance;
            targetEuler = initEuler;
        }
        else if (status == ViewStatus.Focusing)
        {
            targetDistance = focusDistance;
            targetEuler = focusEuler;
        }
        else if (status == ViewStatus.Focused)
        {
            // Seeds the orbit angles from this component's own transform so orbiting continues
            // from the current view.
            var ea = base.transform.eulerAngles;
            x = ea.y;
            y = ea.x;
        }
        else if (status == ViewStatus.Backing)
        {
            targetDistance = initDistance;
            targetEuler = initEuler;
        }
        if (cameraOribitParams.target != null && orbitCamera != null)
        {
            disBeforeEnterState = (cameraOribitParams.target.position - orbitCamera.position).magnitude;
            eulerBebeforeEnterState = orbitCamera.localEulerAngles;
        }
        eulerBebeforeEnterState.y = MathUtil.PruneAngleTo_0_360(eulerBebeforeEnterState.y);
        if (eulerBebeforeEnterState.y > 180f)
        {
            eulerBebeforeEnterState.y -= 360f;
        }
    }

    private void ResetToInitPosAndRot()
    {
        orbitCamera.eulerAngles = initEuler;
        var dis = initDistance;
        orbitCamera.position = orbitCamera.rotation * new Vector3(0.0f, 0.0f, -dis) + cameraOribitParams.target.position;
    }

    /// <summary>
    /// Snaps the camera to the focus pose, then enters Focused so the start values and orbit angles
    /// come from that snapped pose. It needs a non-null target.
    /// </summary>
    public void ResetToFocusedPosAndRotImmediatly()
    {
        orbitCamera.eulerAngles = focusEuler;
        var dis = focusDistance;
        orbitCamera.position = orbitCamera.rotation * new Vector3(0.0f, 0.0f, -dis) + cameraOribitParams.target.position;

        targetDistance = focusDistance;
        targetEuler = focusEuler;
        SetViewStatus(ViewStatus.Focused);
    }

    void OnHangarSwitchRotateMode()
    {
    }

    void SetCameraFOV()
    {
        Camera mainCam = GetComponent<Camera>();
        if (mainCam == null)
        {
            Debug.LogError("没有找到相机组件!");
            return;
        }
        // Field of view is set to 48 for both wide and narrow aspect ratios.
        float aspectRatio = (float)Screen.width / (float)Screen.height;

        if (aspectRatio > 1.5f)
        {
            mainCam.fieldOfView = 48;
        }
        else
        {
            mainCam.fieldOfView = 48;
        }
    }
}
