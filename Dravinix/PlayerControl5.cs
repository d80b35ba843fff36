/*
 * Drives the player's plane each frame, once StartOfPlayerControl has gathered its collaborators
 * from ExecuteOrder. UpdateOfPlayerControl reads pad or FlightAcceleration input and passes it to
 * FlyControl. It then either hands control to AerobaticsManager, or runs the DFM state machine and
 * the model and camera updates and moves the plane forward by playerSpeed plus
 * currentGravitySpeed. SpeedControl writes several of the public fields: playerSpeed, rotateSpeed,
 * gravityRotateSpeed and currentGravitySpeed. GetRotateSpeed and getDeltaTimeAcceleration turn
 * input acceleration into rotation through gravityRotateSpeed.
 */
using UnityEngine;
using Dravinix;

public class PlayerControl5 : MonoBehaviour
{
    Transform thisTransform;
    Transform modelTF;
    Transform layerX;

    public ExecuteOrder executeOrder;
    SpeedControl speedControl;
    public FlyControl flyControl;
    AerobaticsManager aerobaticsManager;
    DFMStateMachine dfmStateMachine;
    PlayerPlaneAction playerPlaneAction;

    public float forwardForce = 180;
    public float playerSpeed = 180;
    /// <summary>
    /// Speed taken from the common plane attributes in initAgilityData; the inspector value is
    /// replaced at start.
    /// </summary>
    public float lostSpeedSpeed = 100f;//失速下坠速度
    public float currentGravitySpeed;
    public Vector3 originRotateSpeed = new Vector3(40, 40, 0);
    public Vector3 rotateSpeed = new Vector3(40, 40, 0);
    public Vector3 gravityRotateSpeed;
    public Vector3 currentAcceleration = Vector3.zero;
    public Vector3 smoothAcceleration = Vector3.zero;
    /// <summary>
    /// Overwritten in Awake from FlightAcceleration.maxAcceleration, with x and y swapped to match
    /// yaw and pitch; the acceleration is two-dimensional, so z is 0.
    /// </summary>
    public Vector3 gravityRotateValue = new Vector3(0.4f, 0.375f, 0);
    public float sensitivityX = 1.0f;
    public float sensitivityY = 1.0f;
    public AnimationCurve animationClip = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public AnimationCurve YD = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public AnimationCurve YDReverse = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public AnimationCurve BD = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public AnimationCurve BDReverse = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public AnimationCurve SX = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public AnimationCurve CameraSX = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public float maxFighterAngle;
    public AnimationCurve modelRotateValueCurveZ = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public AnimationCurve modelRotateSpeedCurveZ = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public float modelRotateSpeedZ = 100;
    public float modelAngleDeltaThresholdZ = 60.0f;
    public float modelRotateZDelay = 0.5f;
    public float modelMaxRotateY = 3.0f;
    public AnimationCurve BDValueCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public AnimationCurve BDSpeedCurve = new AnimationCurve(new Keyframe(0, 0, 0, 1), new Keyframe(1, 1, 1, 0));
    public float BDDeltaThreshold = 1.0f;
    public float BDSpeed = 9;

    private AerobaticType aerobaticType;
    public AerobaticType AerobaticType { get { return aerobaticType; } }

    /// <summary>
    /// True means the next aerobatic frame calls Prepare instead of Update; that frame clears it,
    /// and only setSpecialReset sets it true again.
    /// </summary>
    private bool aerobaticFlag = true;

    /// <summary>
    /// Keeps AerobaticsManager updating after IsAerobatic goes false; setSpecialReset sets it, and
    /// the property lets other code clear it.
    /// </summary>
    private bool aerobaticLastStep;
    public bool AerobaticLastStep
    {
        set { aerobaticLastStep = value; }
        get { return aerobaticLastStep; }
    }

    public bool isYDForward = true;

    public bool IsAerobatic = false;

    void Awake()
    {
        // initAgilityData divides by these components, so they must be set before it runs.
        gravityRotateValue = new Vector3(FlightAcceleration.maxAcceleration.y,
           FlightAcceleration.maxAcceleration.x,
           0);
        thisTransform = transform;
        IsAerobatic = false;
    }

    /// <summary>
    /// Must be called before UpdateOfPlayerControl, which dereferences executeOrder, flyControl,
    /// aerobaticsManager and dfmStateMachine, all null until this method sets them.
    /// </summary>
    public void StartOfPlayerControl()
    {
        executeOrder = thisTransform.GetComponent<ExecuteOrder>();
        playerPlaneAction = executeOrder.playerPlaneAction;
        modelTF = executeOrder.FightRotate;
        layerX = executeOrder.LayerX;
        speedControl = executeOrder.speedControl;
        initAgilityData();
        flyControl = new FlyControl(thisTransform);
        flyControl.initTransfomrAndScript(executeOrder);
        aerobaticsManager = new AerobaticsManager();
        aerobaticsManager.Init(executeOrder);
        dfmStateMachine = thisTransform.GetComponent<DFMStateMachine>();
        DataMgrSingleton<FlyControllerParam>.Inst.UpdateParams(this, playerPlaneAction.PlaneProperty.RotateSpeed);
    }
    /// <summary>
    /// Makes ResetModelAnchor run once, on the first update.
    /// </summary>
    bool ResetFighter = false;
    public void UpdateOfPlayerControl()
    {
        // Copied every frame so that inspector changes reach FlightAcceleration before it samples
        // input.
        FlightAcceleration.sensitivityX = sensitivityX;
        FlightAcceleration.sensitivityY = sensitivityY;

        if (!ResetFighter)
        {
            ResetFighter = true;
            executeOrder.ResetModelAnchor();
        }

        Vector3 acceleration;
        // With a control pad the stick component is advanced and read; otherwise the static
        // FlightAcceleration is.
        if (MonoSingleton<LocalUserProfileManager>.inst.IsControlPad)
        {
            executeOrder.stickControl.UpdateOfJoyStickControl();
            acceleration = executeOrder.stickControl.currentAcceleration;
        }
        else
        {
            FlightAcceleration.OnUpdate();
            acceleration = FlightAcceleration.currentAcceleration;
        }

        flyControl.OnUpdate(acceleration);
        currentAcceleration = acceleration;

        // In this branch only AerobaticsManager and, outside Climbout, the camera forward position
        // are updated; the DFM state machine does not run and the plane is not translated here.
        if (IsAerobatic)
        {
            if (aerobaticFlag)
            {
                aerobaticFlag = false;
                aerobaticsManager.Prepare();
            }
            else
            {
                aerobaticsManager.Update();
                if (this.AerobaticType != AerobaticType.Climbout)
                    flyControl.setCameraFowwardPosition(
                        speedControl.isUpSpeed ? speedControl.zoomOutAdjustTime :
                            speedControl.zoomInAdjustTime);
            }
        }
        else
        {
            // setSpecialReset sets this, so the manager keeps being updated after the aerobatic
            // ends until AerobaticLastStep is set false.
            if (aerobaticLastStep)
            {
                aerobaticsManager.Update();
            }

            // dfmStateEnum is static, so its value is shared by every DFMStateMachine.
            if (DFMStateMachine.dfmStateEnum == DfmStateEnum.Common)
            {
                dfmStateMachine.UpdateOfDFMStateMachine();
                flyControl.setGravityMove(currentAcceleration, true);
                flyControl.setFighterLocal(modelTF, layerX, FlyControl.SmoothInput, maxFighterAngle);
                //改变飞机显示大小
                flyControl.setFighterPosition(modelTF, 0.8f);
            }
            else
            {
                if (DFMStateMachine.dfmStateEnum == DfmStateEnum.Following)
                {
                    dfmStateMachine.UpdateOfDFMStateMachine();
                }
                 
                flyControl.setGravityMove(currentAcceleration, true);
                if (DFMStateMachine.dfmStateEnum == DfmStateEnum.Following)
                {
                    // Following adds the state machine's followOffset to the vertical input and
                    // clamps the result to ±0.4: SmoothInput.y 0.3 plus followOffset 0.2 gives
                    // 0.5, which is clamped to 0.4.
                    Vector3 dfmModelTargetOffset = FlyControl.SmoothInput + new Vector3(0, dfmStateMachine.followOffset, 0);
                    dfmModelTargetOffset.y = Mathf.Clamp(dfmModelTargetOffset.y, -0.4f, 0.4f);
                    flyControl.setFighterLocal(modelTF, layerX, dfmModelTargetOffset, maxFighterAngle);
                }
                else
                    flyControl.setFighterLocal(modelTF, layerX, FlyControl.SmoothInput, maxFighterAngle);

                // In the non-Common states the camera is re-adjusted only while the speed control
                // reports released.
                if (isCameraAdjust())
                {
                    flyControl.setCameraFowwardPosition(speedControl.isUpSpeed ? speedControl.zoomOutAdjustTime : speedControl.zoomInAdjustTime);
                }

                flyControl.DoGeneralFollow();
            }

            // The early return skips only the forward translation; everything above it has already
            // run this frame.
            if (BattleManager.Inst.IsInMovie)
            {
                //飞机进场时不执行位移
                return;
            }

            // currentGravitySpeed comes from SpeedControl and is negative when climbing and
            // positive when diving: playerSpeed 180 with -20 moves the plane 160 units per second
            // along its own forward axis.
            thisTransform.Translate(0, 0, (playerSpeed + currentGravitySpeed) * Time.deltaTime);

        }
    }

    #region
    public void initAgilityData()
    {
        // Speeds restart from the plane's properties, and forwardForce gets the same starting
        // value.
        playerSpeed = playerPlaneAction.PlaneProperty.NormalSpeed;
        forwardForce = playerSpeed;
        lostSpeedSpeed = DataMgrSingleton<PlaneCommonAttr>.Inst.LostSpeedSpeed;
        originRotateSpeed.x = originRotateSpeed.y = playerPlaneAction.PlaneProperty.RotateSpeed;
        rotateSpeed = originRotateSpeed;
        // Dividing by gravityRotateValue makes input equal to the maximum acceleration give
        // exactly rotateSpeed: RotateSpeed 40 with gravityRotateValue.x 0.4 gives 100, and 100 ×
        // 0.4 = 40.
        gravityRotateSpeed.x = rotateSpeed.x / gravityRotateValue.x;
        gravityRotateSpeed.y = rotateSpeed.y / gravityRotateValue.y;
    }

    /// <summary>
    /// Gives the per-second rotation for the given acceleration, component by component; z is
    /// always 0.
    /// </summary>
    public Vector3 GetRotateSpeed(Vector3 currentAcceleration)
    {
        Vector3 deltaRotateSpeed = new Vector3(gravityRotateSpeed.x * currentAcceleration.x,
            gravityRotateSpeed.y * currentAcceleration.y, 0);
        return deltaRotateSpeed;
    }

    /// <summary>
    /// Same product scaled by Time.deltaTime, giving this frame's rotation: at 60 fps, acceleration
    /// 0.4 on x with gravityRotateSpeed.x 100 gives about 0.67.
    /// </summary>
    public Vector3 getDeltaTimeAcceleration(Vector3 currentAcceleration)
    {
        Vector3 deltaRotate = currentAcceleration * Time.deltaTime;
        deltaRotate.x *= gravityRotateSpeed.x;
        deltaRotate.y *= gravityRotateSpeed.y;
        return deltaRotate;
    }
    #endregion

    bool isCameraAdjust()
    {
        if (speedControl.isReleased)
            return true;
        return false;
    }

    /// <summary>
    /// Ends the aerobatic, keeps AerobaticsManager updating through aerobaticLastStep, and re-arms
    /// Prepare for the next aerobatic.
    /// </summary>
    public void setSpecialReset()
    {
        IsAerobatic = false;
        aerobaticLastStep = true;
        aerobaticFlag = true;
    }

    /// <summary>
    /// aerobaticFlag is not touched here, so Prepare runs on the next update only if it is still
    /// true from its initial value or from setSpecialReset.
    /// </summary>
    public void StartAerobatic(AerobaticType aerobaticType)
    {
        this.aerobaticType = aerobaticType;
        IsAerobatic = true;
    }
}
