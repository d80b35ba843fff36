/*
 * Sets up and drives a player plane. It finds the plane's nested child transforms, hands the
 * shared ones to FlyController and AeroController, and applies flight parameters. It then runs
 * both controllers every frame and shapes the engine sound from the current power state. This
 * class has no Awake or Start, so an outside caller must call AwakeExecuteOrder before
 * StartOfExecuteOrder, because the second relies on the transforms the first finds. GameOver and
 * ManualPauseGame messages mute the engine or stop and restart the spinning EccentricWheel, and
 * the listeners are removed in OnDestroy.
 */
using UnityEngine;
using Dravinix;

public class ExecuteOrder : MonoBehaviour
{
    //功能组件脚本
    public FlyController flyController;     //飞机基本属性脚本
    public AeroController aeroController;   //平飞属性脚本
    public PlayerPlaneAction playerPlaneAction;     //获取飞机的属性
    public DFMStateMachine dfmStateMachine; //DFM脚本，UI的子弹数，导弹数等
    public SpeedLineManager speedLineManager;   //加速效果
    public JoyStickEF3 stickControl;        // 摇杆控制组件
    public AudioSource planeAudioSource;    //飞机的声音组件
    PlayerEnterAnimTrigger enterAnim;

    //旧版飞行控制的组件
    public PlayerControl5 playerControl;
    public ZoomCameraCombine zoomCameraCombine;
    public SpeedControl speedControl;

    //摄像机参数
    public Transform cameraOffsetTF;  //offset父物体
    public Transform cameraOffsetTemp;//附带的临时摄影机
    public Transform playerTempTF;    //模型临时跟随的父物体

    public Transform cameraTF;        //实际的摄影机
    public Vector3 cameraZoomVelocity = Vector3.zero;

    //飞机模型对象
    public Transform thisTransform;            //这个动态创建对象的的transform
    Transform fighterTF;        //飞机的transform
    Transform fightRotate, aeroRotate, layerX;  //飞机的旋转
    Transform modelMaster, realModel;     //不转动的模型，用于显示

    /// <summary>
    /// SmoothDamp velocities kept across frames, so volume and pitch glide between power states
    /// instead of jumping.
    /// </summary>
    float volumeVelocity, pitchVelocity;
    /// <summary>
    /// Engine volume captured on the first audio update; -1 marks it as not yet read.
    /// </summary>
    float orgPlaneVolome = -1f;


    /// <summary>
    /// Read-only access to the transforms found in initTransform; they stay null until
    /// AwakeExecuteOrder has run.
    /// </summary>
    public Transform FighterTF
    {
        get { return fighterTF; }
    }

    public Transform FightRotate
    {
        get { return fightRotate; }
    }

    public Transform AeroRotate
    {
        get { return aeroRotate; }
    }

    public Transform LayerX
    {
        get { return layerX; }
    }

    public Transform ModelMaster
    {
        get { return modelMaster; }
    }

    public Transform RealModel
    {
        get { return realModel; }
    }

    #region 初始化
    public void AwakeExecuteOrder()
    {
        // Cached first because initTransform searches from thisTransform.
        thisTransform = transform;

        // 找到飞机内所有的transform
        initTransform();

        // 注册事件
        AddListener();
    }

    public void StartOfExecuteOrder()
    {
        // 初始化各个部件的脚本
        initScript();

        // 设置初始数据
        SetFlyParams();

        // 执行飞行控制脚本
        flyController.DoStart();        
    }

    /// <summary>
    /// Snaps the Fighter child back to its parent's origin with no rotation.
    /// </summary>
    public void ResetModelAnchor()
    {
        fighterTF.localPosition = Vector3.zero;
        fighterTF.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Walks a fixed child path (Fighter, FighterRotate, AeroRotate, LayerX, then Model and
    /// Master). Each Find is called on the result of the one before, so a renamed node leaves a
    /// null that the next lookup dereferences.
    /// </summary>
    void initTransform()
    {
        planeAudioSource = this.GetComponent<AudioSource>();
        // The engine clip is loaded here but not started; volume and pitch are shaped later in
        // UpdateAudioSourceVolume.
        planeAudioSource.clip = UnitsAudioHelper.GetAudioClip("PlaneFlySound");

        cameraOffsetTF = thisTransform.Find("CameraOffset");
        cameraOffsetTemp = thisTransform.Find("CameraOffsetTemp");

        // The camera the controllers move is the scene's main camera, not a child of this object.
        cameraTF = Camera.main.camera.transform;

        fighterTF = thisTransform.Find("Fighter");
        fightRotate = fighterTF.Find("FighterRotate");
        aeroRotate = fightRotate.Find("AeroRotate");
        layerX = aeroRotate.Find("LayerX");
        realModel = layerX.Find("EccentricWheel/Model");
        modelMaster = layerX.Find("Master");
        playerTempTF = thisTransform.Find("PlayerTemp");
    }

    //初始化飞行控制里相关参数
    void InitNewFlyComponent()
    {
        //飞行相关
        flyController.planeTrans = this.transform;
        // Both controllers are handed the same model, aero and camera transforms, so they act on
        // one shared hierarchy; this needs initTransform to have run.
        flyController.modelTrans = fightRotate;
        flyController.cameraTrans = cameraTF;
        flyController.cameraAeroTrans = cameraOffsetTF.Find("CameraAero");
        flyController.modelAeroTrans = aeroRotate;
        flyController.cameraParentTrans = cameraOffsetTF;

        aeroController.modelTrans = fightRotate;
        aeroController.cameraAeroTrans = cameraOffsetTF.Find("CameraAero");
        aeroController.cameraTrans = cameraTF;
        aeroController.modelAeroTrans = aeroRotate;
        aeroController.cameraParentTrans = cameraOffsetTF;
    }

    //飞行参数统一修改入口
    void SetFlyParams()
    {
        // Base speed and agility come from the plane's properties, and the config-file and dynamic
        // arguments are applied after them, in that order.
        flyController.planeSpeed = playerPlaneAction.PlaneProperty.NormalSpeed;
        flyController.agility = playerPlaneAction.PlaneProperty.RotateSpeed;

        FlySystemParamsSetter paramSetter = new FlySystemParamsSetter(new EFFlyCfgDataProvider());
        paramSetter.ApplyArgsFromConfigFile(flyController);
        paramSetter.ApplyDynamicArgs(flyController);

        // Assigned last, so this value stands whatever the setter wrote; a RotateSpeed of 3 gives
        // (3, 3).
        flyController.flyParams.planeRotateSpeed = Vector2.one * playerPlaneAction.PlaneProperty.RotateSpeed;
    }

    /// <summary>
    /// Puts the flight and stunt controllers back to their start after the plane is destroyed.
    /// </summary>
    public void ResetAllAfterDestoryUnit()
    {
        flyController.ResetAfterDestoryUnit();
        aeroController.ResetAfterDestoryUnit();
    }

    /// <summary>
    /// Components come from this object, the joystick from the HUD page singleton, and the speed
    /// line manager from anywhere in the scene. InitNewFlyComponent needs flyController and
    /// aeroController set first.
    /// </summary>
    void initScript()
    {
        flyController = this.GetComponent<FlyController>();
        aeroController = this.GetComponent<AeroController>();
        dfmStateMachine = this.GetComponent<DFMStateMachine>();
        playerPlaneAction = this.GetComponent<PlayerPlaneAction>();
        enterAnim = this.GetComponent<PlayerEnterAnimTrigger>();

        stickControl = MonoSingleton<HUDPageLogic>.inst.joystickControl;
        speedLineManager = FindObjectOfType(typeof(SpeedLineManager)) as SpeedLineManager;

        InitNewFlyComponent();
    }
    #endregion

    void Update()
    {
        // 暂停或入场动画未结束时不更新，让飞机固定在原位置
        if (TimeEx.IsPaused)
            return;

        // enterAnim is assigned in initScript, so StartOfExecuteOrder must have run before this
        // check is reached.
        if (!enterAnim.IsFinished)
            return;

        //执行飞行控制
        flyController.DoUpdate();
        aeroController.DoUpdate();

        // Audio is updated after both controllers, so it follows this frame's power state.
        UpdateAudioSourceVolume();
    }

    void OnDestroy()
    {
        // Unity's null check skips this when the offset object was never found or is already
        // destroyed.
        if (cameraOffsetTF)
            Destroy(cameraOffsetTF.gameObject);

        // Pairs with AddListener so the messenger keeps no handlers of a destroyed object.
        RemoveListener();
    }

    /// <summary>
    /// 改变飞机声音
    /// </summary>
    void UpdateAudioSourceVolume()
    {
        if (flyController == null)
            return;

        PowerState _powerState = flyController.powerState;
        FlyParams _flyParams = flyController.flyParams;
        // Read once, so every later target is an offset from the volume the source had before any
        // adjustment.
        if (orgPlaneVolome < 0f)
            orgPlaneVolome = planeAudioSource.volume;

        // Speed-up eases over the configured speedUpTime; the other states use fixed times of 0.3
        // s or 0.2 s.
        float _speedUpDamping = _flyParams.speedUpTime;
        float _normalModeDamping = 0.3f;
        float _oprateDamping = 0.3f;
        float _oprateSmallDamping = 0.2f;

        // Example: with an original volume of 0.4, speeding up heads toward 1.0 at pitch 2.5,
        // slowing down toward 0.3 at pitch 0.8, and every other state back to 0.4 at pitch 1.
        if (_powerState == PowerState.SpeedUp)
        {
            planeAudioSource.volume = Mathf.SmoothDamp(planeAudioSource.volume, orgPlaneVolome + 0.6f, ref volumeVelocity, _speedUpDamping);
            planeAudioSource.pitch = Mathf.SmoothDamp(planeAudioSource.pitch, 2.5f, ref pitchVelocity, _speedUpDamping);
        }
        else if (_powerState == PowerState.SpeedDown)
        {
            planeAudioSource.volume = Mathf.SmoothDamp(planeAudioSource.volume, orgPlaneVolome - 0.1f, ref volumeVelocity, _oprateDamping);
            planeAudioSource.pitch = Mathf.SmoothDamp(planeAudioSource.pitch, 0.8f, ref pitchVelocity, _oprateDamping);
        }
        else if (_powerState == PowerState.AdjustFromSpeedUp)
        {
            // Returning from a speed-up settles faster (0.2 s) than returning from a slow-down or
            // normal flight (0.3 s).
            planeAudioSource.volume = Mathf.SmoothDamp(planeAudioSource.volume, orgPlaneVolome, ref volumeVelocity, _oprateSmallDamping);
            planeAudioSource.pitch = Mathf.SmoothDamp(planeAudioSource.pitch, 1f, ref pitchVelocity, _oprateSmallDamping);
        }
        else if (_powerState == PowerState.AdjustFromSpeedDown)
        {
            planeAudioSource.volume = Mathf.SmoothDamp(planeAudioSource.volume, orgPlaneVolome, ref volumeVelocity, _normalModeDamping);
            planeAudioSource.pitch = Mathf.SmoothDamp(planeAudioSource.pitch, 1f, ref pitchVelocity, _normalModeDamping);
        }
        else
        {
            planeAudioSource.volume = Mathf.SmoothDamp(planeAudioSource.volume, orgPlaneVolome, ref volumeVelocity, _normalModeDamping);
            planeAudioSource.pitch = Mathf.SmoothDamp(planeAudioSource.pitch, 1f, ref pitchVelocity, _normalModeDamping);
        }
    }

    #region 事件处理
    void AddListener()
    {
        Messenger.AddListener("GameOver", OnGameOver);
        Messenger<bool>.AddListener("ManualPauseGame", OnManualPauseGame);
    }

    void RemoveListener()
    {
        Messenger.RemoveListener("GameOver", OnGameOver);
        Messenger<bool>.RemoveListener("ManualPauseGame", OnManualPauseGame);
    }

    void OnGameOver()
    {
        // Game over silences the engine and stops the wheel; only a resume message re-enables the
        // spin, and nothing in this class unmutes the sound.
        planeAudioSource.mute = true;

        SetEccentricWheelSpin(false);
    }

    void OnManualPauseGame(bool isPuase)
    {
        if (isPuase)
            SetEccentricWheelSpin(false);
        else
            SetEccentricWheelSpin(true);
    }

    /// <summary>
    /// Looks the EccentricWheel child up on each call and does nothing if it or its SimpleSpin is
    /// missing.
    /// </summary>
    void SetEccentricWheelSpin(bool enableSpin)
    {
        Transform eccentricWheelTransform = layerX.Find("EccentricWheel");
        if (eccentricWheelTransform != null)
        {
            SimpleSpin spin = eccentricWheelTransform.GetComponent<SimpleSpin>();
            if (spin != null)
            {
                spin.enabled = enableSpin;
            }
        }
    }
    #endregion
}
