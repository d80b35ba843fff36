/*
 * On messenger events, this component starts aerobatic manoeuvres and eases camera and aircraft
 * transforms back to neutral over a given time. Awake subscribes and OnDestroy unsubscribes;
 * StartOfSpecialMoveGUI must run before a handler fires, because it fetches ExecuteOrder and the
 * transforms the handlers use. Each reset works as a small state machine: its On handler records
 * the start state and duration and raises a flag, and Update advances each flagged reset by
 * Time.deltaTime, clearing its fields once the elapsed time reaches the duration. The aircraft
 * rotation resets apply per-frame differences of an eased total rather than absolute angles, so
 * other rotation applied to the same transform in the meantime is kept.
 */
using UnityEngine;
using Messegers;

public partial class PlayerAerobaticControl : MonoBehaviour {

    PlayerControl5 playerControl;//注入依赖对象

	[Space(10)][Header("Turnenies Climb")]
	public AnimationCurve climbCameraRetrieveRotateSpeedCurve = new AnimationCurve( new Keyframe[] {
		new Keyframe(0, 0, 0, 1), 
		new Keyframe(1, 1, 1, 0)});
	public float climbCameraRetrieveMaxRotateSpeed = 210f; //爬升或俯冲机动时摄像机归位的最大速度

    Transform myTransform;
    ExecuteOrder executeOrder;

    Transform cameraAero;
    Transform cameraOffsetTF;
    Transform aeroRotate;
    Transform fightRotate;

    ZoomCameraCombine zoomCameraCombine;

    public Transform CameraAero {
        get {
            return cameraAero;
        }
    }

    public void StartOfSpecialMoveGUI() {
        executeOrder = myTransform.GetComponent<ExecuteOrder>();
        playerControl = executeOrder.playerControl;

        cameraOffsetTF = executeOrder.cameraOffsetTF;
        // FindChild looks only at direct children named "CameraAero"; if none exists the field
        // stays null and the CameraAero resets fail when they touch it.
        cameraAero = executeOrder.cameraOffsetTF.FindChild("CameraAero");
        aeroRotate = executeOrder.AeroRotate;
        fightRotate = executeOrder.FightRotate;
        zoomCameraCombine = executeOrder.zoomCameraCombine;
    }
    
    void Awake() {
        myTransform = transform;
        AddListener();
    }

    /// <summary>
    /// Each active reset advances once per frame, in this fixed order; several can run at once.
    /// </summary>
    void Update() {
        if (isNeedResetCameraOffsetTFRot) {
            doResetCamareOffsetTFRot();
        }
        if (isNeedResetCameraAero) {
            doResetCameraAero();
        }
        if (isNeedResetAeroRotate) {
            doResetAeroRotate();
        }
        if (isNeedResetFlyControl) {
            doResetFlyControl();
        }
    }
    void OnDestroy() {
        RemoveListener();
    }

    /// <summary>
    /// Special moves are refused while the autopilot is on or a manoeuvre is already running.
    /// </summary>
    bool canSpecialMove() {
        if (executeOrder.playerAutoPilot.IsAutoPiloting || playerControl.IsAerobatic) {
            return false;
        }
        return true;
    }

    #region Reset cameraoffsettf
    bool isNeedResetCameraOffsetTFRot = false;//是否重置相机偏移rotate
    float cameraoffsetResetNeedTime = 0;//恢复相机offset用的时间
    float cameraoffsetResetUsedTime = 0;//恢复相机offset已用去的时间
    Vector3 initCameraoffsetTFRot = Vector3.zero;//恢复相机offset前的初始状态
    Vector3 cameraoffsetResetedRot = Vector3.zero;//恢复相机offset已经恢复出的状态
    bool isOnlyRestX = false;//只恢复X值

    /// <summary>
    /// Elapsed time is added after the step, so the first step sees 0. With a duration of 0, one
    /// step runs and then the reset ends.
    /// </summary>
    void doResetCamareOffsetTFRot() {
        ResetCameraoffsetTFRot(cameraoffsetResetUsedTime, cameraoffsetResetNeedTime, ref cameraoffsetResetedRot);
        cameraoffsetResetUsedTime += Time.deltaTime;
        if (cameraoffsetResetUsedTime >= cameraoffsetResetNeedTime) {
            isNeedResetCameraOffsetTFRot = false;
            cameraoffsetResetUsedTime = 0;
            cameraoffsetResetNeedTime = 0;
            initCameraoffsetTFRot = Vector3.zero;
            cameraoffsetResetedRot = Vector3.zero;
            isOnlyRestX = false;
        }
    }
    /// <summary>
    /// A new request restarts the reset from zero and overwrites any reset still running.
    /// </summary>
    void OnResetCameraoffsetTFRot(Vector3 initAngle, float needtime, bool onlyRestX) {
        cameraoffsetResetUsedTime = 0;
        cameraoffsetResetNeedTime = needtime;
        initCameraoffsetTFRot = initAngle;
        cameraoffsetResetedRot = Vector3.zero;
        isOnlyRestX = onlyRestX;
        isNeedResetCameraOffsetTFRot = true;
    }

    #endregion

    #region Reset CameraAero
    bool isNeedResetCameraAero = false;//是否重置CameraAero
    float cameraAeroResetNeedTime = 0;//恢复CameraAero用的时间
    float cameraAeroResetUsedTime = 0;//恢复CameraAero已用去的时间
    Vector3 initCameraAeroPos = Vector3.zero;
    Vector3 initCameraAeroRot = Vector3.zero;
    EasingCurvesUtil.EaseType easeType;

    void doResetCameraAero() {
        //恢复Rotate
        ResetCameraAeroRot(cameraAeroResetUsedTime, cameraAeroResetNeedTime);

        //恢复位置
        ResetCameraAeroPos(cameraAeroResetUsedTime, cameraAeroResetNeedTime);

        cameraAeroResetUsedTime += Time.deltaTime;
        if (cameraAeroResetUsedTime >= cameraAeroResetNeedTime) {
            isNeedResetCameraAero = false;
            cameraAeroResetUsedTime = 0;
            cameraAeroResetNeedTime = 0;
            initCameraAeroPos = Vector3.zero;
            initCameraAeroRot = Vector3.zero;
        }
    }
    /// <summary>
    /// Only the y angle is eased back to zero. CorrectRot first maps it to a signed value, so 350
    /// eases from -10 up to 0 instead of sweeping down from 350; x and z are kept.
    /// </summary>
    void ResetCameraAeroRot(float usedTime, float needTime) {
        // needTime of zero is taken as full progress at once; the clamp caps any progress past 1.
        float currentProgress = needTime != 0 ? usedTime / needTime : 1f;
        currentProgress = currentProgress >= 1f ? 1f : currentProgress;
        Vector3 rot = cameraAero.localEulerAngles;
        float xRot = CorrectRot(initCameraAeroRot.y);
        rot.y = EasingCurvesUtil.Easing(xRot, 0, currentProgress, easeType);
        cameraAero.localEulerAngles = rot;
    }
    void ResetCameraAeroPos(float usedTime, float needTime) {
        float currentProgress = needTime != 0 ? usedTime / needTime : 1f;
        currentProgress = currentProgress >= 1f ? 1f : currentProgress;
        // The y position is forced to 0 on every step, not eased.
        float posZ = EasingCurvesUtil.Easing(initCameraAeroPos.z, 0, currentProgress, easeType);
        float posX = EasingCurvesUtil.Easing(initCameraAeroPos.x, 0, currentProgress, easeType);
        cameraAero.localPosition = new Vector3(posX, 0, posZ);
    }

    /// <summary>
    /// Captures the camera's pose at the moment of the request as the start of the easing.
    /// </summary>
    void OnResetCameraAero(float needtime, EasingCurvesUtil.EaseType _easeType) {
        cameraAeroResetUsedTime = 0;
        cameraAeroResetNeedTime = needtime;
        initCameraAeroPos = cameraAero.localPosition;
        initCameraAeroRot = cameraAero.localEulerAngles;
        easeType = _easeType;
        isNeedResetCameraAero = true;
    }

    /// <summary>
    /// Stops immediately and leaves the camera wherever the easing had brought it.
    /// </summary>
    void OnStopResetCameraAero() {
        isNeedResetCameraAero = false;
        cameraAeroResetUsedTime = 0;
        cameraAeroResetNeedTime = 0;
        initCameraAeroPos = Vector3.zero;
        initCameraAeroRot = Vector3.zero;
    }

    #endregion

    #region Reset AeroRotate
    bool isNeedResetAeroRotate = false;//是否重置AeroRotate
    float aeroRotateResetNeedTime = 0;//恢复AeroRotate用的时间
    float aeroRotateResetUsedTime = 0;//恢复AeroRotate已用去的时间
    Vector3 initAeroRot = Vector3.zero;
    Vector3 initAeroRoted = Vector3.zero;

    void doResetAeroRotate() {
        ResetAeroRotate(aeroRotateResetUsedTime, aeroRotateResetNeedTime);
        aeroRotateResetUsedTime += Time.deltaTime;
        if (aeroRotateResetUsedTime >= aeroRotateResetNeedTime) {
            isNeedResetAeroRotate = false;
            aeroRotateResetUsedTime = 0;
            aeroRotateResetNeedTime = 0;
            initAeroRot = Vector3.zero;
            initAeroRoted = Vector3.zero;
        }
    }

    /// <summary>
    /// Eases a total correction from 0 to minus the signed start angle, then applies only the part
    /// not yet applied (lastrot - _lastrot) on top of the current rotation. The progress counts
    /// this frame's deltaTime, so the first call already moves: used 0, deltaTime 0.25 and total 1
    /// give 0.25. A total of 0 makes the division infinite, which the clamp turns into 1.
    /// </summary>
    void ResetAeroRotate(float usedTime, float totaltime) {
        Vector3 lastrot = initAeroRoted;
        Vector3 _lastrot = lastrot;
        float x = CorrectRot(initAeroRot.x);
        float y = CorrectRot(initAeroRot.y);
        float z = CorrectRot(initAeroRot.z);
        
        float frame = (usedTime + Time.deltaTime)/ totaltime;
        frame = frame >= 1f ? 1f : frame;
        lastrot.x = EasingCurvesUtil.easeOutQuad(0, -x, frame);
        lastrot.y = EasingCurvesUtil.easeOutQuad(0, -y, frame);
        lastrot.z = EasingCurvesUtil.easeOutQuad(0, -z, frame);

        Vector3 deltaRot = lastrot - _lastrot;
        aeroRotate.localRotation *= Quaternion.Euler(deltaRot);

        // Remembers the total applied so far, so the next frame applies only the difference.
        initAeroRoted = lastrot;
    }
    
    void OnResetAeroRotate(float needtime) {
        aeroRotateResetUsedTime = 0;
        aeroRotateResetNeedTime = needtime;
        initAeroRot = aeroRotate.localEulerAngles;
        initAeroRoted = Vector3.zero;
        isNeedResetAeroRotate = true;
    }
    #endregion

    #region Reset FlyControl
    bool isNeedResetFlyControl = false;//是否重置FlyControl
    float flyControlResetNeedTime = 0;//恢复FlyControl用的时间
    float flyControlResetUsedTime = 0;//恢复FlyControl已用去的时间
    Vector3 initFighterRot = Vector3.zero;
    Vector3 initFighterRoted = Vector3.zero;
    float initCurrentZoomRight = 0;

    void doResetFlyControl() {
        ResetFightRotate(flyControlResetUsedTime, flyControlResetNeedTime);
        flyControlResetUsedTime += Time.deltaTime;
        if (flyControlResetUsedTime >= flyControlResetNeedTime) {
            isNeedResetFlyControl = false;
            flyControlResetUsedTime = 0;
            flyControlResetNeedTime = 0;
            initFighterRot = Vector3.zero;
            initFighterRoted = Vector3.zero;
            initCurrentZoomRight = 0;
        }
    }


	
    /// <summary>
    /// Works like ResetAeroRotate on fightRotate and also eases the right zoom from its captured
    /// value to zero along the same progress.
    /// </summary>
    void ResetFightRotate(float usedTime, float totaltime) {
        Vector3 lastrot = initFighterRoted;
        Vector3 _lastrot = lastrot;
        float x = CorrectRot(initFighterRot.x);
        float y = CorrectRot(initFighterRot.y);
        float z = CorrectRot(initFighterRot.z);

        float frame = (usedTime + Time.deltaTime)/ totaltime;
        frame = frame >= 1f ? 1f : frame;
        zoomCameraCombine.currentZoomRight = EasingCurvesUtil.easeOutQuad(initCurrentZoomRight, 0, frame);
        lastrot.x = EasingCurvesUtil.easeOutQuad(0, -x, frame);
        lastrot.y = EasingCurvesUtil.easeOutQuad(0, -y, frame);
        lastrot.z = EasingCurvesUtil.easeOutQuad(0, -z, frame);

        Vector3 deltaRot = lastrot - _lastrot;
        fightRotate.localRotation *= Quaternion.Euler(deltaRot);

        initFighterRoted = lastrot;
    }

    void OnResetFlyControl(float needtime) {
        flyControlResetUsedTime = 0;
        flyControlResetNeedTime = needtime;
        initFighterRot = fightRotate.localEulerAngles;
        initFighterRoted = Vector3.zero;
        initCurrentZoomRight = zoomCameraCombine.currentZoomRight;
        isNeedResetFlyControl = true;
    }
    #endregion

    /// <summary>
    /// Maps an angle to the range (-180, 180] and snaps values within 0.05 of zero to 0. Examples:
    /// 270 gives -90, -200 gives 160, -180 gives 180, and 0.03 gives 0.
    /// </summary>
    protected float CorrectRot(float rot) {
        float valueRot = 0;
        if (rot >= 0) {
            if (rot <= 0.05f)
                valueRot = 0;
            else {
                valueRot = rot <= 180 ? rot : rot - 360;
            }
        } else {
            if (rot >= -0.05f)
                valueRot = 0;
            else {
                valueRot = rot > -180 ? rot : rot + 360;
            }
        }
        return valueRot;
    }

    void AddListener() {
        // Event names are matched as strings, so they must equal the names the senders broadcast.
        Messenger<AerobaticType>.AddListener("StartAerobatic", new Callback<AerobaticType>(OnStartAerobatic));
        Messenger<Vector3, float, bool>.AddListener("ResetCameraoffsetTFRot", new Callback<Vector3, float, bool>(OnResetCameraoffsetTFRot));
        Messenger<float, EasingCurvesUtil.EaseType>.AddListener("ResetCameraAero", new Callback<float, EasingCurvesUtil.EaseType>(OnResetCameraAero));
        Messenger.AddListener("StopResetCameraAero", new Callback(OnStopResetCameraAero));
        Messenger<float>.AddListener("ResetAeroRotate", new Callback<float>(OnResetAeroRotate));
        Messenger<float>.AddListener("ResetFlyControl", new Callback<float>(OnResetFlyControl));
    }

    void RemoveListener() {
        // New delegates built from the same instance method compare equal to the ones added in
        // AddListener, so these removals match those registrations.
        Messenger<AerobaticType>.RemoveListener("StartAerobatic", new Callback<AerobaticType>(OnStartAerobatic));
        Messenger<Vector3, float, bool>.RemoveListener("ResetCameraoffsetTFRot", new Callback<Vector3, float, bool>(OnResetCameraoffsetTFRot));
        Messenger<float, EasingCurvesUtil.EaseType>.RemoveListener("ResetCameraAero", new Callback<float, EasingCurvesUtil.EaseType>(OnResetCameraAero));
        Messenger.RemoveListener("StopResetCameraAero", new Callback(OnStopResetCameraAero));
        Messenger<float>.RemoveListener("ResetAeroRotate", new Callback<float>(OnResetAeroRotate));
        Messenger<float>.RemoveListener("ResetFlyControl", new Callback<float>(OnResetFlyControl));
    }

    void OnStartAerobatic(AerobaticType aerobaticType) {
        if (!canSpecialMove())//是否允许特技
            return;
        if (aerobaticType == AerobaticType.None)
            return;

        // Any active DFM state, or the temp camera being current, is exited before the manoeuvre
        // starts.
        if (DFMStateMachine.dfmStateEnum != DfmStateEnum.None || CameraManager.inst.CurrentCamera == CameraManager.inst.tempCamera) {
            executeOrder.dfmStateMachine.ChangeToExitState();
        }
        playerControl.StartAerobatic(aerobaticType);
    }
}
