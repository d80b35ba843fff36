/*
 * Runs three special aircraft maneuvers frame by frame through the SpecialRotate overrides: a
 * sideways roll, a vertical up loop and a vertical down pull. specialInit picks the set-up from
 * playerControl.isHorizonMove and isLeftMove, then the matching set… method is called every frame.
 * Each frame it moves thisTransform with a local Translate, turns the root or the model node, and
 * eases the camera offset node and the ZoomCameraCombine zoom values. The inherited specialRotated
 * vector holds the maneuver angle and picks the phase, while the velocity fields passed by ref
 * keep each SmoothDamp continuous across frames. Each maneuver ends in a reset method that clears
 * this state and calls playerControl.setSpecialReset, and initTransfomrAndScript must run before
 * any of it.
 */
using UnityEngine;

public class SpecialRotateEF3 : SpecialRotate{

	#region property
	public UnityEngine.Transform thisTransform;//飞机根节点
    /// <summary>
    /// The roll copies the model pose into this node and builds the model's local euler from it;
    /// the vertical paths set its rotation to balanceRotate and hang the camera offset under it.
    /// </summary>
    private UnityEngine.Transform playerTempTF;//模拟父节点，不受方向影响
    private UnityEngine.Transform modelTF;//跟飞机模型节点
	/// <summary>
	/// Vertical maneuvers detach this node (parent = null), so it stays put in world space unless
	/// shifted by the player's displacement, until it is reparented.
	/// </summary>
	private UnityEngine.Transform cameraOffsetTF;//跟镜头根节点
    private UnityEngine.Transform cameraOffsetTempTF;//Camera洄旋需求,13.11.5
	//脚本
    private PlayerControl5		 playerControl;
    private FlyControl           flyControl;
	private ZoomCameraCombine	 zoomCameraCombine;
	
	/// <summary>
	/// Per-axis SmoothDamp velocity for specialRotated; cleared together with it on every reset.
	/// </summary>
	private UnityEngine.Vector3	 specialRotateVelocity = UnityEngine.Vector3.zero;
    /// <summary>
    /// Shared by setModelPositionOne and setVerticleCameraOffsetPositionOne; both reset paths zero
    /// it so no leftover velocity carries into the next maneuver.
    /// </summary>
    private UnityEngine.Vector3  srcVelocity = Vector3.zero;//水平模型向量
    /// <summary>
    /// Velocity of the second roll phase; handed to flyControl.fighterLocalPositionVelocity when
    /// that phase finishes.
    /// </summary>
    private UnityEngine.Vector3 srcVelocity2 = Vector3.zero;
    /// <summary>
    /// Only z is read here: the roll runs while specialRotated.z is at most 720 and is damped
    /// toward 750, a target past the threshold, so the threshold is crossed in finite time.
    /// </summary>
    public UnityEngine.Vector3   specialMoveScale = new Vector3(180, 0, 720);//飞机缩放比尔
    /// <summary>
    /// SmoothDampAngle velocities for the camera offset and model euler resets; zeroed whenever one
    /// of those resets completes.
    /// </summary>
    private UnityEngine.Vector3  srcAngleVelocity = Vector3.zero;
    /// <summary>
    /// Euler target orientation used by the vertical paths for playerTempTF and for the auto adjust
    /// helpers.
    /// </summary>
    public UnityEngine.Vector3 balanceRotate = Vector3.zero;//飞机平衡角度,13.7.19
    private float playerTempSpeedVelocity = 0;

    /// <summary>
    /// Set true once the pitch phase ends (past 70 in the pull, end of step 1 in the loop); the
    /// camera methods branch on it.
    /// </summary>
    public bool isVerticleSpecialRotateAngleOver = false;//垂直打洞，悬浮状态前俯、后仰角度是否完成，前俯值<70

	/// <summary>
	/// Length in seconds of the window after the pull reaches 70, during which only a third of the
	/// vertical acceleration is applied.
	/// </summary>
	private float verticalSpeedStaticTime = 0.25f;//打洞悬浮状态静止界面，关键是打洞界面,.13.7.16
    private float verticalSpeedStartTime = 0;//打洞悬浮起始开始计时

    /// <summary>
    /// Cleared at the end of loop step 1 and set again by every reset.
    /// </summary>
    public bool isAutoAdjustOver = true;//悬浮状态是否调整完成，用以终止所有一切攻击

    /// <summary>
    /// Used as degrees per second: autoAdjustPlayer2 multiplies its argument by Time.deltaTime for
    /// RotateTowards.
    /// </summary>
    private float autoAdjustTime = 120f;//自动调整回正的速度
    private float autoAdjustTimeVelocity = 0;//调整时间变速度
    private Vector3 autoAdjustVelocity = Vector3.zero;//调整飞机角度的速度

    /// <summary>
    /// One component per zoom axis: x for right, y for up, z for forward.
    /// </summary>
    private Vector3 cameraZoomVelocity = Vector3.zero;//镜头远近变速度

    /// <summary>
    /// Latched true when the pull's rotation reset reaches zero; the pull cannot finish until it is
    /// true.
    /// </summary>
    private bool isSetVerticalPullCameraRotateResetOver = false;
    /// <summary>
    /// Phase index 0 to 3 of doPlayerVerticleUp; stepTime counts seconds spent in the current
    /// phase.
    /// </summary>
    private int step = 0;
    private float stepTime = 0;
    private Vector3 playerMoveVector = Vector3.zero;
    /// <summary>
    /// Root position at the last camera catch-up; the difference to the current position is the
    /// movement added to the detached camera offset.
    /// </summary>
    private Vector3 lastPlayerPosition = Vector3.zero;
    /// <summary>
    /// Root rotation when the loop started; loop angles in specialRotated are applied relative to
    /// it.
    /// </summary>
    private Quaternion lastPlayerRotation = Quaternion.identity;
    private Vector3 cameraOffsetResetVelocity = Vector3.zero;
    #endregion

    #region OnlyForSpecialRotateEF3
    /// <summary>
    /// x is the largest sideways model offset during the roll and is overwritten in
    /// initTransfomrAndScript; z caps the forward offset.
    /// </summary>
    public Vector3 playerOffset = new Vector3(15, 0, 50);
    /// <summary>
    /// Roll angle at which the sideways offset of getModelDestOffsetOne reaches playerOffset.x.
    /// </summary>
    public float testAngle = 720;
    /// <summary>
    /// Local position the model returns to in the second roll phase; getting within 2 units in x
    /// and y ends the roll.
    /// </summary>
    public UnityEngine.Vector3 modelDestPosTwo = new Vector3(0,0,10);
    #endregion

	#region function
	/// <summary>
	/// Caches the transforms and scripts from executeOrder; every other method reads these fields.
	/// </summary>
	public override void initTransfomrAndScript(ExecuteOrder executeOrderPara) {

		executeOrder   = executeOrderPara;
		
		thisTransform  = executeOrder.thisTransform;

        playerTempTF   = executeOrder.playerTempTF;
        // The rolled node is the child named "FighterRotate" of the model root, not the model root
        // itself.
        modelTF        = executeOrder.modelTF.Find("FighterRotate");
		cameraOffsetTF = executeOrder.cameraOffsetTF;
        cameraOffsetTempTF = executeOrder.cameraOffsetTemp;
        playerControl  = executeOrder.playerControl;
        flyControl = playerControl.flyControl;
		zoomCameraCombine = executeOrder.zoomCameraCombine;

        // Sideways offset limit is half the plane's rotateSpeed, e.g. a rotateSpeed of 30 gives
        // 15, the default.
        playerOffset.x = executeOrder.playerPlaneAction.planeProperty.rotateSpeed * 0.5f;
	}

    #region 斜拉
    /// <summary>
    /// Three set-ups: the isHorizonMove branch for the roll, the isLeftMove branch that records
    /// balanceRotate and lastPlayerRotation read by doPlayerVerticleUp, and a last branch that only
    /// detaches the camera.
    /// </summary>
    public override void specialInit() {


        if (playerControl.isHorizonMove) {
            // The roll starts with a sideways speed of 75 toward the chosen side, which
            // doPlayerHorizonRotate damps back to 0 over about a second.
            if (playerControl.isLeftMove) {
                playerControl.leftSpeed = -75;
            }
            else {
                playerControl.leftSpeed = 75;
            }
            srcVelocity = UnityEngine.Vector3.zero;
            srcVelocity2 = UnityEngine.Vector3.zero;
            // Starting the reference node at the model's pose makes the roll angle count from the
            // current model orientation.
            playerTempTF.rotation = modelTF.rotation;
            playerTempTF.position = modelTF.position;
        }
        else if (playerControl.isLeftMove) {
            // Flips the root half a turn about its own x axis, then adds 180 to z; for a level
            // aircraft this faces the opposite heading while staying upright.
            balanceRotate = (thisTransform.rotation * Quaternion.Euler(180, 0, 0)).eulerAngles + new Vector3(0, 0, 180);
            isVerticleSpecialRotateAngleOver = false;

            autoAdjustTime = 120f;
            autoAdjustTimeVelocity = 0;

            // From here the camera offset is carried by hand; lastPlayerPosition marks where that
            // tracking starts so the first catch-up adds only new movement.
            cameraOffsetTF.parent = null;

            lastPlayerPosition = thisTransform.position;
            lastPlayerRotation = thisTransform.rotation;
            playerTempTF.rotation = Quaternion.Euler(balanceRotate);
            // The temp camera node takes the camera offset's current world pose while parented to
            // playerTempTF.
            cameraOffsetTempTF.parent = playerTempTF;
            cameraOffsetTempTF.position = cameraOffsetTF.position;
            cameraOffsetTempTF.rotation = cameraOffsetTF.rotation;
        }
        else {
            isVerticleSpecialRotateAngleOver = false;
            cameraOffsetTF.parent = null;

            lastPlayerPosition = thisTransform.position;
        }
    }


	#region Horizontal
    /// <summary>
    /// Player first, then the general camera follow, each frame of the roll.
    /// </summary>
    public override void setHorizenSpecialRotate() {

        doPlayerHorizon();

        doCameraHorizon();
    }

    #region player
    /// <summary>
    /// 玩家 做旋转飞机
    /// </summary>
    void doPlayerHorizon() {


        doPlayerHorizonRotate();

        doPlayerHorizonPosition();

        // Local-space move: leftSpeed sideways and playerSpeed forward, both scaled by frame time.
        thisTransform.Translate(playerControl.leftSpeed * Time.deltaTime, 0, playerControl.playerSpeed * Time.deltaTime);
    }

    
    
    /// <summary>
    /// While specialRotated.z is at most 720 the model is rolled about z relative to playerTempTF,
    /// subtracting the angle for a left roll and adding it otherwise; after that flyControl drives
    /// modelTF directly.
    /// </summary>
    void doPlayerHorizonRotate() {
        //旋转做飞机
        Vector3 currentAcceleration = playerControl.currentAcceleration;
        flyControl.setGravityMove(currentAcceleration,true);

        if(specialRotated.z <= specialMoveScale.z) {
            flyControl.setFighterLocal(playerTempTF,currentAcceleration,160);
            playerControl.leftSpeed = Mathf.SmoothDamp(playerControl.leftSpeed, 0, ref playerTempSpeedVelocity, 1f);
            specialRotated.z = Mathf.SmoothDamp(specialRotated.z, specialMoveScale.z + 30, ref specialRotateVelocity.z, 1f);

            if(playerControl.isLeftMove) {
                modelTF.localEulerAngles = playerTempTF.localEulerAngles - new Vector3(0,0,specialRotated.z);
            }
            else {
                modelTF.localEulerAngles = playerTempTF.localEulerAngles + new Vector3(0,0,specialRotated.z);
            }
        }
        else {
            flyControl.setFighterLocal(modelTF, currentAcceleration,160);
        }

    }

    /// <summary>
    /// Before 700 degrees the model offset follows the roll angle with a slight downward zoom; past
    /// it the model eases back to modelDestPosTwo and the up zoom returns to 0.
    /// </summary>
    void doPlayerHorizonPosition() {
        if(specialRotated.z <= 700) {
            setModelPositionOne();
            setZoomCameraUp(-5, 0.5f);
        }
        else {
            setModelPositionTwo();
            setZoomCameraUp(0, 0.5f);
        }
    }
    #endregion

    #region camera


    /// <summary>
    /// 镜头 做旋转飞机
    /// </summary>
    void doCameraHorizon() {
        
            flyControl.DoGeneralFollow();
    }


    #endregion

    #endregion

    #region Public Method

    /// <summary>
    /// Eases model x and z toward the angle-based offset with a 0.1 s smooth time; y is left
    /// unchanged.
    /// </summary>
    void setModelPositionOne() {

        Vector3 destModelOffset = getModelDestOffsetOne(specialRotated.z);
        Vector3 currentPosition = modelTF.localPosition;
        float needTime = 0.1f;
        currentPosition.x = Mathf.SmoothDamp(currentPosition.x, destModelOffset.x, ref srcVelocity.x, needTime);
        currentPosition.z = Mathf.SmoothDamp(currentPosition.z, destModelOffset.z, ref srcVelocity.z, needTime);

        modelTF.localPosition = currentPosition;
    }

    /// <summary>
    /// Sideways offset grows linearly with the angle and forward offset is twice its size; e.g.
    /// playerOffset (15,0,50), angle 360: x = 15/720*360 = 7.5 (−7.5 for left), z = 15.
    /// </summary>
    Vector3 getModelDestOffsetOne(float specialRotatedZ) {
        Vector3 destOffset = Vector3.zero;
        destOffset.x = playerOffset.x / testAngle * specialRotatedZ;

        if (playerControl.isLeftMove) {
            destOffset.x = -destOffset.x;
        }
        destOffset.x = Mathf.Clamp(destOffset.x, -playerOffset.x, playerOffset.x);

        destOffset.z = 2 * Mathf.Abs(destOffset.x);
        destOffset.z = Mathf.Clamp(destOffset.z, -playerOffset.z, playerOffset.z);
 
        return destOffset;
        
    }

    /// <summary>
    /// z eases with a 1.5 times longer smooth time (0.6 s), so only x and y are checked before the
    /// roll is finished and reset.
    /// </summary>
    void setModelPositionTwo() {

        float needTime = 0.4f;

        Vector3 currentPosition = modelTF.localPosition;
        currentPosition.x = Mathf.SmoothDamp(currentPosition.x,modelDestPosTwo.x,ref srcVelocity2.x,needTime);
        currentPosition.y = Mathf.SmoothDamp(currentPosition.y, modelDestPosTwo.y, ref srcVelocity2.y, needTime);
        currentPosition.z = Mathf.SmoothDamp(currentPosition.z, modelDestPosTwo.z, ref srcVelocity2.z, needTime * 1.5f);
        modelTF.localPosition = currentPosition;
        if (Mathf.Abs(currentPosition.x - modelDestPosTwo.x) < 2 && Mathf.Abs(currentPosition.y - modelDestPosTwo.y) < 2) {
            flyControl.fighterLocalPositionVelocity = srcVelocity2;
            setHozirontalReset();
        }

    }


    /// <summary>
    /// Sideways offset shrinks as the angle approaches 360 and forward offset follows a square-root
    /// curve from 20; e.g. playerOffset (15,0,50), angle 300: x = 7.5, a = 15/900, z = sqrt(450)+20
    /// ≈ 41.2; at 360 or more x is 0 and z is 20.
    /// </summary>
    Vector3 getModelDestOffsetTwo(float specialRotatedZ) {
        Vector3 destOffset = Vector3.zero;
        destOffset.x = playerOffset.x / 120 * (360 - specialRotatedZ);
        destOffset.x = Mathf.Clamp(destOffset.x, 0, playerOffset.x);

        float a = playerOffset.x / Mathf.Pow(playerOffset.z - 20, 2);
        destOffset.z = Mathf.Sqrt(destOffset.x / a) + 20;
        destOffset.z = Mathf.Clamp(destOffset.z, 0, playerOffset.z);

        if (playerControl.isLeftMove) {
            destOffset.x = -destOffset.x;
        }

        return destOffset;
    }

    /// <summary>
    /// Clears camera and player roll state before playerControl.setSpecialReset.
    /// </summary>
    void setHozirontalReset() {
        setCameraHorizonReset();
        setPlayerHorizonReset();
        playerControl.setSpecialReset();
    }

    /// <summary>
    /// Puts playerTempTF back at zero local position and rotation under its parent.
    /// </summary>
    void setCameraHorizonReset() {
        srcVelocity = Vector3.zero;
        playerTempTF.localPosition = new Vector3(0, 0, 0);
        playerTempTF.localRotation = Quaternion.Euler(Vector3.zero);
    }

    void setPlayerHorizonReset() {
        specialRotated = Vector3.zero;
        specialRotateVelocity = Vector3.zero;
        isAutoAdjustOver = true;
        playerTempSpeedVelocity = 0f;
    }

    /// <summary>
    /// Clears the loop state: step and stepTime go back to 0 so the next loop starts at phase 0.
    /// </summary>
    void setVerticleReset() {
        setCameraVerticleReset();
        setPlayerVerticleReset();
        playerControl.setSpecialReset();
    }

    void setCameraVerticleReset() {
        srcAngleVelocity = Vector3.zero;
        srcVelocity = Vector3.zero;
        cameraZoomVelocity = Vector3.zero;
    }

    void setPlayerVerticleReset() {
        specialRotated = Vector3.zero;
        specialRotateVelocity = Vector3.zero;
        isAutoAdjustOver = true;
        step = 0;
        stepTime = 0;
    }


	#region Vertical Up
    /// <summary>
    /// 垂直向上旋转
    /// </summary>
    public override void setVerticalRotateBySpecialUpward() {
        // The loop handles its camera inside the phases of doPlayerVerticleUp.
        doPlayerVerticleUp();
    }
    #endregion


    #endregion

    #endregion

    #endregion


    #region new VerticleUp
    /// <summary>
    /// Four-phase state machine for the loop: step 0 starts pitch and roll, step 1 finishes them
    /// while slowing down, step 2 hands the camera back in one frame, step 3 flies normally for 0.6
    /// s and then resets.
    /// </summary>
    void doPlayerVerticleUp() {

        flyControl.setFighterPosition(modelTF,0.5f);

        thisTransform.Translate(playerControl.leftSpeed * Time.deltaTime, 0, playerControl.playerSpeed * Time.deltaTime);

        // Lerping toward -180 and -230, values beyond the thresholds of -70 and 180, lets both
        // tests pass in finite time; e.g. from 0 with a 0.02 s frame, x moves to -7.2.
        switch (step) {
            case 0:
                setCameraOffsetEqualPlayer();
                setZoomCameraForward(-10, 0.6f);
                setZoomCameraRight(0, 1);
                setZoomCameraUp(-10, 0.6f);
                if (specialRotated.x > -70) {
                    specialRotated.x = Mathf.Lerp(specialRotated.x, -180, Time.deltaTime * 2);
                }

                //model RotateTo -230;

                if (Mathf.Abs(specialRotated.z) < 180) {

                    specialRotated.z = Mathf.Lerp(specialRotated.z, -230, Time.deltaTime * 2);

                }

                thisTransform.rotation = lastPlayerRotation * Quaternion.Euler(specialRotated);
                // Model local rotation eases to identity at rate 8 per second while the root
                // turns.
                modelTF.localRotation = Quaternion.Slerp(modelTF.localRotation, Quaternion.identity, Time.deltaTime * 8);

                stepTime += Time.deltaTime;
                if (specialRotated.x < -70 && Mathf.Abs(specialRotated.z) > 180) {
                    stepTime = 0;
                    step++;
                }

                break;
            case 1:
                //速度减慢

                playerControl.playerSpeed = Mathf.Lerp(playerControl.playerSpeed, playerControl.forwardForce, Time.deltaTime * 2);

                // Phase 0 ends with z below -180, so the clamp below sets it to exactly -180 on
                // the first frame here and this Lerp no longer runs.
                if (Mathf.Abs(specialRotated.z) < 180) {
                    specialRotated.z = Mathf.Lerp(specialRotated.z, -230, Time.deltaTime);
                }

                

                // Pitch rate grows with time in the phase: the factor is stepTime clamped to
                // 0.2–2, times 4.
                float modelVerticalTime = Mathf.Clamp(stepTime, 0.2f, 2f);
                if (specialRotated.x < 180) {
                    specialRotated.x = Mathf.Lerp(specialRotated.x, 181, Time.deltaTime * modelVerticalTime * 4);
                }

                // Lerping toward 181 and clamping at 180 makes x reach exactly 180, which the exit
                // test compares with ==.
                if (specialRotated.x > 180) {
                    specialRotated.x = 180;
                }

                if (specialRotated.z < -180) {
                    specialRotated.z = -180;
                }

                thisTransform.rotation = lastPlayerRotation * Quaternion.Euler(specialRotated);

                stepTime += Time.deltaTime;


                //视角跟着Z轴旋转
   
                playerTempTF.rotation = Quaternion.Euler(balanceRotate);
                // Catches the camera up one last time before parenting it under playerTempTF, so
                // it keeps its place.
                if (cameraOffsetTF.parent == null) {
                    setCameraOffsetEqualPlayer();
                    cameraOffsetTF.parent = playerTempTF;
                }

                // Camera rotation smooth time shrinks as the phase runs: stepTime 0 gives 0.7 s,
                // 0.5 gives 0.5 s, 0.75 or more gives 0.25 s.
                float verticleCameraOffsetRotationtime = Mathf.Clamp(1-stepTime, 0.25f, 0.7f);
                setVerticleCameraOffsetRotationOne(verticleCameraOffsetRotationtime);

                setVerticleCameraOffsetPositionOne();

                //尽力往后打镜头

                setZoomCameraForward(-5,0.6f);
                setZoomCameraRight(0, 0.2f);
                setZoomCameraUp(0, 0.2f);

                // Exits only with both angles exactly at 180 and more than one second in this
                // phase.
                if (Mathf.Abs(specialRotated.z) == 180 && specialRotated.x == 180 
                    && stepTime > 1) {
                    stepTime = 0;
                    step ++;
                    isAutoAdjustOver = false;
                    isVerticleSpecialRotateAngleOver = true;
                }
                break;
            // Single-frame handover: the camera offset goes under the root and flyControl's follow
            // settings restart from the camera's current local pitch.
            case 2:
                //1、视角接回飞机
                if (cameraOffsetTF.parent != thisTransform) {
                    cameraOffsetTF.parent = thisTransform;
                }
                playerTempTF.localEulerAngles = Vector3.zero;
                flyControl.setCameraFollowParaReset(new Vector3(
                    cameraOffsetTF.localEulerAngles.x, 0, 0));
                flyControl.setCameraOffsetParaReset();
                flyControl.setGravityMoveParaReset();
                stepTime = 0;
                step++;
                break;
            // Ordinary flight control for 0.6 s before setVerticleReset.
            case 3:
                //视角接回飞机
   
                
                stepTime += Time.deltaTime;
                Vector3 currentAcceleration = playerControl.currentAcceleration;
                flyControl.setGravityMove(currentAcceleration, true);
                flyControl.setFighterLocal(modelTF, currentAcceleration, 160);
                flyControl.setCameraFowwardPosition(0.3f);
                flyControl.DoGeneralFollow();


                if (stepTime > 0.6f) {
                    setVerticleReset();
                }
                

                break;
        }
    }


    #region Camera Offset Rotate
    /// <summary>
    /// Eases only the local z roll of the given transform to 0, keeping x and y.
    /// </summary>
    void autoAdjustModel(Transform modelTF, float needTime) {
        Vector3 modelAngle = modelTF.localEulerAngles;
        modelAngle.z = Mathf.SmoothDampAngle(modelAngle.z, 0, ref autoAdjustVelocity.z, needTime);
        modelTF.localRotation = Quaternion.Euler(modelAngle);
    }

    /// <summary>
    /// Picks a target rate from the angle between the root and balanceRotate (under 30: 120, under
    /// 60: 100, under 120: 120, else 150); the starting 80 is always replaced. The rate then eases
    /// toward it over 0.2 s.
    /// </summary>
    void updateAutoAdjustTime() {
        
        float realRotationAngle = Quaternion.Angle(thisTransform.rotation, Quaternion.Euler(balanceRotate));

        float destTime = 80;
        if (realRotationAngle < 30) {
            destTime = 120;
        }
        else if (realRotationAngle < 60) {
            destTime = 100;
        }
        else if (realRotationAngle < 120) {
            destTime = 120;
        }
        else {
            destTime = 150;//较难调整
        }
        autoAdjustTime = Mathf.SmoothDamp(autoAdjustTime, destTime, ref autoAdjustTimeVelocity, 0.2f);
    }

    /// <summary>
    /// RotateTowards turns at most Time.deltaTime*needTime degrees per frame, e.g. 120 at 60 frames
    /// per second gives 2 degrees.
    /// </summary>
    void autoAdjustPlayer2(float needTime) {
        Quaternion currentRotation = thisTransform.rotation;
        Quaternion destQ = Quaternion.Euler(balanceRotate);

        thisTransform.rotation = Quaternion.RotateTowards(currentRotation, destQ, Time.deltaTime * needTime);
    }
    #endregion

    #endregion

	#region Vertical Camera Up
    /// <summary>
    /// 垂直向上镜头旋转
    /// </summary>
	void doCameraVerticleUp() {

		setVerticalRotateUpward();

		setVerticalPositionUpward();

	}
    /// <summary>
    /// 镜头 垂直向上  旋转
    /// </summary>
    //暂且没用
	void setVerticalRotateUpward() {

            // After the pitch phase the camera rotation eases to zero under playerTempTF; once
            // local yaw is near 0 it is handed to the root and the loop resets.
            if (isVerticleSpecialRotateAngleOver) {
                playerTempTF.rotation = Quaternion.Euler(balanceRotate);
                if (cameraOffsetTF.parent == null) {
                    cameraOffsetTF.parent = playerTempTF;
                }


                setVerticleCameraOffsetRotationOne(0.4f);

                if (Mathf.DeltaAngle(cameraOffsetTF.localEulerAngles.y, 0) < 5 && cameraOffsetTF.parent != thisTransform) {
                    cameraOffsetTF.parent = thisTransform;
                    playerTempTF.localEulerAngles = Vector3.zero;
                    flyControl.setCameraFollowParaReset(new Vector3(
                        cameraOffsetTF.localEulerAngles.x, 0, 0));

                    flyControl.setCameraOffsetParaReset();

                    flyControl.setGravityMoveParaReset();

                    setVerticleReset();

                    return;
                }
                
            }
    }

    /// <summary>
    /// SmoothDampAngle takes the short way round, so a local angle of 350 reaches 0 through 10
    /// degrees, not 350; shares srcAngleVelocity with the other rotation resets.
    /// </summary>
    void setVerticleCameraOffsetRotationOne(float time) {
        float needTime = time;

        Vector3 currentEuler = cameraOffsetTF.localEulerAngles;
        Vector3 destCameraOffsetEuler = Vector3.zero;

        currentEuler.x = Mathf.SmoothDampAngle(currentEuler.x, destCameraOffsetEuler.x, ref srcAngleVelocity.x, needTime);
        currentEuler.y = Mathf.SmoothDampAngle(currentEuler.y, destCameraOffsetEuler.y, ref srcAngleVelocity.y, needTime);
        currentEuler.z = Mathf.SmoothDampAngle(currentEuler.z, destCameraOffsetEuler.z, ref srcAngleVelocity.z, needTime);

        cameraOffsetTF.localEulerAngles = currentEuler;
    }
    
    /// <summary>
    /// 镜头 垂直向上  位置
    /// </summary>
    void setVerticalPositionUpward() {
      
      if(!isVerticleSpecialRotateAngleOver) {
            setCameraOffsetEqualPlayer();
            setZoomCameraForward(-25,0.6f);
            setZoomCameraRight(0, 1);
            setZoomCameraUp(-25,0.6f);
        }
        else {
            setCameraOffsetEqualPlayer();
            setVerticleCameraOffsetPositionOne();
            setZoomCameraForward(-25,0.6f);
            setZoomCameraRight(0, 0.2f);
            setZoomCameraUp(0,1f);
        }
        lastPlayerPosition = thisTransform.position;
    }

    /// <summary>
    /// Adds the root's movement since the last call to the camera offset, e.g. the root going from
    /// (0,0,0) to (0,0,2) moves the camera by (0,0,2); updating lastPlayerPosition keeps the next
    /// call from counting it twice.
    /// </summary>
    void setCameraOffsetEqualPlayer() {
        playerMoveVector = thisTransform.position - lastPlayerPosition;
        cameraOffsetTF.position = cameraOffsetTF.position + playerMoveVector;
        lastPlayerPosition = thisTransform.position;
    }

    /// <summary>
    /// Eases local position toward FlyControl.orgCameraOffsetPos; meaningful once the node has a
    /// parent again.
    /// </summary>
    void setVerticleCameraOffsetPositionOne() {
        float needTime = 0.3f;
        Vector3 currentLocalPosition = cameraOffsetTF.localPosition;
        currentLocalPosition.x = Mathf.SmoothDamp(currentLocalPosition.x, FlyControl.orgCameraOffsetPos.x, ref srcVelocity.x, needTime);
        currentLocalPosition.y = Mathf.SmoothDamp(currentLocalPosition.y, FlyControl.orgCameraOffsetPos.y, ref srcVelocity.y, needTime);
        currentLocalPosition.z = Mathf.SmoothDamp(currentLocalPosition.z, FlyControl.orgCameraOffsetPos.z, ref srcVelocity.z, needTime);
        cameraOffsetTF.localPosition = currentLocalPosition;
    }
    #endregion
    
    #region Vertical Down
    /// <summary>
    /// 垂直向下翻转
    /// </summary>
    public override void setVerticalRotateBySpecialDownward() {

        // Player first, then the camera, each frame of the pull.
        doPlayerVerticleDown();
        doCameraVerticlDown();
    }

    #region Player Vertical Down


    /// <summary>
    /// Pitches the root by a SmoothDamp toward 90 over 0.5 s, but the applied rotation stops at 70.
    /// E.g. x = 60 and a damped value of 75 apply only 10, store 75, mark the pitch done and start
    /// the static window. Then a third of vertical acceleration holds for 0.25 s, then full
    /// acceleration with a 0.64 s time.
    /// </summary>
    void doPlayerVerticleDown() {
        flyControl.accelerationNeedTime.z = 1.5f;
        Vector3 currentAcceleration = playerControl.currentAcceleration;
        flyControl.setFighterLocal(modelTF, currentAcceleration,160);
        float verticalPacketValue = 70f;
            
        if(specialRotated.x <= verticalPacketValue) {
            flyControl.setGravityMove(new Vector3(0, currentAcceleration.y / 3, 0), false);
            float targetAngle = 90f;
            float currentAngle = 0;
            float currentAngleX;

            currentAngleX = Mathf.SmoothDamp(specialRotated.x,targetAngle,ref specialRotateVelocity.x,0.5f);
            if (currentAngleX >= verticalPacketValue) { // 超过打洞设定值,  90 > x >= 0
                currentAngle = verticalPacketValue - specialRotated.x;
            }
            else {
                currentAngle = currentAngleX - specialRotated.x;
            }
            specialRotated.x = currentAngleX;

            // Rotates by minus the increment about the local x axis, so the total applied pitch
            // sums to at most 70.
            thisTransform.Rotate(-currentAngle, 0, 0);

            if (specialRotated.x > verticalPacketValue) {
                verticalSpeedStartTime = Time.time;
                isVerticleSpecialRotateAngleOver = true;
            }
        }
        else if(isVerticalSpeedStaticTime()) {
            flyControl.setGravityMove(new Vector3(0, currentAcceleration.y / 3, 0), false);
        }
        else {
            flyControl.accelerationNeedTime.z = 0.64f;
            flyControl.setGravityMove(currentAcceleration, true);
        }

        thisTransform.Translate(playerControl.leftSpeed * Time.deltaTime, 0, playerControl.playerSpeed * Time.deltaTime);
    }
    #endregion

    /// <summary>
    /// True for verticalSpeedStaticTime seconds after verticalSpeedStartTime, the moment the pull's
    /// pitch phase ends.
    /// </summary>
    public bool isVerticalSpeedStaticTime() {
        if (verticalSpeedStartTime + verticalSpeedStaticTime > Time.time) {
            return true;
        }
        else {
            return false;
        }
    }

    #region Camera Vertical Down
    void doCameraVerticlDown() {

        setVerticalPullRotationUpward();
        setVerticalPullPositionUpward();
    }

    #region Camera Vertical Down Rotate
    //垂向下 镜头向上   旋转
    void setVerticalPullRotationUpward() {
        if (!isVerticleSpecialRotateAngleOver) {
            cameraOffsetTF.Rotate(flyControl.worldDirectionY, Space.World);
        }
        else if (isVerticalSpeedStaticTime()) {
            cameraOffsetTF.Rotate(flyControl.worldDirectionY, Space.World);
        }
        else if(!IsZoomCameraReset() || !isSetVerticalPullCameraRotateResetOver){//镜头远离，逐渐脱离飞机
            
            setPullCameraOffsetRotateReset();
        }
    }
    /// <summary>
    /// Eases the model's local x to 0 with a shorter 0.2 s time within 5 degrees, forces local y to
    /// 0, and sets the shared latch within 0.5 degrees.
    /// </summary>
    void setPullModelRotateReset() {
        float needTime = 0.5f;

        Vector3 currentEuler = modelTF.localEulerAngles;
        Vector3 destModelEuler = Vector3.zero;
        if (Mathf.Abs(Mathf.DeltaAngle(currentEuler.x, destModelEuler.x)) < 5) {
            needTime = 0.2f;
        }
        currentEuler.x = Mathf.SmoothDampAngle(currentEuler.x, destModelEuler.x, ref srcAngleVelocity.x, needTime);
        modelTF.localEulerAngles = new Vector3(currentEuler.x, 0, currentEuler.z);
        if (Mathf.Abs(Mathf.DeltaAngle(currentEuler.x, destModelEuler.x)) < 0.5f) {
            isSetVerticalPullCameraRotateResetOver = true;
            srcAngleVelocity = Vector3.zero;
        }
    }

    /// <summary>
    /// Skipped while the camera is detached, as local angles would then be world angles.
    /// </summary>
    void setPullCameraOffsetRotateReset() {
        if(cameraOffsetTF.parent == null) {
            return;
        }

        float needTime = 0.4f;

        Vector3 currentCameraOffsetEuler = cameraOffsetTF.localEulerAngles;
        Vector3 destCameraOffsetEuler = Vector3.zero;
        destCameraOffsetEuler.x = getDestCameraOffsetDestEulerX();
        currentCameraOffsetEuler.x = Mathf.SmoothDampAngle(currentCameraOffsetEuler.x, destCameraOffsetEuler.x, ref srcAngleVelocity.x, needTime);
        currentCameraOffsetEuler.y = Mathf.SmoothDampAngle(currentCameraOffsetEuler.y, destCameraOffsetEuler.y, ref srcAngleVelocity.y, needTime);
        currentCameraOffsetEuler.z = Mathf.SmoothDampAngle(currentCameraOffsetEuler.z, destCameraOffsetEuler.z, ref srcAngleVelocity.z, needTime);
        cameraOffsetTF.localEulerAngles = currentCameraOffsetEuler;
        if (Mathf.Abs(Mathf.DeltaAngle(currentCameraOffsetEuler.x, destCameraOffsetEuler.x)) < 0.5f
            && Mathf.Abs(Mathf.DeltaAngle(currentCameraOffsetEuler.y, destCameraOffsetEuler.y)) < 0.5f
            && Mathf.Abs(Mathf.DeltaAngle(currentCameraOffsetEuler.z, destCameraOffsetEuler.z)) < 0.5f) {
            isSetVerticalPullCameraRotateResetOver = true;
            srcAngleVelocity = Vector3.zero;
        }
    }

    //确定gameobject的镜头X往前
    float getDestCameraOffsetDestEulerX() {
        return 0;

    }
    #endregion

    #region Camera Vertical Down Position
    /// <summary>
    /// The branches run in order: carry the camera during pitch and the static window, then ease
    /// position and forward zoom back, and finish only when both resets are done. zoomCameraTime.y
    /// is 1 on every frame except the finishing one.
    /// </summary>
    void setVerticalPullPositionUpward() {
        flyControl.zoomCameraTime.y = 1;
        flyControl.setCameraOffset();
        if (!isVerticleSpecialRotateAngleOver) {
            setZoomCameraUp(0, 1f);
            setVerticlePullCameraRelativePosition();
            lastPlayerPosition = thisTransform.position;

        }
        else if (isVerticalSpeedStaticTime()) {
            setVerticlePullCameraRelativePosition();
            lastPlayerPosition = thisTransform.position;
        }
        else if(!IsZoomCameraReset() || !isSetVerticalPullCameraRotateResetOver){
            setCameraOffsetReset(0.4f);

            setZoomCameraForward(0, 0.5f);
        }
        else {
            flyControl.zoomCameraTime.y = 0.26f;
            setVerticlePullReset();
        }

    }

    void setVerticlePullCameraRelativePosition() {
        Vector3 moveVector = thisTransform.position - lastPlayerPosition;
        // Carries the camera with the player and also pulls it back along the root's forward at 10
        // units per second.
        cameraOffsetTF.position += moveVector - thisTransform.forward.normalized * Time.deltaTime * 10;
    }

    /// <summary>
    /// The first call reparents to the root and clears velocities, then returns; later calls ease
    /// local position, with a 0.1 s time once x and z are within 1 unit.
    /// </summary>
    void setCameraOffsetReset(float needTime) {
        if(cameraOffsetTF.parent == null) {
            cameraOffsetTF.parent = thisTransform;
            setVerticlePullCameraRelativePosition();
            srcAngleVelocity = Vector3.zero;
            cameraOffsetResetVelocity = Vector3.zero;
            return ;
        }
        Vector3 currentLoaclP = cameraOffsetTF.localPosition;
        if(Mathf.Abs(currentLoaclP.x) < 1 && Mathf.Abs(currentLoaclP.z) < 1) {
            needTime = 0.1f;
        }
        currentLoaclP.x = Mathf.SmoothDampAngle(currentLoaclP.x, FlyControl.orgCameraOffsetPos.x,ref cameraOffsetResetVelocity.x, needTime);
        currentLoaclP.y = Mathf.SmoothDampAngle(currentLoaclP.y, FlyControl.orgCameraOffsetPos.y,ref cameraOffsetResetVelocity.y, needTime);
        currentLoaclP.z = Mathf.SmoothDampAngle(currentLoaclP.z, FlyControl.orgCameraOffsetPos.z,ref cameraOffsetResetVelocity.z, needTime);
        cameraOffsetTF.localPosition = currentLoaclP;
    }

    /// <summary>
    /// Forward zoom counts as reset when within 0.1 of zero.
    /// </summary>
    bool IsZoomCameraReset(){
        if(Mathf.Abs(zoomCameraCombine.zoomForward) < 0.1f){
            return true;
        }
        return false;
    }

    /// <summary>
    /// Resets only the pull's latch and angle state before playerControl.setSpecialReset.
    /// </summary>
    void setVerticlePullReset() {
        setCameraVerticleDownReset();
        setPlayerVerticleDownReset();
        playerControl.setSpecialReset();
    }
    
    void setCameraVerticleDownReset() {
        isSetVerticalPullCameraRotateResetOver = false;//避免死循环
    }

    void setPlayerVerticleDownReset() {
        specialRotated = Vector3.zero;
        specialRotateVelocity = Vector3.zero;
    }
    #endregion
    #endregion
    #endregion
    
	#region Function: ZoomCameraUp
    /// <summary>
    /// Each zoom setter owns one component of cameraZoomVelocity; only the right target is clamped,
    /// to zoomRightMin..zoomRightMax.
    /// </summary>
    void setZoomCameraUp(float zoomDest,float needTime) {
        zoomCameraCombine.currentZoomUp = Mathf.SmoothDamp(zoomCameraCombine.currentZoomUp, zoomDest, ref cameraZoomVelocity.y,needTime);
    }

    public void setZoomCameraRight(float targetZoomRight, float needTime) {
        targetZoomRight = Mathf.Clamp(targetZoomRight, zoomCameraCombine.zoomRightMin, zoomCameraCombine.zoomRightMax);
        zoomCameraCombine.currentZoomRight = Mathf.SmoothDamp(zoomCameraCombine.currentZoomRight, targetZoomRight, ref cameraZoomVelocity.x, needTime);
    }

    public void setZoomCameraForward(float targetZoomForward,float needTime) {
        zoomCameraCombine.currentZoomForward = Mathf.SmoothDamp(zoomCameraCombine.currentZoomForward, targetZoomForward, ref cameraZoomVelocity.z, needTime);
    }

	#endregion
}
