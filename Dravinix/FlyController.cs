/*
 * Drives the player plane each frame from tilt or joystick input, handing the steering vector to
 * the flight, balance, power, camera-follow, aerobatic and autopilot subsystems. DoStart must run
 * before DoUpdate: it creates the energy provider and speeding effect, initialises each subsystem
 * with this controller, captures the neutral tilt, and binds the input system to
 * FlightAcceleration. Speed and aerobatic requests arrive as Messenger events while the component
 * is enabled. Those handlers only set powerState or the aerobatic flags, and DoUpdate acts on
 * them. Limits on model and camera angles start at zero and ramp toward their flyParams values.
 */
using System;
using UnityEngine;
using ObscuredTypes;
using Dravinix;

public class FlyController : MonoBehaviour
{

    public Transform planeTrans;
    public Transform modelTrans;
    public Transform cameraTrans;
    public Transform cameraAeroTrans;
    public Transform modelAeroTrans;
    public Transform cameraParentTrans;
    public AeroController aero;
    [Space(20)] public InputSystemEF inputSystem;
    [Space(20)] public FlySystem flySystem;
    public BalanceSystem balanceSystem;
    public AutoPilotSystem pilotSystem;
    public PowerSystem powerSystem;
    public CameraFollowSystem followSystem;
    public bool autoFindBalance = true;
    public bool powerOn = true;
    public ISpeedingEffect speedingEffect { get; private set; }

    /// <summary>
    /// isAerobatic marks an aerobatic that is running. aerobaticLastStep keeps aeroManager updating
    /// after setSpecialReset clears isAerobatic.
    /// </summary>
    [Space(20)] public bool isAerobatic;
    public bool aerobaticLastStep;
    public bool aerobaticFlag = true;
    public float aeroHorizRoolLerpScale = 2f;
    public AerobaticType aerobaticType;
    public AeroManager aeroManager;
    [Space(20)] public FlyParams flyParams;
    [Space(20)] public HorizRollArgs horizRollArgs;
    public FlipFlopArgs flipFlopArgs;
    public ClimboutArgs climboutArgs;

    private DFMStateMachine dfmStateMachine;


    [Range(36,56)]
    [Header("Sheft + F 应用属性")]
    [Header("敏捷值(模拟数值)")]
    public ObscuredFloat agility = 36;

    [Range(120f, 500f)]
    [Header("飞机正常速度(模拟数值)")]
    public ObscuredFloat planeSpeed = 160;

    /// <summary>
    /// Overwrites any inspector value, so planeTrans is always this object's own transform.
    /// </summary>
    private void Awake()
    {
        planeTrans = transform;
    }

    private void OnEnable()
    {
        AddListener();
    }

    /// <summary>
    /// Dropping to Normal means a held speed-up does not resume, and keep draining energy, when the
    /// component is enabled again.
    /// </summary>
    private void OnDisable()
    {
        powerState = PowerState.Normal;
        RemoveListener();
    }

    /// <summary>
    /// Undoes the FlightAcceleration binding made in DoStart.
    /// </summary>
    private void OnDestroy()
    {
        FlightAcceleration.ClearInputSystem();
    }

    public PlayerPlaneHierarchyKeeper Keeper;
    IEnergyProvider energyProvider;

    /// <summary>
    /// Keeper must already be set, since the speeding effect is built from it; OnValidate fills it
    /// in the editor. dfmStateMachine stays null when there is no such component, and
    /// DoDfmStateMachineUpdate checks for that.
    /// </summary>
    public void DoStart()
    {
        speedingEffect = new SpeedingEffectEF(this.Keeper);

        energyProvider = new EnergyProviderEF();
        flySystem.Init(this);
        balanceSystem.Init(this);
        pilotSystem.Init(this);
        followSystem.Init(this);
        powerSystem.Init(this);
        aeroManager.Init(this, aero);
        inputSystem.Init(this.gameObject);
        SetNeutralVector();

        FlightAcceleration.BindInputSystem(inputSystem);

        dfmStateMachine = gameObject.GetComponent<DFMStateMachine>();

        energyProvider.Init(gameObject);
    }

    private Vector2 currentAcceleration;
    public void DoUpdate()
    {

        Keyboard();
        {
            // Shrinks by 0.1 per second; the clamp below holds it between
            // flyParams.directionSmoothTime and 0.2.
            directionSmoothTime -= Time.deltaTime * 0.1f;
            cameraMaxPositionX += Time.deltaTime * flyParams.cameraPositionXUpTime;
            modelUpMaxAngleX += Time.deltaTime * flyParams.modelAngleUpTime;
            // The down limit grows at the up rate scaled by the down/up cap ratio, so both reach
            // their caps together. With modelAngleUpTime 10, up cap 30 and down cap 15, the up
            // limit grows 10 per second and the down limit 5, and both cap after 3 s. The camera
            // limits use the same scheme.
            modelDownMaxAngleX += Time.deltaTime
                                  * flyParams.modelAngleUpTime * flyParams.modelDownMaxAngleX / flyParams.modelUpMaxAngleX;
            cameraUpAngleX += Time.deltaTime * flyParams.cameraAngleUpTime;
            cameraDownAngleX += Time.deltaTime *flyParams.cameraAngleUpTime
                                * flyParams.cameraDownAngleX / flyParams.cameraUpAngleX;
            // Grows by modelMaxAngleZ x modelMaxAngleZUpTime per second, so it reaches its cap
            // after 1 / modelMaxAngleZUpTime seconds, e.g. 2 s for 0.5.
            modelMaxAngleZ += Time.deltaTime * flyParams.modelMaxAngleZ * flyParams.modelMaxAngleZUpTime;

            cameraMaxPositionX = Mathf.Clamp(cameraMaxPositionX, 0, flyParams.cameraMaxPositionX);
            modelUpMaxAngleX = Mathf.Clamp(modelUpMaxAngleX, 0, flyParams.modelUpMaxAngleX);
            modelDownMaxAngleX = Mathf.Clamp(modelDownMaxAngleX, 0, flyParams.modelDownMaxAngleX);
            cameraUpAngleX = Mathf.Clamp(cameraUpAngleX, 0, flyParams.cameraUpAngleX);
            cameraDownAngleX = Mathf.Clamp(cameraDownAngleX, 0, flyParams.cameraDownAngleX);
            modelMaxAngleZ = Mathf.Clamp(modelMaxAngleZ, 0, flyParams.modelMaxAngleZ);
            directionSmoothTime = Mathf.Clamp(directionSmoothTime, flyParams.directionSmoothTime, 0.2f);
            // Parameters are pushed before each input update, so changes to flyParams affect the
            // same frame's reading.
            inputSystem.SetParams(flyParams.sensitivity, flyParams.maxAcceleration,flyParams.inputSmoothCacheCnt);
            inputSystem.DoUpdate();
            currentAcceleration = inputSystem.GetInput();
        }

        // While autopiloting, manual power, rotation, aerobatics and balance are all skipped; the
        // state machine and AutoPilot below still run every frame.
        if (!pilotSystem.isAutoPiloting)
        {
            if (powerOn)
            {
                if (powerState == PowerState.SpeedUp)
                {
                    //加速耗油
                    bool isReduce = energyProvider.ReduceEnergy();
                    // When the provider reports no energy, the speed-up ends straight to Normal,
                    // skipping AdjustFromSpeedUp, and a tip is shown. This check runs every frame
                    // that SpeedUp is held.
                    if (!isReduce)
                    {
                        powerState = PowerState.Normal;
                        MonoSingleton<TextManager>.Inst.ShowDFMTip(LanguageManager.GetValue("OutOfEnergy"));
                    }
                   
                }

                powerSystem.Move(currentAcceleration,powerState);
            }
            if (isAerobatic)
            {
                // Prepare runs only on the first frame of an aerobatic; setSpecialReset and
                // ResetAfterDestoryUnit re-arm the flag.
                if (aerobaticFlag)
                {
                    aerobaticFlag = false;
                    aeroManager.Prepare();
                }
                aeroManager.Update();
            }
            else if (aerobaticLastStep)
            {
                aeroManager.Update();
            }

            // During FlipFlop and Climbout, plane and model rotation and camera follow are
            // suspended; any other aerobatic type keeps them running alongside aeroManager.
            if (isAerobatic && aerobaticType == AerobaticType.FlipFlop)
            {

            }
            else if (isAerobatic && aerobaticType == AerobaticType.Climbout)
            {
                   
            }
            else
            {
                flySystem.PlaneRotate(currentAcceleration);
                flySystem.ModelRotate(currentAcceleration);
                followSystem.CameraFollow(currentAcceleration,powerState);
            }
           
            if (autoFindBalance && !isAerobatic)
            {
                balanceSystem.KeepBalance(currentAcceleration);
            }
        }
        
        DoDfmStateMachineUpdate();

        pilotSystem.AutoPilot(currentAcceleration);

    }

    /// <summary>
    /// Advances the state machine only when it exists, no aerobatic is running, and the shared
    /// static state is BackToCenter or Following; in any other state nothing happens.
    /// </summary>
    private void DoDfmStateMachineUpdate()
    {
        if (dfmStateMachine != null && !isAerobatic)
        {
            if (DFMStateMachine.dfmStateEnum == DfmStateEnum.BackToCenter)
            {
                dfmStateMachine.UpdateOfDFMStateMachine();
                return ;
            }
            else
            {
                if (DFMStateMachine.dfmStateEnum == DfmStateEnum.Following)
                {
                    dfmStateMachine.UpdateOfDFMStateMachine();
                }
                return;
            }
        }

    }

    /// <summary>
    /// Maps an angle in degrees into (-180, 180] and treats magnitudes up to 0.05 as exactly 0.
    /// Examples: 270 gives -90, 180 gives 180, -180 gives 180, -190 gives 170, 0.03 gives 0. At
    /// most one 360 shift is applied, so 600 gives 240.
    /// </summary>
    public static float CorrectRot(float rot)
    {
        float DefaultX = 0;
        if (rot >= 0)
        {
            if (rot <= 0.05f)
            {
                DefaultX = 0;
            }
            else
                DefaultX = rot <= 180 ? rot : rot - 360;
        }
        else
        {
            if (rot >= -0.05f)
            {
                DefaultX = 0;
            }
            else
                DefaultX = rot > -180 ? rot : rot + 360;
        }
        return DefaultX;
    }

    /// <summary>
    /// Ends the current aerobatic but keeps aeroManager.Update running through aerobaticLastStep,
    /// and re-arms Prepare for the next aerobatic.
    /// </summary>
    public void setSpecialReset()
    {
        isAerobatic = false;
        aerobaticLastStep = true;
        aerobaticFlag = true;
    }

    /// <summary>
    /// Clears the power, aerobatic and autopilot flags, resets input smoothing, camera and flight,
    /// and zeroes the ramped limits so DoUpdate grows them again from scratch.
    /// </summary>
    public void ResetAfterDestoryUnit()
    {
        powerState = PowerState.Normal;
        isAerobatic = false;
        aerobaticLastStep = false;
        aerobaticFlag = true;
        aerobaticType = AerobaticType.None;
        pilotSystem.isAutoPiloting = false;
        inputSystem.Reset();
        followSystem.Reset();
        flySystem.Reset();

        cameraMaxPositionX = 0;
        modelUpMaxAngleX = 0;
        modelDownMaxAngleX = 0;
        cameraUpAngleX = 0;
        cameraDownAngleX = 0;
        modelMaxAngleZ = 0;
    }

    public void ResetAfterBuildUnit()
    {

    }

    /// <summary>
    /// Current limits, which DoUpdate raises from zero toward the matching flyParams caps and
    /// clamps there.
    /// </summary>
    public float cameraMaxPositionX;
    public float modelUpMaxAngleX;
    public float modelDownMaxAngleX;
    public float cameraUpAngleX;
    public float cameraDownAngleX;
    public float modelMaxAngleZ;
    public float directionSmoothTime ;

    public void SetNeutralVector()
    {
        inputSystem.SetNeutralVector();
    }

    /// <summary>
    /// Requests are ignored while autopiloting or while an aerobatic is running, so the first
    /// request holds until isAerobatic is cleared.
    /// </summary>
    void StartAero(AerobaticType type)
    {
        if (!pilotSystem.isAutoPiloting && !isAerobatic)
        {
            isAerobatic = true;
            aerobaticType = type;
        }
    }

    public PowerState powerState;

    /// <summary>
    /// speedUpStartTime is stamped only on entering SpeedUp, so repeated press events do not
    /// restart it.
    /// </summary>
    void PressSpeedUp()
    {
        if (powerState != PowerState.SpeedUp)
        {
            followSystem.speedUpStartTime = Time.time;
        }
        powerState = PowerState.SpeedUp;
    }

    void ReleaseSpeedUp()
    {
        powerState = PowerState.AdjustFromSpeedUp;
    }

    void PressSpeedDown()
    {
        powerState = PowerState.SpeedDown;
    }

    void ReleaseSpeedDown()
    {
        powerState = PowerState.AdjustFromSpeedDown;
    }

    void Keyboard()
    {
    }

    void AddListener()
    {
        Messenger<AerobaticType>.AddListener("StartAerobatic", OnStartAerobatic);
        Messenger<bool>.AddListener("UpSpeedAction", OnUpSpeedAction);
        Messenger<bool>.AddListener("DownSpeedAction", OnDownSpeedAction);
    }

    void RemoveListener()
    {
        Messenger<AerobaticType>.RemoveListener("StartAerobatic", OnStartAerobatic);
        Messenger<bool>.RemoveListener("UpSpeedAction", OnUpSpeedAction);
        Messenger<bool>.RemoveListener("DownSpeedAction", OnDownSpeedAction);
    }

    void OnStartAerobatic(AerobaticType aeroType)
    {
        StartAero(aeroType);
    }

    void OnUpSpeedAction(bool isPress)
    {
        if (isPress)
        {
            PressSpeedUp();
        }
        else
        {
            ReleaseSpeedUp();
        }
    }

    void OnDownSpeedAction(bool isPress)
    {
        if (isPress)
        {
            PressSpeedDown();
        }
        else
        {
            ReleaseSpeedDown();
        }
    }

    /// <summary>
    /// Unity calls this in the editor, and it points Keeper at the sibling
    /// PlayerPlaneHierarchyKeeper that DoStart needs.
    /// </summary>
    void OnValidate()
    {
        Keeper = GetComponent<PlayerPlaneHierarchyKeeper>();
    }
}
