/*
 * Drives the plane from a joystick. OnUpdate polls JoyStickEF3 for currentAcceleration.
 * setGravityMove turns that value into smoothed pitch about local X and a yaw applied in world
 * space, and can start an automatic roll-levelling pass. The other overrides smooth the model's
 * bank and local position and write camera offsets into ZoomCameraCombine or cameraOffsetTF.
 * initTransfomrAndScript must run before any of them, because it fills the references they
 * dereference. The SmoothDamp velocity fields keep state between frames, and the ParaReset methods
 * zero them.
 */
using UnityEngine;

public class FlyControlJoystick : FlyControl {
	Transform cameraOffsetTF;

	public JoyStickEF3 stickControl;
	public ZoomCameraCombine zoomCameraCombine;
	public PlayerControl5 playerControl;

	// GravityMove.
	public Vector3 cameraZoomVelocity = Vector3.zero;
	public Vector3 offsetPara = new Vector3 (0, 28, 0);
	private Vector3 offsetAccelerator;
	private Vector3 accelerationVelocity;
	private float currentModeLocalZ;
	private float currentModeLocalZVelocity;
	
	private float currentDirectionYNeedTime;
	private float DirectionYVelocity;

	private bool isRotateZ;
	public bool isRotatingZ;
	private float startTime;

	int i;

	/// <summary>
	/// Only the transform is set here; the camera, player and stick references stay null until
	/// initTransfomrAndScript runs.
	/// </summary>
	public FlyControlJoystick(Transform thisTF) {
		thisTransform = thisTF;
	}

	public override void initTransfomrAndScript(ExecuteOrder executeOrder){
		this.executeOrder = executeOrder;
		cameraOffsetTF = executeOrder.cameraOffsetTF;
		zoomCameraCombine = executeOrder.zoomCameraCombine;
		playerControl = executeOrder.playerControl;
		stickControl = executeOrder.stickControl;
	}

	public override void  OnUpdate () {
		// The stick is updated first so that the value copied on the next line belongs to this
		// frame.
		stickControl.UpdateOfJoyStickControl ();
		currentAcceleration = stickControl.currentAcceleration;
	}

	public override void addListener () {

	}

	public override void removeListener () {

	}

	#region For AirPlaneController3.cs
	public override void setGravityMove (Vector3 currentAcceleration,bool isAutoAdjust) {
		// Fly.
		Vector3 destAcceleration = playerControl.getDeltaTimeAcceleration (currentAcceleration);
		Vector3 needTime = accelerationNeedTime;
		
		// Each axis eases toward its target over accelerationNeedTime. accelerationVelocity
		// carries SmoothDamp's velocity from call to call, so it must persist until
		// setGravityMoveParaReset zeroes it.
		offsetAccelerator.x = Mathf.SmoothDamp (offsetAccelerator.x, destAcceleration.x, ref accelerationVelocity.x,needTime.x);
		offsetAccelerator.y = Mathf.SmoothDamp (offsetAccelerator.y, destAcceleration.y, ref accelerationVelocity.y,needTime.y);
		
		thisTransform.Rotate (offsetAccelerator.x, 0, 0);
		
		// Local up, scaled by the smoothed y, is converted to world space. updateWorldDirectionY
		// may swap it for a pure world-Y vector when the plane is nearly level.
		worldDirectionY = thisTransform.TransformDirection (0, offsetAccelerator.y, 0);
		worldDirectionY = updateWorldDirectionY (offsetAccelerator.y,worldDirectionY);
		thisTransform.Rotate (worldDirectionY, Space.World);

		// auto adjust z;
		if (isAutoAdjust) {
			autoAdjustZ (currentAcceleration);
		}
	}

	public override void setFighterLocal (Transform modelTF,Vector3 currentAcceleration,float maxAngle) {
		// The bank comes from getLocalZ, which smooths y times 150. For example, y = 0.2 settles
		// at a 30 degree target and a -30 degree local Z.
		modelTF.localRotation = Quaternion.Euler (0, 0, -getLocalZ (currentAcceleration));
	}
	
	public override void setFighterPosition (Transform modelTF,float needTime) {
		Vector3 destPos = modelTF.localPosition;
		Vector3 orginPos = Vector3.zero;
		
		// Each axis eases back to the local origin, so any displacement of the model decays over
		// needTime.
		destPos.x = Mathf.SmoothDamp (destPos.x, orginPos.x, ref fighterLocalPositionVelocity.x, needTime);
		destPos.y = Mathf.SmoothDamp (destPos.y, orginPos.y, ref fighterLocalPositionVelocity.y, needTime);
		destPos.z = Mathf.SmoothDamp (destPos.z, orginPos.z, ref fighterLocalPositionVelocity.z, needTime);
		
		modelTF.localPosition = destPos;
	}
	
	public override void setCameraFowwardPosition (float needTime) {
		// Uses the z slot of cameraZoomVelocity, while setZoomCameraRight uses the x slot, so both
		// share one vector without interfering.
		zoomCameraCombine.currentZoomForward = Mathf.SmoothDamp (zoomCameraCombine.currentZoomForward, 0, ref cameraZoomVelocity.z, needTime);
	}

	public override void setGravityMoveParaReset () {
		offsetAccelerator = Vector3.zero;
		accelerationVelocity = Vector3.zero;
		currentModeLocalZ = 0;
		currentModeLocalZVelocity = 0;
		fighterLocalPositionVelocity = Vector3.zero;
	}
	#endregion

	#region For CameraFollowRotate.cs
	public override void DoGeneralFollow() {
		// The follow rotation runs first so that currentClampValue is current before the offset
		// step.
		setCameraFollowRotate ();
		setCameraOffset ();
	}

	public override void setCameraOffset () {
		Vector3 destAcceleration = playerControl.currentAcceleration;
		float needTime = zoomCameraTime.y;

		// For example, y = 0.5 with offsetPara.y = 28 gives 14, which setZoomCameraRight then
		// clamps to zoomRightMin..zoomRightMax.
		float destZoomRight = destAcceleration.y * offsetPara.y;
		setZoomCameraRight (destZoomRight,needTime);
	}

	public override void setCameraOffsetParaReset () {
		cameraZoomVelocity = Vector3.zero;
	}

	public void setZoomCameraRight (float targetZoomRight,float needTime) {
		targetZoomRight = Mathf.Clamp (targetZoomRight, zoomCameraCombine.zoomRightMin, zoomCameraCombine.zoomRightMax);
		zoomCameraCombine.currentZoomRight = Mathf.SmoothDamp (zoomCameraCombine.currentZoomRight, targetZoomRight, ref cameraZoomVelocity.x, needTime);
	}
	#endregion

	#region For CameraFollowRotate.cs
	public override void setCameraFollowRotate () {
		currentClampValue.x = getLocalX ();
		// Lifts the camera offset by 0.3 units per degree of smoothed angle; 5 degrees raises it
		// 1.5 above orgCameraOffsetPos.
		cameraOffsetTF.localPosition = FlyControl.orgCameraOffsetPos + new Vector3 (0, currentClampValue.x * 0.3f, 0);
	}

	public Vector3 currentClampValue = Vector3.zero;
	public override void setCameraFollowParaReset (Vector3 currentClampValuePara) {
		currentClampValue = currentClampValuePara;
		followRotateVelocity = Vector3.zero;
	}
	
	private Vector3 followRotateVelocity = Vector3.zero;
	public Vector3 followRotateNeedTime = new Vector3 (0.4f, 0, 0);
	
	private Vector3 oriCameraOffsetEuler = new Vector3 (0, 0, 0);

	private float localXUpPara = 20.0f;
	private float localXDownPara = 20.0f;

	public float getLocalX () {
		float destCameraOffsetDestEulerX = getDestCameraOffsetDestEulerX () + oriCameraOffsetEuler.x;
		float needTime = followRotateNeedTime.x;
		// Starts from currentClampValue.x, which callers store back, so that field is the running
		// value being smoothed.
		float smoothDampAngleX = Mathf.SmoothDampAngle (currentClampValue.x, destCameraOffsetDestEulerX, ref followRotateVelocity.x, needTime);
		return smoothDampAngleX;
	}

	public float getDestCameraOffsetDestEulerX () {
		Vector3 destAcceleration = playerControl.currentAcceleration;

		// The clamp limits the target to ±5 degrees, since 0.25 × 20 = 5. Both branches use 20, so
		// the result is -x × 20 for either sign; x = -0.1 gives 2.
		destAcceleration.x = Mathf.Clamp (destAcceleration.x, -0.25f, 0.25f);
		float destCameraOffsetDestEulerX = 0;
		if (destAcceleration.x < 0) {
			destCameraOffsetDestEulerX = -destAcceleration.x * localXUpPara;
		} else {
			destCameraOffsetDestEulerX = -destAcceleration.x * localXDownPara;
		}
		return destCameraOffsetDestEulerX;
	}

	public float getLocalZ (Vector3 destAcceleration) {
		float needTime = accelerationNeedTime.z;
		// For example, y = 0.2 targets 30. currentModeLocalZ keeps the eased value between calls.
		float destModeLocalZ = destAcceleration.y * 150;
		currentModeLocalZ = Mathf.SmoothDamp (currentModeLocalZ, destModeLocalZ, ref currentModeLocalZVelocity, needTime);

		return currentModeLocalZ;
	}
	#endregion

	#region For updateWorldDirectionY.cs

	private Vector3 currentWorldDirectionY = Vector3.zero;
	private Vector3 updateWorldDirectionYVelocity = Vector3.zero;
	private float DirectionYNeedTime = 0.52f;

	public Vector3 updateWorldDirectionY (float offsetAcceleratorY,Vector3 worldDirectionY) {
		Vector3 destWorldDirectionY = Vector3.zero;

		// Pitch.
		float angle = Mathf.Abs(Mathf.DeltaAngle(thisTransform.eulerAngles.x, 0));
		// Role.
		float angle2 = Mathf.Abs(Mathf.DeltaAngle(thisTransform.eulerAngles.z, 0));

		// While pitch is under 35 degrees and roll under 1 degree (both measured from 0, so 350
		// counts as 10), the yaw is a pure world-Y turn of offsetAcceleratorY; otherwise the
		// tilted axis is kept.
		if (angle < 35 && angle2 < 1) {
			destWorldDirectionY.x = 0;
			destWorldDirectionY.y = offsetAcceleratorY;
			destWorldDirectionY.z = 0;
		} else {
			destWorldDirectionY = worldDirectionY;
		}
		
		// A pure-Y target is applied without smoothing, and the blend time resets to 0.52 s. For a
		// tilted target, the blend time itself decays toward 0, so the components catch up faster
		// the longer the tilted case lasts.
		if (destWorldDirectionY.x == 0 && destWorldDirectionY.z == 0) {
			currentWorldDirectionY = destWorldDirectionY;
			
			currentDirectionYNeedTime = DirectionYNeedTime;
			DirectionYVelocity = 0.0f;
		} else {
			currentDirectionYNeedTime = Mathf.SmoothDamp(currentDirectionYNeedTime, 0, ref DirectionYVelocity, 1.0f);
			currentWorldDirectionY.x = Mathf.SmoothDamp (currentWorldDirectionY.x, destWorldDirectionY.x, ref updateWorldDirectionYVelocity.x, currentDirectionYNeedTime);
			currentWorldDirectionY.y = Mathf.SmoothDamp (currentWorldDirectionY.y, destWorldDirectionY.y, ref updateWorldDirectionYVelocity.y, currentDirectionYNeedTime);
			currentWorldDirectionY.z = Mathf.SmoothDamp (currentWorldDirectionY.z, destWorldDirectionY.z, ref updateWorldDirectionYVelocity.z, currentDirectionYNeedTime);
		}

		return currentWorldDirectionY;
	}
	#endregion

	#region For autoAdjustZ.cs											// 自动调整Z轴;

	float autoAdjustZSpeed = 40.0f;
	Vector3 lastAccele = Vector3.zero;

	public void autoAdjustZ (Vector3 currentAcceleration) {
		// A new levelling pass starts only when none is active; its start time and speed are
		// captured once.
		if (isAutoAdjustZ (currentAcceleration) && !isRotateZ) {
			isRotateZ = true;
			isRotatingZ = false;

			startTime = Time.time;

			autoAdjustZSpeed = updateAdjustZSpeed ();
		}

		if (isRotateZ) {
			// Rotation begins only once more than 0.3 s have passed since detection.
			if (startTime + 0.3f < Time.time && !isRotatingZ) {		// random :).
				isRotatingZ = true;
			}

			if (isRotatingZ) {
				float eulerAnglesZ = thisTransform.eulerAngles.z;
				if (Mathf.Abs(Mathf.DeltaAngle(eulerAnglesZ, 0)) >= 0.7f) { // 可通过 左右的Angle(基准角度)来控制任务何时系统才会调整;
					// The target keeps the current heading but uses world up, which means zero
					// roll. RotateTowards moves at most speed × deltaTime degrees per frame; at 20
					// deg/s and 60 fps that is about 0.33 degrees.
					Quaternion destRotation = Quaternion.LookRotation(thisTransform.forward, Vector3.up);
					
					thisTransform.rotation = Quaternion.RotateTowards(thisTransform.rotation, destRotation, Time.deltaTime * autoAdjustZSpeed);
				} else {
					// Within 0.7 degrees of level both flags clear, so a later check can start a
					// new pass.
					isRotatingZ = false;			// Mark up.
					isRotateZ = false;
				}
			}
		}
	}

	/// <summary>
	/// 判断什么时候开始自动调整z轴;
	/// </summary>
	/// <returns></returns>
	public bool isAutoAdjustZ (Vector3 currentAcceleration) {
		// Only every tenth call is evaluated; the other nine return false and leave lastAccele
		// alone, so each comparison spans ten calls.
		i++;
		if (i % 10 != 0) {
			return false;
		} else {
			i = 0;
		}

		bool isNeedAdjust = false;

		float forwardUpAngle = Vector3.Angle(thisTransform.forward, Vector3.up);
		// No levelling is requested while the nose is within 45 degrees of straight up or straight
		// down.
		if (Mathf.Abs(Mathf.DeltaAngle(forwardUpAngle, 0)) < 45 || Mathf.Abs(Mathf.DeltaAngle(forwardUpAngle, 180)) < 45) {
			return false;
		}
		
		float eulerAnglesZ = thisTransform.eulerAngles.z;
		float eulerAnglesAngleZ = Mathf.Abs(Mathf.DeltaAngle(eulerAnglesZ, 0));
		
		// First trigger: the input direction moved more than 5 degrees, roll exceeds 5 degrees,
		// and both x and y moved toward zero from their previous sign.
		if (Vector3.Angle (currentAcceleration, lastAccele) > 5 && eulerAnglesAngleZ > 5) {
			if ((lastAccele.x > 0 && lastAccele.x - currentAcceleration.x > 0) || (lastAccele.x < 0 && lastAccele.x - currentAcceleration.x < 0)) {
				if ((lastAccele.y > 0 && lastAccele.y - currentAcceleration.y > 0) || (lastAccele.y < 0 && lastAccele.y - currentAcceleration.y < 0)) {
					isNeedAdjust = true;
				}
			}
		}

		// Second trigger: the stick is near centre (|x| < 0.3, |y| < 0.15) while roll exceeds 5
		// degrees.
		if (Mathf.Abs (currentAcceleration.x) < 0.3f && Mathf.Abs (currentAcceleration.y) < 0.15f) {
			if (eulerAnglesAngleZ > 5) {
				isNeedAdjust = true;
			}
		}
		
		lastAccele = currentAcceleration;

		return isNeedAdjust;
	}

	/// <summary>
	/// Updates the adjust Z speed.
	/// </summary>
	/// <returns>The adjust Z speed.</returns>
	private float updateAdjustZSpeed () {
		float aa2 = thisTransform.eulerAngles.z;
		float aa3 = Mathf.Abs(Mathf.DeltaAngle(aa2, 0));
		
		float destAutoAdjustZSpeed = 40.0f;
		// For example, a 30 degree roll falls in the middle tier and levels at 20 deg/s.
		if (aa3 > 40) {			// 偏移角度越大，调整时速度越快;
			destAutoAdjustZSpeed = 40;
		} else if (aa3 > 20) {
			destAutoAdjustZSpeed = 20;
		} else {
			destAutoAdjustZSpeed = 10;
		}

		return destAutoAdjustZSpeed;
	}
	#endregion
}
