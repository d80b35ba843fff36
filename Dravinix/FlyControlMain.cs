/*
 * Controls the plane from FlightAcceleration, or from a value passed to OnUpdate(Vector3).
 * setGravityMove rotates the transform at the rate that PlayerControl5.GetRotateSpeed returns, and
 * can start the same delayed automatic roll-levelling. The other overrides ease the model's bank
 * and position and drive the ZoomCameraCombine fields (right, up, forward) or cameraOffsetTF.
 * initTransfomrAndScript must run first to fill those references. SmoothDamp velocity fields hold
 * the smoothing state, and the ParaReset methods zero them.
 */
using UnityEngine;

public class FlyControlMain : FlyControl {
	Transform cameraOffsetTF;

	public ZoomCameraCombine zoomCameraCombine;
	public PlayerControl5 playerControl;
	
	#region GravityMode
	public Vector3 cameraZoomVelocity = Vector3.zero;
	public Vector3 offsetPara = new Vector3 (0, 9, 0);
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
	#endregion

	public FlyControlMain(Transform thisTF) {
		thisTransform = thisTF;
	}

	public override void initTransfomrAndScript (ExecuteOrder executeOrder) {
		this.executeOrder = executeOrder;
		cameraOffsetTF = executeOrder.cameraOffsetTF;
		zoomCameraCombine = executeOrder.zoomCameraCombine;
		playerControl = executeOrder.playerControl;
	}

	public override void addListener () {
	}

	public override void removeListener () {
	}

	public override void OnUpdate () {
		// FlightAcceleration is advanced, then its fresh value is copied into currentAcceleration.
		FlightAcceleration.OnUpdate ();
		currentAcceleration = FlightAcceleration.currentAcceleration;
	}

	// 带参数函数方便其他调用使用;
	public override void OnUpdate (Vector3 input) {
		// Lets a caller supply the acceleration directly instead of polling FlightAcceleration.
		currentAcceleration = input;
	}

	#region For setGravityMove.cs
	public override void setGravityMove (Vector3 currentAcceleration,bool isAutoAdjust) {
		Vector3 destAcceleration = playerControl.GetRotateSpeed (currentAcceleration);
		// The rate is scaled by deltaTime, so it reads as degrees per second; (30, 0, 0) over 0.02
		// s pitches 0.6 degrees.
		thisTransform.Rotate (destAcceleration * Time.deltaTime, Space.Self);
		
		if (isAutoAdjust) {
			autoAdjustZ (currentAcceleration);
		}
	}
	#endregion

	#region For setGravityMoveParaReset.cs
	public override void setGravityMoveParaReset () {
		offsetAccelerator = Vector3.zero;
		accelerationVelocity = Vector3.zero;
		currentModeLocalZ = 0;
		currentModeLocalZVelocity = 0;
		fighterLocalPositionVelocity = Vector3.zero;
	}
	#endregion

	#region For setFighterLocal.cs
	/// <summary>
	/// The default of 160 applies only when the call goes through a FlyControlMain-typed reference,
	/// because C# takes optional values from the static type.
	/// </summary>
	public override void setFighterLocal (Transform modelTF,Vector3 currentAcceleration,float maxAngle = 160) {
		Vector3 needTime = accelerationNeedTime;
		
		float destModeLocalZ = currentAcceleration.y * maxAngle;// 按键，单位：度 - 注意：是角度值;
		// The start angle is read back from the model each frame, not taken from
		// currentModeLocalZ. With y = 0.5 and maxAngle 160 the target is 80, so local Z settles at
		// -80.
		currentModeLocalZ = Mathf.SmoothDampAngle (-modelTF.localEulerAngles.z, destModeLocalZ, ref currentModeLocalZVelocity, needTime.z);
		modelTF.localRotation = Quaternion.Euler (0, 0, -currentModeLocalZ);
	}
	#endregion

	#region For setFighterPosition.cs
	public override void setFighterPosition (Transform modelTF,float needTime) {
		Vector3 destPos = modelTF.localPosition;
		Vector3 orginPos = Vector3.zero;
		
		// Each axis eases back to the local origin over needTime, sharing
		// fighterLocalPositionVelocity with setGravityMoveParaReset.
		destPos.x = Mathf.SmoothDamp (destPos.x, orginPos.x, ref fighterLocalPositionVelocity.x, needTime);
		destPos.y = Mathf.SmoothDamp (destPos.y, orginPos.y, ref fighterLocalPositionVelocity.y, needTime);
		destPos.z = Mathf.SmoothDamp (destPos.z, orginPos.z, ref fighterLocalPositionVelocity.z, needTime);
		
		modelTF.localPosition = destPos;
	}
	#endregion

	#region For setCameraFowwardPosition.cs
	public override void setCameraFowwardPosition (float needTime) {
		// Uses cameraZoomVelocity.z; setZoomCameraRight uses .x, so both share one vector.
		zoomCameraCombine.currentZoomForward = Mathf.SmoothDamp (zoomCameraCombine.currentZoomForward, 0, ref cameraZoomVelocity.z, needTime);
	}
	#endregion

	#region For setCameraOffset.cs
	public override void DoGeneralFollow () {
		setCameraOffset ();
	}
	
	public override void setCameraOffset () {
		Vector3 destAcceleration = playerControl.currentAcceleration;
		float needTime = zoomCameraTime.y;
		
		// For example, y = 0.5 with offsetPara.y = 9 gives 4.5 before clamping.
		float destZoomRight = destAcceleration.y * offsetPara.y;
		setZoomCameraRight (destZoomRight, needTime);
		// Runs after the right offset so both camera axes update in the same call.
		setZoomCameraUp ();
	}
	
	public override void setCameraOffsetParaReset () {
		cameraZoomVelocity = Vector3.zero;
	}
	
	public void setZoomCameraRight (float targetZoomRight,float needTime) {
		targetZoomRight = Mathf.Clamp (targetZoomRight, zoomCameraCombine.zoomRightMin, zoomCameraCombine.zoomRightMax);
		zoomCameraCombine.currentZoomRight = Mathf.SmoothDamp (zoomCameraCombine.currentZoomRight, targetZoomRight, ref cameraZoomVelocity.x, needTime);
	}

	/// <summary>
	/// Sets the zoom camera up.
	/// </summary>
	public void setZoomCameraUp () {
		currentClampValue.x = getLocalX ();		// 相机头部的跟随;
		// Stores the result in currentZoomUp rather than moving cameraOffsetTF. It advances the
		// same SmoothDampAngle state as setCameraFollowRotate, so calling both in one frame would
		// smooth twice.
		zoomCameraCombine.currentZoomUp = currentClampValue.x * 0.3f;
	}
	#endregion

	#region For setCameraFollowRotate.cs
	public override void setCameraFollowRotate () {
		currentClampValue.x = getLocalX ();		// 相机头部的跟随;
		// Moves cameraOffsetTF up by 0.3 units per degree of the smoothed angle.
		cameraOffsetTF.localPosition = FlyControl.orgCameraOffsetPos + new Vector3 (0, currentClampValue.x * 0.3f, 0);
	}
	
	public Vector3 currentClampValue = Vector3.zero;
	public override void setCameraFollowParaReset (Vector3 currentClampValuePara) {
		currentClampValue = currentClampValuePara;
		followRotateVelocity = Vector3.zero;
	}
	
	private Vector3 followRotateVelocity = Vector3.zero;
	public  Vector3 followRotateNeedTime = new Vector3 (0.4f, 0, 0);
	
	private Vector3 oriCameraOffsetEuler = new Vector3 (0, 0, 0);

	private float localXPara = 20.0f;

	public float getLocalX () {		// 水平偏移角度;
		float destCameraOffsetDestEulerX = getDestCameraOffsetDestEulerX () + oriCameraOffsetEuler.x;			// oriCameraOffsetEuler.x = 0;
		float needTime = followRotateNeedTime.x;
		// Starts from currentClampValue.x, which both callers write back, so that field holds the
		// running angle.
		float smoothDampAngleX = Mathf.SmoothDampAngle (currentClampValue.x, destCameraOffsetDestEulerX, ref followRotateVelocity.x, needTime);
		return smoothDampAngleX;
	}
	
	public float getDestCameraOffsetDestEulerX () {
		Vector3 destAcceleration = playerControl.currentAcceleration;
		
		destAcceleration.x = Mathf.Clamp (destAcceleration.x, -0.25f, 0.25f);
		// With x clamped to ±0.25 and one factor of 20, the target stays within ±5 degrees; x =
		// 0.1 gives -2.
		float destCameraOffsetDestEulerX = -destAcceleration.x * localXPara;
		return destCameraOffsetDestEulerX;
	}
	#endregion

	#region For getLocalZ.cs
	public float getLocalZ (Vector3 destAcceleration) {
		// Returns y × 150 without smoothing; y = 0.2 gives 30.
		float destModeLocalZ = destAcceleration.y * 150;

		return destModeLocalZ;
	}
	#endregion

	#region For updateWorldDirectionY.cs angleY.cs
	private Vector3 currentWorldDirectionY = Vector3.zero;
	private Vector3 updateWorldDirectionYVelocity = Vector3.zero;
	private float DirectionYNeedTime = 0.52f;
	public Vector3 updateWorldDirectionY (float offsetAcceleratorY,Vector3 worldDirectionY) {
		Vector3 destWorldDirectionY = Vector3.zero;
		
		// Pitch.
		float angle = Mathf.Abs(Mathf.DeltaAngle(thisTransform.eulerAngles.x, 0));		// ABS绝对值 - 正值;
		// Role.
		float angle2 = Mathf.Abs(Mathf.DeltaAngle(thisTransform.eulerAngles.z, 0));
		
		// Near level (pitch under 35 degrees, roll under 1 degree) the yaw becomes a pure world-Y
		// turn of offsetAcceleratorY; otherwise the given tilted axis is kept.
		if (angle < 35 && angle2 < 1) {
			destWorldDirectionY.x = 0;
			destWorldDirectionY.y = offsetAcceleratorY;
			destWorldDirectionY.z = 0;
		} else {
			destWorldDirectionY = worldDirectionY;
		}
		
		// A pure-Y target is applied at once and the blend time resets to 0.52 s. For a tilted
		// target the blend time decays toward 0, so x, y and z catch up faster the longer it
		// lasts.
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
		// A new levelling pass starts only when none is active; the start time and speed are
		// captured once.
		if (isAutoAdjustZ (currentAcceleration) && !isRotateZ) {
			isRotateZ = true;
			isRotatingZ = false;
			
			startTime = Time.time;
			
			autoAdjustZSpeed = updateAdjustZSpeed ();
		}
		
		if (isRotateZ) {
			// Rotation waits until more than 0.3 s after detection.
			if (startTime + 0.3f < Time.time && !isRotatingZ) {		// random :).
				isRotatingZ = true;
			}
			
			if (isRotatingZ) {
				float eulerAnglesZ = thisTransform.eulerAngles.z;
				if (Mathf.Abs(Mathf.DeltaAngle(eulerAnglesZ, 0)) >= 0.7f) { // 可通过 左右的Angle(基准角度)来控制任务何时系统才会调整;
					// Keeps the heading but uses world up, which means zero roll. Each frame turns
					// at most speed × deltaTime degrees toward it.
					Quaternion destRotation = Quaternion.LookRotation(thisTransform.forward, Vector3.up);
					
					thisTransform.rotation = Quaternion.RotateTowards(thisTransform.rotation, destRotation, Time.deltaTime * autoAdjustZSpeed);
				} else {
					// Clearing both flags within 0.7 degrees of level lets a later check start a
					// fresh pass.
					isRotatingZ = false;			// Mark up.
					isRotateZ = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Determines whether this instance is auto adjust Z the specified currentAcceleration.
	/// </summary>
	/// <returns><c>true</c> if this instance is auto adjust Z the specified currentAcceleration; otherwise, <c>false</c>.</returns>
	/// <param name="currentAcceleration">Current acceleration.</param>
	public bool isAutoAdjustZ (Vector3 currentAcceleration) {
		// Only every tenth call is evaluated, and lastAccele changes only on those calls, so each
		// comparison spans ten calls.
		i++;
		if (i % 10 != 0) {
			return false;
		} else {
			i = 0;
		}
		
		bool isNeedAdjust = false;
		
		float forwardUpAngle = Vector3.Angle(thisTransform.forward, Vector3.up);
		// No levelling while the nose is within 45 degrees of vertical.
		if (Mathf.Abs(Mathf.DeltaAngle(forwardUpAngle, 0)) < 45 || Mathf.Abs(Mathf.DeltaAngle(forwardUpAngle, 180)) < 45) {
			return false;
		}
		
		float eulerAnglesZ = thisTransform.eulerAngles.z;
		float eulerAnglesAngleZ = Mathf.Abs(Mathf.DeltaAngle(eulerAnglesZ, 0));
		
		// First trigger: the input turned more than 5 degrees, roll exceeds 5 degrees, and both x
		// and y moved toward zero.
		if (Vector3.Angle (currentAcceleration, lastAccele) > 5 && eulerAnglesAngleZ > 5) {
			if ((lastAccele.x > 0 && lastAccele.x - currentAcceleration.x > 0) || (lastAccele.x < 0 && lastAccele.x - currentAcceleration.x < 0)) {
				if ((lastAccele.y > 0 && lastAccele.y - currentAcceleration.y > 0) || (lastAccele.y < 0 && lastAccele.y - currentAcceleration.y < 0)) {
					isNeedAdjust = true;
				}
			}
		}
		
		// Second trigger: the stick is near centre (|x| < 0.3, |y| < 0.15) with roll over 5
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
		
		// aa4 is 1, so the tiers are 40, 20 and 10 deg/s; a 30 degree roll levels at 20 deg/s.
		float aa4 = 1;
		
		float destAutoAdjustZSpeed = 40.0f;
		if (aa3 > 40) {			// 偏移角度越大，调整时速度越快;
			destAutoAdjustZSpeed = 40 * aa4;
		} else if (aa3 > 20) {
			destAutoAdjustZSpeed = 20 * aa4;
		} else {
			destAutoAdjustZSpeed = 10 * aa4;
		}
		return destAutoAdjustZSpeed;
	}
	#endregion
}
