/*
 * Controls the player's boost and brake. It listens for "UpSpeedAction" and "DownSpeedAction"
 * presses, and each frame smooths PlayerControl5's playerSpeed toward maxSpeed, minSpeed or
 * originSpeed, together with engine volume and pitch, camera zoom, field of view and rotation
 * speed. It also derives a gravity term from the nose angle and smooths it into
 * playerControl.currentGravitySpeed, which PlayerControl5 adds to forward movement.
 * StartOfSpeedControl must run before Update, since it fetches every collaborator from
 * ExecuteOrder and derives the timings from the plane's RotateSpeed. Boosting drains energy, and
 * the state messages are broadcast every frame they apply.
 */
using UnityEngine;
using System.Collections;

public class SpeedControl : MonoBehaviour
{
    PlayerControl5 playerControl;
    ZoomCameraCombine zoomCameraCombine;
    PlayerPlaneAction playerPlaneAction;
    SpeedLineManager speedLineManager;

    ExecuteOrder executeOrder;
    Transform thisTransform;
    public bool isSpeedUp;
    public float originSpeed;
    public float maxSpeed;
    public float minSpeed;
    /// <summary>
    /// One SmoothDamp velocity is shared by every speed change, so switching between boost, brake
    /// and recovery carries the current rate over; setSpeedVelocityZero clears it once speed has
    /// settled.
    /// </summary>
    float speedVelocity;
    float volumeVelocity;
    float pitchVelocity;
    private AudioSource planeAudioSource;
    float gravitySpeed;
    float currentGravitySpeed;
    float currentGravitySpeedVec;
    float orgPlaneVolome;

    Vector3 gravityRotateValue;
    /// <summary>
    /// Prevents double registration, since both OnEnable and StartOfSpeedControl call AddListener.
    /// </summary>
    bool isRegisterListener = false;
    [HideInInspector]
    public bool isReleased = true;
    /// <summary>
    /// Records which button was pressed last; release leaves it unchanged, and its value picks
    /// which recovery timing is used.
    /// </summary>
    public bool isUpSpeed = true;
    public float zoomOutStartTime;
    public float zoomOutTime = 2.0f;
    public float zoomOutStartPosition;
    public float zoomInTime = 0.2f;
    public float zoomInAdjustTime = 0.2f;
    public float zoomOutAdjustTime = 1.0f;

    //摄像机加减速平滑的程度
    public float speedAdjustTime = 1f;
    public float speedUpAdjustTime = 2f;
    public float speedDownAdjustTime = 2f;
    public float speedUpTime = 1f;
    public float speedDownTime = 1f;
    public float addRotateSpeed = 10;
    public float fieldViewRatio = 1;
    float rotateSpeedUpTime = 1;
    float rotateSpeedAdjustTime = 0.6f;
    Vector3 rotateSpeedVelocity = Vector3.zero;
    public float zoomUpSlowDistance = 5;

    //摄像机拉伸的曲线
    public AnimationCurve zoomCamerCure = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));

    /// <summary>
    /// True once the current boost has recorded its zoom start time and position; boost release,
    /// energy depletion and Climbout clear it.
    /// </summary>
    bool zoomStartFlag;

    public Vector3 cameraMove = new Vector3(15, 20, 25);
    public float cameraMoveTime = 0.75f;

    void Awake()
    {

        thisTransform = transform;
    }

    void Start()
    {
    }

    void OnEnable()
    {
        AddListener();
    }
    void OnDisable()
    {
        RemoveListener();
    }
    void OnDestroy()
    {
        RemoveListener();
    }

    void Update()
    {
        // During a Climbout aerobatic the speed is left alone, the speed lines stop and the zoom
        // start is reset, so a later boost measures its zoom from the current camera position.
        if (executeOrder.playerControl.IsAerobatic && executeOrder.playerControl.AerobaticType == AerobaticType.Climbout)
        {
            StopSpeedUpEffect();
            zoomStartFlag = false;
            zoomOutStartTime = Time.time;
            zoomOutStartPosition = zoomCameraCombine.currentZoomForward;
            return;
        }

        // Angle between forward and world up, minus 90: 0 in level flight, negative when climbing,
        // positive when diving, 90 straight down.
        float vecAngle = Vector3.Angle(transform.forward, Vector3.up) - 90;

        gravitySpeed = playerControl.playerSpeed * DataMgrSingleton<EtcParam>.Inst.GravitySpeedParam;
        // The term scales linearly with that angle: with playerSpeed 180 and a GravitySpeedParam
        // of 0.5, diving straight down gives 90 and climbing at 30 degrees gives -30.
        currentGravitySpeed = gravitySpeed / 90f * vecAngle;
        // Smoothed over about half a second so that pitch changes do not jerk the forward speed.
        playerControl.currentGravitySpeed = Mathf.SmoothDamp(playerControl.currentGravitySpeed, currentGravitySpeed, ref currentGravitySpeedVec, 0.5f);

        #region NormalSpeed
        //普通速度
        if (isReleased)
        {
            // Recovery continues until both speed and field of view are within 0.5 of normal;
            // after that the else branch zeroes the speed velocity.
            if (Mathf.Abs(playerControl.playerSpeed - originSpeed) > 0.5f || Mathf.Abs(MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.fieldOfView - CameraManager.normalFieldView) > 0.5f)
            {
                if (isUpSpeed)
                    RetrieveFromUpSpeed();
                else
                    RetrieveFromDownSpeed();
                RetrieveRotateSpeed();
                MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.fieldOfView = Mathf.Lerp(MonoBehaviourSingleton<CameraManager>.inst.CurrentCamera.fieldOfView, CameraManager.normalFieldView, Time.deltaTime * fieldViewRatio * 0.5f);
            }
            else
            {
                RetrieveRotateSpeed();
                // Runs on every settled frame, so "NormalSpeed" is broadcast on each of those
                // frames.
                setSpeedVelocityZero();
            }
            StopSpeedUpEffect();
        }
        #endregion

        #region UpSpeed
        //加速
        else if (isUpSpeed)
        {
            // The zoom start is recorded only on the first boost frame, so cameraZoomOut measures
            // elapsed time from the press.
            if (!zoomStartFlag)
            {
                zoomStartFlag = true;
                zoomOutStartTime = Time.time;
                zoomOutStartPosition = zoomCameraCombine.currentZoomForward;
            }

            SpeedUp();
            cameraZoomOut();
            if (!executeOrder.playerControl.IsAerobatic)
            {
                StartSpeedUpEffect();
            }
            else
                StopSpeedUpEffect();
        }
        #endregion

        #region DownSpeed
        //减速
        else
        {
            // Braking also raises the turn rate through IncreaseRotateSpeed; on release
            // RetrieveRotateSpeed brings it back.
            SpeedDown();
            cameraZoomIn();
            IncreaseRotateSpeed();
            StopSpeedUpEffect();
        }
        #endregion
    }


    /// <summary>
    /// The first assignments are defaults: speedAdjustTime, speedUpTime and speedDownTime are
    /// replaced below from RotateSpeed, and speedDownTime is set once more at the end.
    /// </summary>
    public void StartOfSpeedControl()
    {
        speedUpTime = 2;
        speedDownTime = 2;
        rotateSpeedUpTime = 0.6f;
        zoomInAdjustTime = 0.3f;
        zoomOutAdjustTime = 0.25f;
        rotateSpeedAdjustTime = 0.6f;
        speedAdjustTime = 2.0f;

        AddListener();

        executeOrder = thisTransform.GetComponent<ExecuteOrder>();
        playerControl = executeOrder.playerControl;
        zoomCameraCombine = executeOrder.zoomCameraCombine;
        playerPlaneAction = executeOrder.playerPlaneAction;
        planeAudioSource = executeOrder.planeAudioSource;
        orgPlaneVolome = planeAudioSource.volume;
        speedLineManager = executeOrder.speedLineManager;

        gravityRotateValue = playerControl.gravityRotateValue;
        Dravinix.PlaneProperty unitProperty = playerPlaneAction.PlaneProperty;

        maxSpeed = unitProperty.MaxSpeed;
        minSpeed = unitProperty.MinSpeed;
        originSpeed = unitProperty.NormalSpeed;

        // Worked example with RotateSpeed 48: 48 × 2 / 48 = 2, so speedAdjustTime = 1 / |2 − 4| =
        // 0.5 and speedUpTime = 1 / |2 − 1| = 1.
        speedAdjustTime = 1.0f / (Mathf.Abs(unitProperty.RotateSpeed * 2f / 48f - 4));
        speedUpTime = 1.0f / (Mathf.Abs(unitProperty.RotateSpeed * 2f / 48f - 1));
        speedDownTime = 1.0f / (Mathf.Abs(unitProperty.RotateSpeed * 2f / 48f - 1));
        // Cubic in RotateSpeed: 48 gives 48³ × 5 / 129600 ≈ 4.27, and a larger ratio makes the
        // field of view return faster in Update.
        fieldViewRatio = (Mathf.Pow(unitProperty.RotateSpeed, 3) * 5)/129600;

        // Linear in RotateSpeed: 36 gives 2.5 seconds and 48 gives 1.6.
        zoomOutTime = 2.5f - 0.075f * (unitProperty.RotateSpeed - 36);
        zoomInTime = 0.17f;

        // Braking and recovery from it both use 0.3 seconds, and recovery from a boost uses 0.2.
        speedDownAdjustTime = speedDownTime = 0.3f;
        speedUpAdjustTime = 0.2f;
    }

    void setSpeedVelocityZero()
    {
        // Zeroing the shared velocity stops the next SmoothDamp from starting with leftover speed.
        speedVelocity = 0;

        Messenger.Broadcast("NormalSpeed");
    }

    void cameraZoomOut()
    {
        // The curve is read at elapsed time over zoomOutTime: with zoomOutTime 1.6, the frame 0.8
        // seconds after the press reads it at 0.5.
        float temp1 = zoomCamerCure.Evaluate((Time.time - zoomOutStartTime) / zoomOutTime);
        float temp = temp1 * zoomCameraCombine.zoomForwardMin;
        // The offset is proportional to zoomForwardMin, added to the position at press time and
        // clamped into the zoom range; moving halfway toward it each frame smooths the step.
        temp = Mathf.Clamp(zoomOutStartPosition + temp, zoomCameraCombine.zoomForwardMin, zoomCameraCombine.zoomForwardMax);
        zoomCameraCombine.currentZoomForward = Mathf.Lerp(zoomCameraCombine.currentZoomForward, temp, 0.5f);
    }

    void cameraZoomIn()
    {
        // The velocity lives in executeOrder.cameraZoomVelocity.z, which both release handlers
        // zero so that the next zoom-in starts from rest.
        zoomCameraCombine.currentZoomForward = Mathf.SmoothDamp(zoomCameraCombine.currentZoomForward, zoomCameraCombine.zoomForwardMax, ref executeOrder.cameraZoomVelocity.z, zoomInTime);
    }

    void SpeedUp()
    {
        // "InUpSpeed" is broadcast on every boost frame, and each call drains energy through
        // ReduceEnergy.
        playerControl.playerSpeed = Mathf.SmoothDamp(playerControl.playerSpeed, maxSpeed, ref speedVelocity, speedUpTime);

        Messenger.Broadcast("InUpSpeed");

        ReduceEnergy();

        // Volume rises 0.6 above the level saved at start and pitch goes toward 2.5, on the same
        // smoothing time as the speed.
        planeAudioSource.volume = Mathf.SmoothDamp(planeAudioSource.volume, orgPlaneVolome + 0.6f, ref volumeVelocity, speedUpTime);
        planeAudioSource.pitch = Mathf.SmoothDamp(planeAudioSource.pitch, 2.5f, ref pitchVelocity, speedUpTime);
    }
    void SpeedDown()
    {
        playerControl.playerSpeed = Mathf.SmoothDamp(playerControl.playerSpeed, minSpeed, ref speedVelocity, speedDownTime);

        Messenger.Broadcast("InDownSpeed");
        // Braking lowers volume 0.1 below the saved level and pitch toward 0.8.
        planeAudioSource.volume = Mathf.SmoothDamp(planeAudioSource.volume, orgPlaneVolome - 0.1f, ref volumeVelocity, speedDownTime);
        planeAudioSource.pitch = Mathf.SmoothDamp(planeAudioSource.pitch, 0.8f, ref pitchVelocity, speedDownTime);
    }
    void RetrieveFromUpSpeed()
    {
        // Smoothing time is speedUpAdjustTime, which is 0.2 after StartOfSpeedControl.
        playerControl.playerSpeed = Mathf.SmoothDamp(playerControl.playerSpeed, originSpeed, ref speedVelocity, speedUpAdjustTime);

        Messenger.Broadcast("InAdjustSpeed");

        planeAudioSource.volume = Mathf.SmoothDamp(planeAudioSource.volume, orgPlaneVolome, ref volumeVelocity, speedUpAdjustTime);
        planeAudioSource.pitch = Mathf.SmoothDamp(planeAudioSource.pitch, 1, ref pitchVelocity, speedUpAdjustTime);
    }
    void RetrieveFromDownSpeed()
    {
        playerControl.playerSpeed = Mathf.SmoothDamp(playerControl.playerSpeed, originSpeed, ref speedVelocity, speedDownAdjustTime);

        Messenger.Broadcast("InAdjustSpeed");
        planeAudioSource.volume = Mathf.SmoothDamp(planeAudioSource.volume, orgPlaneVolome, ref volumeVelocity, speedDownAdjustTime);
        planeAudioSource.pitch = Mathf.SmoothDamp(planeAudioSource.pitch, 1, ref pitchVelocity, speedDownAdjustTime);
    }

    void IncreaseRotateSpeed()
    {
        // The turn rate goes toward originRotateSpeed plus addRotateSpeed, and gravityRotateSpeed
        // is recomputed with initAgilityData's division: 40 + 10 = 50 with gravityRotateValue.x
        // 0.4 gives 125.
        playerControl.rotateSpeed.x = Mathf.SmoothDamp(playerControl.rotateSpeed.x, playerControl.originRotateSpeed.x + addRotateSpeed, ref rotateSpeedVelocity.x, rotateSpeedUpTime);
        playerControl.rotateSpeed.y = Mathf.SmoothDamp(playerControl.rotateSpeed.y, playerControl.originRotateSpeed.y + addRotateSpeed, ref rotateSpeedVelocity.y, rotateSpeedUpTime);
        playerControl.gravityRotateSpeed.x = playerControl.rotateSpeed.x / gravityRotateValue.x;
        playerControl.gravityRotateSpeed.y = playerControl.rotateSpeed.y / gravityRotateValue.y;
    }

    void RetrieveRotateSpeed()
    {
        // Same update as IncreaseRotateSpeed, but toward originRotateSpeed over
        // rotateSpeedAdjustTime.
        playerControl.rotateSpeed.x = Mathf.SmoothDamp(playerControl.rotateSpeed.x, playerControl.originRotateSpeed.x, ref rotateSpeedVelocity.x, rotateSpeedAdjustTime);
        playerControl.rotateSpeed.y = Mathf.SmoothDamp(playerControl.rotateSpeed.y, playerControl.originRotateSpeed.y, ref rotateSpeedVelocity.y, rotateSpeedAdjustTime);
        playerControl.gravityRotateSpeed.x = playerControl.rotateSpeed.x / gravityRotateValue.x;
        playerControl.gravityRotateSpeed.y = playerControl.rotateSpeed.y / gravityRotateValue.y;
    }

    #region Listener
    void AddListener()
    {
        if (!isRegisterListener)
        {
            isRegisterListener = true;
            Messenger<bool>.AddListener("DownSpeedAction", SpeedDownAction);
            Messenger<bool>.AddListener("UpSpeedAction", SpeedUpAction);
        }
    }

    void RemoveListener()
    {
        if (isRegisterListener)
        {
            isRegisterListener = false;
            Messenger<bool>.RemoveListener("DownSpeedAction", SpeedDownAction);
            Messenger<bool>.RemoveListener("UpSpeedAction", SpeedUpAction);
        }
    }

    void SpeedDownAction(bool isPress)
    {
        if (isPress)
        {
            isReleased = false;
            isUpSpeed = false;
            isSpeedUp = false;
        }
        else
        {
            isReleased = true;
            executeOrder.cameraZoomVelocity.z = 0;
        }
    }

    void SpeedUpAction(bool isPress)
    {
        if (isPress)
        {
            isReleased = false;
            isUpSpeed = true;
            isSpeedUp = true;

            // Each press starts a new camera shake coroutine.
            StartCoroutine(SpeedUpCameraMove());
        }
        if (!isPress)
        {
            // Clearing zoomStartFlag makes the next press record a fresh zoom start.
            zoomStartFlag = false;
            isReleased = true;
            executeOrder.cameraZoomVelocity.z = 0;
            isSpeedUp = false;
        }
    }

    void ReduceEnergy()
    {
        // Boosting drains 5 energy per second.
        playerPlaneAction.ReduceEnergy(Time.deltaTime * 5);
        if (!playerPlaneAction.HasEnergy())
        {
            // Running out forces the released state while isUpSpeed stays true, so from the next
            // frame Update recovers through RetrieveFromUpSpeed.
            isSpeedUp = false;
            isReleased = true;
            zoomStartFlag = false;
            Messenger.Broadcast("OutOfEnergy");
        }
    }

    IEnumerator SpeedUpCameraMove()
    {
        // A cameraMove with squared length below 1 turns the shake off.
        if (cameraMove.sqrMagnitude < 1f) yield break;

        // While an enter animation plays, this waits one frame and then goes on.
        if (EnterAnimMgr.IsAnimPlaying) yield return null;

        if (MonoSingleton<Level4>.inst.LevelFullReady && MonoBehaviourSingleton<GameInfo>.inst.Player != null && !playerControl.IsAerobatic)
        {
            float passTime = 0f;
            while (passTime < cameraMoveTime)
            {
                if (playerControl.IsAerobatic)
                    yield break;

                float time = passTime / cameraMoveTime;
                // Amplitude falls linearly from 1 to 0 over cameraMoveTime, and each axis
                // oscillates at its own cameraMove rate: with 0.75 seconds, at 0.375 seconds each
                // angle is half of sin(0.375 × rate).
                float scale = Mathf.Lerp(1f, 0, time);
                float x = scale * Mathf.Sin(passTime * cameraMove.x);
                float y = scale * Mathf.Sin(passTime * cameraMove.y);
                float z = scale * Mathf.Sin(passTime * cameraMove.z);

                // The shake is written as local Euler angles, so it is at most 1 degree per axis
                // relative to the camera's parent.
                MonoBehaviourSingleton<CameraManager>.inst.currentCamera.transform.localEulerAngles = new Vector3(x, y, z);

                yield return null;
                passTime += Time.deltaTime;
            }
        }
    }
    #endregion

    #region Effect

    void StartSpeedUpEffect()
    {
        // Starting while aerobatic stops the lines instead; the IsActive check keeps
        // BeginSpeedLine from running on every boost frame.
        if (executeOrder.playerControl.IsAerobatic) StopSpeedUpEffect();
        else if (speedLineManager != null && !speedLineManager.IsActive)
        {
            speedLineManager.BeginSpeedLine();
        }
    }
    void StopSpeedUpEffect()
    {
        // "ShakeCameraEnd" is broadcast only when the lines were active, so calling this on every
        // frame sends it once per stop.
        if (speedLineManager != null && speedLineManager.IsActive)
        {
            speedLineManager.StopSpeedLine();
            Messenger<ShakeType>.Broadcast("ShakeCameraEnd", ShakeType.UpSpeed);
        }
    }
    #endregion
}
