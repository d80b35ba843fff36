/*
 * Drives per-frame flight feel for a player aircraft: it smooths acceleration input, rotates the
 * aircraft transform, banks and pitches the model, and moves the camera zoom offsets held by a
 * ZoomCameraCombine. The constructor resets the static smoothing state, and initTransfomrAndScript
 * must run before any method that reads playerControl, zoomCameraCombine or executeOrder. OnUpdate
 * feeds StripNoise each frame; the camera-offset methods read the resulting static SmoothInput,
 * while setGravityMove and setFighterLocal use the acceleration passed to them. Input axes are
 * crossed: "X" progress comes from acceleration.y and "Y" progress from acceleration.x, each
 * divided by FlightAcceleration.maxAcceleration. Camera damping velocities live in
 * executeOrder.cameraZoomVelocity and are shared with any other code that damps those zooms.
 */
using UnityEngine;

[System.Serializable]
public class FlyControl {

    UnityEngine.Transform thisTransform;
    ExecuteOrder executeOrder;
    UnityEngine.Transform cameraOffsetTF;
    ZoomCameraCombine zoomCameraCombine;
    PlayerControl5 playerControl;
    PlayerBalanceKeeper balanceKeeper;

    public Vector3 accelerationNeedTime = new Vector3(0.3f, 0.002f, 0.75f);
    public Vector3 accelerationNeedTimeJsc = new Vector3(0.01f, 0.01f, 0.64f);
    
    /// <summary>
    /// The x component is the damping time for the up zoom and the y component is the damping time
    /// for the right zoom.
    /// </summary>
    public Vector3 zoomCameraTime = new Vector3(0.25f, 0.25f, 0f);
    /// <summary>
    /// Dead zone applied in setGravityMove: an x or y input whose magnitude is not above this is
    /// treated as 0, so an x of 0.04 becomes 0; z passes through unchanged.
    /// </summary>
    public Vector3 accelerationthreod = new Vector3(0.05f, 0.05f, 0f);

    /// <summary>
    /// Peak model pitch in degrees, scaled by the SX curve in setFighterLocal.
    /// </summary>
    public float maxAngleX = 14;
    /// <summary>
    /// Peak pitch in degrees added to rotateLayerX, scaled by the CameraSX curve.
    /// </summary>
    public float maxAddAngleX = 5;

    public float YDAngle = 20f;//出现前倾之后自动调整机翼水平线的角度
    /// <summary>
    /// Acceleration recorded the last time JudgeYDForward changed its decision; later input is
    /// compared against it to detect a reversal or a change larger than 0.02.
    /// </summary>
    Vector3 lastChangeYDForwardAcceleration = Vector3.zero;

    public static Vector3 orgCameraOffsetPos = new Vector3(0, 0, 0);
    
    /// <summary>
    /// The x component scales the camera up target and the y component scales the camera right
    /// target.
    /// </summary>
    public Vector3 offsetPara = new Vector3(0, 4.5f, 0);
    Vector3 currentInputAcceleration;
    //平滑输入。动态使当前加速度在前几次输入的基础上附加权重运算减少瞬时输入冲击力。
    public static int inputSmoothCacheCnt = 6;
    /// <summary>
    /// Running mean. For the first inputSmoothCacheCnt calls it is the exact mean of all inputs so
    /// far; after that each new input gets weight 1/6. Example: with a cache of (0.6,0,0) after six
    /// calls, an input of zero gives (0.6*5+0)/6 = 0.5. The state is static, so every instance
    /// shares one average.
    /// </summary>
    static Vector3 StripNoise(Vector3 currentInput) {
        if (inputIdx < inputSmoothCacheCnt) {
            cacheResult = ((cacheResult * inputIdx) + currentInput) / (inputIdx + 1);
        } else {
            cacheResult = ((cacheResult * (inputSmoothCacheCnt - 1)) + currentInput) / inputSmoothCacheCnt;
        }
        inputIdx++;
        return cacheResult;
    }
    /// <summary>
    /// Clears only the average and leaves inputIdx as is, so once six or more inputs have been
    /// seen, the next input is blended at weight 1/6 against zero instead of starting a fresh mean.
    /// </summary>
    public static void ResetInputCache() {
        cacheResult = Vector3.zero;
    }
    static int inputIdx = 0;
    static Vector3 cacheResult = Vector3.zero;
    static Vector3 smoothInput = Vector3.zero;
    public static Vector3 SmoothInput {
        get {
            return smoothInput;
        }
    }
        
    /// <summary>
    /// Resets the static smoothing state, so building a second instance also resets smoothing for
    /// any existing one.
    /// </summary>
    public FlyControl(UnityEngine.Transform thisTF)
    {
        thisTransform = thisTF;
        balanceKeeper = new PlayerBalanceKeeper(thisTF);
        inputIdx = 0;
        cacheResult = Vector3.zero;
        smoothInput = Vector3.zero;
    }

    public Vector3 worldDirectionY; //当前范围内的y值方向

    public void initTransfomrAndScript(ExecuteOrder executeOrder) {
        this.executeOrder = executeOrder;
        cameraOffsetTF = executeOrder.cameraOffsetTF;
        zoomCameraCombine = executeOrder.zoomCameraCombine;
        playerControl = executeOrder.playerControl;
    }

    public Vector3 fighterLocalPositionVelocity; //飞机模型的本地坐标系，位置的激励变化
    private float currentModeLocalZ;
    private float currentModeLocalX;
    private float currentModeLocalZVelocity;
    private float currentModeLocalXVelocity;
    private float layerXAngleXVelocity; //CameraOffset.localEulerAngles.x在xz平面飞行时的速度变量
    private Vector3 offsetAccelerator; //本地加速度的偏移量
    private Vector3 accelerationVelocity; //中转 裁剪后 到偏移量的激励移动速度
    private Vector3 currentRotateSpeed = Vector3.zero; //速度y，为z轴旋转（左右旋转），速度x为y轴旋转（抬头低头）

    public float lastModelLocalZ;
    /// <summary>
    /// Call once per frame: each call advances the static average, and currentInputAcceleration
    /// keeps the raw value.
    /// </summary>
    public void OnUpdate(Vector3 input) {
        currentInputAcceleration = input;
        smoothInput = StripNoise(input);
    }


    //Gravity 重力系 Move 移动
    public void setGravityMove(Vector3 currentAcceleration, bool isAutoAdjust) {
        
        // Applies the dead zone; after this, a zero x or y means "no input" to the sign checks
        // below.
        currentAcceleration = new Vector3(Mathf.Abs(currentAcceleration.x) > accelerationthreod.x ? currentAcceleration.x : 0,
            Mathf.Abs(currentAcceleration.y) > accelerationthreod.y ? currentAcceleration.y : 0,
            currentAcceleration.z);
        //检查转身速度
        Vector3 originalValue = playerControl.GetRotateSpeed(currentAcceleration);
        this.currentRotateSpeed = originalValue;
        // Rotation speed about y follows the animationClip curve at the progress taken from
        // acceleration.y. Example: with maxAcceleration.x = 2 and acceleration.y = 1, the curve is
        // read at 0.5. Progress is not clamped, so input above the maximum reads the curve beyond
        // 1.
        this.currentRotateSpeed.y = playerControl.animationClip.Evaluate(CalcInputProgressX(currentAcceleration)) * playerControl.gravityRotateSpeed.y * FlightAcceleration.maxAcceleration.x;
		// Rotation speed about x eases quadratically from 0 up to gravityRotateSpeed.x *
		// maxAcceleration.y as the x progress rises.
		this.currentRotateSpeed.x = EasingCurvesUtil.easeInQuad(
			0,
			playerControl.gravityRotateSpeed.x * FlightAcceleration.maxAcceleration.y,
			CalcInputProgressY(currentAcceleration));
	
	
		// Progress is taken from absolute values, so the signs are restored here from the input.
		if (currentAcceleration.y < 0) {
            this.currentRotateSpeed.y = -this.currentRotateSpeed.y;
        }
        //给 X 方向添加方向修改
        if (currentAcceleration.x < 0) {
            this.currentRotateSpeed.x = -this.currentRotateSpeed.x;
        }
        
        // Speeds are in degrees per second, hence the deltaTime scaling; the z speed comes
        // unchanged from GetRotateSpeed.
        this.thisTransform.Rotate(this.currentRotateSpeed * Time.deltaTime, Space.Self);
        //调整
        if (isAutoAdjust) {
            balanceKeeper.AutoKeepBalance(currentAcceleration);
        }
    }

    /// <summary>
    /// Roll chases a smoothed target at a curve-driven speed, pitch uses SmoothDampAngle, and yaw
    /// is set directly from input; all three are written back in one localRotation.
    /// </summary>
    public void setFighterLocal(UnityEngine.Transform modelTF, UnityEngine.Transform rotateLayerX, Vector3 currentAcceleration, float maxAngleZ) {
        var inputValueProgressX = CalcInputProgressX(currentAcceleration);
        var inputValueProgressY = CalcInputProgressY(currentAcceleration);
        float angleZ = 0;
        float maxAngleZNew = playerControl.modelRotateValueCurveZ.Evaluate(inputValueProgressX) * maxAngleZ;
        // Positive y input gives a negative roll target.
        if (currentAcceleration.y > 0) {
            maxAngleZNew = maxAngleZNew * -1;
        }

        // The roll target is itself damped over modelRotateZDelay before the model chases it, so
        // sudden input changes ramp in.
        __destLocalZ = Mathf.SmoothDamp(__destLocalZ, maxAngleZNew, ref __destLocalZVelocity, playerControl.modelRotateZDelay);
        angleZ = __destLocalZ;
        float angleX = playerControl.SX.Evaluate(inputValueProgressY) * maxAngleX;
        if (currentAcceleration.x < 0) {
            angleX = -angleX;
        }
        var orgLocalRot = modelTF.transform.localEulerAngles;
        // SmoothDampAngle starts from the current Euler x, so the 0/360 wrap is handled.
        this.currentModeLocalX = Mathf.SmoothDampAngle(orgLocalRot.x, angleX, ref currentModeLocalXVelocity, accelerationNeedTime.x);

        //修改让机身的起效更精准
        //计算逼近状态
        
        float angleDelta = Mathf.DeltaAngle(orgLocalRot.z, angleZ);
        // Example: with a threshold of 10 and a 25 degree gap, the rate is 2.5; _p clamps to 1,
        // and the speed below becomes curve(1) * 2.5, so large gaps close faster.
        float rateInThreshold = Mathf.Abs(angleDelta) / playerControl.modelAngleDeltaThresholdZ;
        float _p = Mathf.Clamp(rateInThreshold, 0, 1);
        //计算速度基本值
        float _s = playerControl.modelRotateSpeedCurveZ.Evaluate(_p);
        //超出倍数大于1则翻倍计算。以便更快回扰
        if (rateInThreshold > 1) {
            _s = _s * rateInThreshold;
        }

        // The step is capped at the remaining gap so the roll never passes its target in one
        // frame.
        float deltaAddZ = _s * playerControl.modelRotateSpeedZ * Time.deltaTime;
        //调整阀值
        if (Mathf.Abs(deltaAddZ) > Mathf.Abs(angleDelta))
            deltaAddZ = Mathf.Abs(angleDelta);

        // Applies the step toward the target along the shorter way, as given by DeltaAngle.
        if (angleDelta > 0) {
            this.currentModeLocalZ = orgLocalRot.z + deltaAddZ;
        }
        else {
            this.currentModeLocalZ = orgLocalRot.z - deltaAddZ;
        }


        //有前倾要求时进行判断
        JudgeYDForward(currentAcceleration);

        //追加机体 Y 的旋转
        var localRotY = inputValueProgressX * playerControl.modelMaxRotateY;
        if (currentAcceleration.y < 0) {
            localRotY *= -1;
        }

        modelTF.localRotation = Quaternion.Euler(this.currentModeLocalX, localRotY , this.currentModeLocalZ);

        // The camera layer is optional; when present only its x angle is damped and its y and z
        // are forced to zero.
        if (rotateLayerX != null) {
            float cameraSxRx = playerControl.CameraSX.Evaluate(inputValueProgressX) * maxAddAngleX;
            Vector3 orgLocalRotRX = rotateLayerX.localEulerAngles;
            orgLocalRotRX.x = Mathf.SmoothDampAngle(orgLocalRotRX.x, cameraSxRx, ref layerXAngleXVelocity, accelerationNeedTime.x);
            rotateLayerX.localRotation = Quaternion.Euler(orgLocalRotRX.x, 0, 0);
        }
    }
    /// <summary>
    /// 进行 Yd 是否朝向判断，并给出特定逻辑结果。
    /// </summary>
    private void JudgeYDForward(Vector3 currentAcceleration) {
        float lastAccelerationY = lastChangeYDForwardAcceleration.y;
        float currentAccelerationY = currentAcceleration.y;
        // Zero input always clears the flag and becomes the new reference.
        if (currentAccelerationY == 0) { //输出为 0，认为是后续正交地过渡
            playerControl.isYDForward = false;
            lastChangeYDForwardAcceleration = currentAcceleration;
        } else if (lastAccelerationY == 0) {
            //初始值，前向
            playerControl.isYDForward = true;
            lastChangeYDForwardAcceleration = currentAcceleration;
        } else if (lastAccelerationY * currentAcceleration.y < 0) {
            //方向不同，则变为前向
            playerControl.isYDForward = true;
            lastChangeYDForwardAcceleration = currentAcceleration;
        } else if (Mathf.Abs(lastAccelerationY - currentAcceleration.y) > 0.02f) {
            playerControl.isYDForward = Mathf.Abs(currentAcceleration.y) > Mathf.Abs(lastAccelerationY);
            lastChangeYDForwardAcceleration = currentAcceleration;
        }
    }

    private float __destLocalZ;
    private float __destLocalZVelocity;

    /// <summary>
    /// Damps the model's local position back to the origin on each axis using
    /// fighterLocalPositionVelocity.
    /// </summary>
    public void setFighterPosition(UnityEngine.Transform modelTF, float needTime) {
        //上下前后左右晃动
        //飞机的前后左右移动
        Vector3 nowWorldPos = modelTF.localPosition;
        Vector3 needWorldPos = Vector3.zero;
        nowWorldPos.x = Mathf.SmoothDamp(nowWorldPos.x, needWorldPos.x, ref fighterLocalPositionVelocity.x, needTime);
        nowWorldPos.y = Mathf.SmoothDamp(nowWorldPos.y, needWorldPos.y, ref fighterLocalPositionVelocity.y, needTime);
        nowWorldPos.z = Mathf.SmoothDamp(nowWorldPos.z, needWorldPos.z, ref fighterLocalPositionVelocity.z, needTime);
        modelTF.localPosition = nowWorldPos;

    }

    public void setCameraFowwardPosition(float needTime) {
        //摄像机的 Z 轴摆动处理
        //处理前 Z 向引力
        if (Mathf.Abs(zoomCameraCombine.currentZoomForward) > 0.1f) {
            zoomCameraCombine.currentZoomForward = Mathf.SmoothDamp(zoomCameraCombine.currentZoomForward, 0,
                ref executeOrder.cameraZoomVelocity.z, needTime);
        }
    }

    /// <summary>
    /// Clears the damping and offset state so the next manoeuvre starts from rest.
    /// </summary>
    public void setGravityMoveParaReset() {
        offsetAccelerator = Vector3.zero;
        accelerationVelocity = Vector3.zero;
        currentModeLocalZ = 0;
        currentModeLocalZVelocity = 0;
        fighterLocalPositionVelocity = Vector3.zero;
    }

    /// <summary>
    /// 摄像机 Follow 的 FixedUpdate 原先逻辑性更新始点
    /// </summary>
	public void DoGeneralFollow() {
        setCameraOffset();
    }

    //计算摄像机偏移

    /// <summary>
    /// 设置摄像机偏转位置
    /// </summary>
    public void setCameraOffset() {
        Vector3 input = SmoothInput;
        float needTime = zoomCameraTime.y;
        float orderY = input.y * offsetPara.y;

        float inputValueProgressX = CalcInputProgressX(input);
		// The right zoom target comes from BDValueCurve at the smoothed x progress, and its sign
		// follows input.y.
		orderY = playerControl.BDValueCurve.Evaluate(inputValueProgressX) * offsetPara.y;
        if (input.y < 0) {
            orderY = -orderY;
        }
        setZoomCameraRight(orderY, needTime);
        setZoomCameraUp();
    }

    public void setCameraOffsetParaReset() {
    }

    public void resetZoomCameraRight() {
        zoomCameraCombine.currentZoomRight = 0;
        executeOrder.cameraZoomVelocity.x = 0;
    }

    public void setZoomCameraRight(float targetZoomRight, float needTime) {
        // The target is clamped to the combine's limits before damping, so the zoom never heads
        // outside them.
        targetZoomRight = Mathf.Clamp(targetZoomRight, zoomCameraCombine.zoomRightMin, zoomCameraCombine.zoomRightMax);
        zoomCameraCombine.currentZoomRight = Mathf.SmoothDamp(zoomCameraCombine.currentZoomRight, targetZoomRight, ref executeOrder.cameraZoomVelocity.x, needTime);
    }

    public void setZoomCameraUp(float targetZoomUp, float needTime) {
        targetZoomUp = Mathf.Clamp(targetZoomUp, zoomCameraCombine.zoomUpMin, zoomCameraCombine.zoomUpMax);
        zoomCameraCombine.currentZoomUp = Mathf.SmoothDamp(zoomCameraCombine.currentZoomUp, targetZoomUp, ref executeOrder.cameraZoomVelocity.y, needTime);
    }

    Vector3 currentClampValue = Vector3.zero;

    public void setZoomCameraUp() {
        // The up target comes from the CameraSX curve of the smoothed input; currentClampValue.x
        // is recomputed on every call, so setCameraFollowParaReset affects it only until then.
        currentClampValue.x = getLocalX();
        setZoomCameraUp(currentClampValue.x, zoomCameraTime.x);
    }

    public void setCameraFollowParaReset(Vector3 currentClampValuePara) {
        currentClampValue = currentClampValuePara;
    }
    
    /// <summary>
    /// 获取摄像机本地坐标 X，用于定向移动
    /// </summary>
    /// <returns></returns>
    private float getLocalX() {
            return getDestCameraOffsetDestEulerX();
    }


    private float getDestCameraOffsetDestEulerX() {
        Vector3 input = SmoothInput;
        var inputValueProgressX = CalcInputProgressX(input);
        var x = playerControl.CameraSX.Evaluate(inputValueProgressX) * offsetPara.x;
        return x;
    }

    private float CalcInputProgressX(Vector3 acceleration) {
        // Example: maxAcceleration.x = 2 and acceleration.y = -1 give a progress of 0.5; the sign
        // is dropped.
        var inputValueProgressX = 1f / FlightAcceleration.maxAcceleration.x * Mathf.Abs(acceleration.y);
        return inputValueProgressX;
    }
	private float CalcInputProgressY(Vector3 acceleration) {
		var inputValueProgressY = 1f / FlightAcceleration.maxAcceleration.y * Mathf.Abs(acceleration.x);
		return inputValueProgressY;
	}
}
