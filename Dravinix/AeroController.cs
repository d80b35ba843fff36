/*
 * Eases four sets of transforms back to their rest pose over a given time: the camera parent
 * rotation, the aero camera pose, the aero model rotation, and the fighter model with its camera.
 * Each On... method captures a start state, records a duration and raises a flag. DoUpdate
 * advances every flagged reset by one frame, and clears that reset's flag and fields once its
 * elapsed time reaches the duration. ResetAfterDestoryUnit cancels all four resets, and
 * ResetAfterBuildUnit snaps the transforms straight to identity and zero.
 */
using UnityEngine;

public partial class AeroController : MonoBehaviour
{
	public Transform modelTrans;

	public Transform cameraAeroTrans;

	public Transform cameraTrans;

	public Transform modelAeroTrans;

	public Transform cameraParentTrans;

	private Vector3 initCameraoffsetTFRot = Vector3.zero;

	/// <summary>
	/// Eased rotation already multiplied into the camera parent by the running reset.
	/// </summary>
	private Vector3 cameraoffsetResetedRot = Vector3.zero;

	private bool isNeedResetCameraOffsetTFRot;

	private float cameraoffsetResetNeedTime;

	private float cameraoffsetResetUsedTime;

	/// <summary>
	/// When set, only the X angle eases back; the applied Y and Z stay zero.
	/// </summary>
	private bool isOnlyRestX;

	private Vector3 initCameraAeroPos = Vector3.zero;

	private Vector3 initCameraAeroRot = Vector3.zero;

	private bool isNeedResetCameraAero;

	private float cameraAeroResetNeedTime;

	private float cameraAeroResetUsedTime;

	private EasingCurvesUtil.EaseType easeType;

	private Vector3 initAeroRot = Vector3.zero;

	/// <summary>
	/// Total eased rotation applied to the aero model so far in the running reset.
	/// </summary>
	private Vector3 initAeroRoted = Vector3.zero;

	private bool isNeedResetAeroRotate;

	private float aeroRotateResetNeedTime;

	private float aeroRotateResetUsedTime;

	private Vector3 initFighterRot = Vector3.zero;

	private Vector3 initFighterRoted = Vector3.zero;

	private bool isNeedResetFlyControl;

	private float flyControlResetNeedTime;

	private float flyControlResetUsedTime;

	/// <summary>
	/// Camera X position captured at start, eased back to zero.
	/// </summary>
	private float initCurrentZoomRight;

	/// <summary>
	/// The owner must call this once per frame; each raised flag runs its own reset, so several
	/// resets can progress in the same frame.
	/// </summary>
	public void DoUpdate()
	{
		if (isNeedResetCameraOffsetTFRot)
		{
			doResetCamareOffsetTFRot();
		}
		if (isNeedResetCameraAero)
		{
			doResetCameraAero();
		}
		if (isNeedResetAeroRotate)
		{
			doResetAeroRotate();
		}
		if (isNeedResetFlyControl)
		{
			doResetFlyControl();
		}
	}

	private void doResetCamareOffsetTFRot()
	{
		// Passes the time from before this frame's increment; the callee adds deltaTime itself, so
		// the first frame already moves.
		ResetCameraoffsetTFRot(cameraoffsetResetUsedTime, cameraoffsetResetNeedTime, ref cameraoffsetResetedRot);
		cameraoffsetResetUsedTime += Time.deltaTime;
		// On finishing, the fields return to their defaults so the next OnResetCameraoffsetTFRot
		// starts clean.
		if (cameraoffsetResetUsedTime >= cameraoffsetResetNeedTime)
		{
			isNeedResetCameraOffsetTFRot = false;
			cameraoffsetResetUsedTime = 0f;
			cameraoffsetResetNeedTime = 0f;
			initCameraoffsetTFRot = Vector3.zero;
			cameraoffsetResetedRot = Vector3.zero;
			isOnlyRestX = false;
		}
	}

	private void ResetCameraoffsetTFRot(float usedTime, float needTime, ref Vector3 resetedRot)
	{
		// Like ResetAeroRotate: resetedRot holds the eased turn applied so far, and only this
		// frame's part of it is multiplied into the camera offset.
		float num = (usedTime + Time.deltaTime) / needTime;
		// Capping at 1 makes the last frame land exactly on the eased end value.
		num = ((!(num >= 1f)) ? num : 1f);
		Vector3 vector = resetedRot;
		// Eases from 0 toward the negated clamped start angle, so the total applied turn cancels
		// the starting offset.
		vector.x = EasingCurvesUtil.easeOutQuad(0f, 0f - Mathfx.ClampAngle(initCameraoffsetTFRot.x, 0f, 180f), num);
		if (!isOnlyRestX)
		{
			vector.y = EasingCurvesUtil.easeOutQuad(0f, 0f - Mathfx.ClampAngle(initCameraoffsetTFRot.y, 0f, 180f), num);
			vector.z = EasingCurvesUtil.easeOutQuad(0f, 0f - Mathfx.ClampAngle(initCameraoffsetTFRot.z, 0f, 180f), num);
		}
		// Only the change since the last frame is multiplied in: if resetedRot.x was -10 and this
		// frame's eased value is -16, the camera parent turns a further -6 degrees.
		cameraParentTrans.localRotation *= Quaternion.Euler(vector - resetedRot);
		resetedRot = vector;
	}

	public void OnResetCameraoffsetTFRot(Vector3 initAngle, float needtime, bool onlyRestX)
	{
		cameraoffsetResetUsedTime = 0f;
		cameraoffsetResetNeedTime = needtime;
		initCameraoffsetTFRot = initAngle;
		cameraoffsetResetedRot = Vector3.zero;
		isOnlyRestX = onlyRestX;
		isNeedResetCameraOffsetTFRot = true;
	}

	private void doResetCameraAero()
	{
		ResetCameraAeroRot(cameraAeroResetUsedTime, cameraAeroResetNeedTime);
		ResetCameraAeroPos(cameraAeroResetUsedTime, cameraAeroResetNeedTime);
		cameraAeroResetUsedTime += Time.deltaTime;
		if (cameraAeroResetUsedTime >= cameraAeroResetNeedTime)
		{
			isNeedResetCameraAero = false;
			cameraAeroResetUsedTime = 0f;
			cameraAeroResetNeedTime = 0f;
			initCameraAeroPos = Vector3.zero;
			initCameraAeroRot = Vector3.zero;
		}
	}

	private void ResetCameraAeroRot(float usedTime, float needTime)
	{
		// Unlike the other resets, this uses the time from before the increment, so the first
		// frame writes the starting angles back, and the angles are set outright rather than
		// multiplied in.
		float num = usedTime / needTime;
		num = ((!(num >= 1f)) ? num : 1f);
		Vector3 localEulerAngles = cameraAeroTrans.localEulerAngles;
		float from = Mathfx.ClampAngle(initCameraAeroRot.y, 0f, 180f);
		localEulerAngles.y = EasingCurvesUtil.Easing(from, 0f, num, easeType);
		float from2 = Mathfx.ClampAngle(initCameraAeroRot.x, 0f, 180f);
		localEulerAngles.x = EasingCurvesUtil.Easing(from2, 0f, num, easeType);
		// The Z angle is left as it was.
		cameraAeroTrans.localEulerAngles = localEulerAngles;
	}

	private void ResetCameraAeroPos(float usedTime, float needTime)
	{
		float num = usedTime / needTime;
		num = ((!(num >= 1f)) ? num : 1f);
		float b = EasingCurvesUtil.Easing(initCameraAeroPos.z, 0f, num, easeType);
		float b2 = EasingCurvesUtil.Easing(initCameraAeroPos.x, 0f, num, easeType);
		// Y goes to 0 at once, while X and Z ease from their captured values.
		cameraAeroTrans.localPosition = new Vector3(b2, 0f, b);
	}

	public void OnResetCameraAero(float needtime, EasingCurvesUtil.EaseType _easeType)
	{
		cameraAeroResetUsedTime = 0f;
		cameraAeroResetNeedTime = needtime;
		// The start pose is captured here, so calling this again mid-reset restarts from wherever
		// the camera is now.
		initCameraAeroPos = cameraAeroTrans.localPosition;
		initCameraAeroRot = cameraAeroTrans.localEulerAngles;
		easeType = _easeType;
		isNeedResetCameraAero = true;
	}

	/// <summary>
	/// Cancels without moving anything; the camera keeps whatever pose the last frame gave it.
	/// </summary>
	public void OnStopResetCameraAero()
	{
		isNeedResetCameraAero = false;
		cameraAeroResetUsedTime = 0f;
		cameraAeroResetNeedTime = 0f;
		initCameraAeroPos = Vector3.zero;
		initCameraAeroRot = Vector3.zero;
	}

	private void doResetAeroRotate()
	{
		ResetAeroRotate(aeroRotateResetUsedTime, aeroRotateResetNeedTime);
		aeroRotateResetUsedTime += Time.deltaTime;
		if (aeroRotateResetUsedTime >= aeroRotateResetNeedTime)
		{
			isNeedResetAeroRotate = false;
			aeroRotateResetUsedTime = 0f;
			aeroRotateResetNeedTime = 0f;
			initAeroRot = Vector3.zero;
			initAeroRoted = Vector3.zero;
		}
	}

	private void ResetAeroRotate(float usedTime, float totaltime)
	{
		// vector2 keeps last frame's total so only the difference is applied to the aero model,
		// the same pattern as ResetCameraoffsetTFRot.
		Vector3 vector = initAeroRoted;
		Vector3 vector2 = vector;
		float num = Mathfx.ClampAngle(initAeroRot.x, 0f, 180f);
		float num2 = Mathfx.ClampAngle(initAeroRot.y, 0f, 180f);
		float num3 = Mathfx.ClampAngle(initAeroRot.z, 0f, 180f);
		float num4 = (usedTime + Time.deltaTime) / totaltime;
		num4 = ((!(num4 >= 1f)) ? num4 : 1f);
		vector.x = EasingCurvesUtil.easeOutQuad(0f, 0f - num, num4);
		vector.y = EasingCurvesUtil.easeOutQuad(0f, 0f - num2, num4);
		vector.z = EasingCurvesUtil.easeOutQuad(0f, 0f - num3, num4);
		Vector3 euler = vector - vector2;
		modelAeroTrans.localRotation *= Quaternion.Euler(euler);
		initAeroRoted = vector;
	}

	public void OnResetAeroRotate(float needtime)
	{
		aeroRotateResetUsedTime = 0f;
		aeroRotateResetNeedTime = needtime;
		initAeroRot = modelAeroTrans.localEulerAngles;
		initAeroRoted = Vector3.zero;
		isNeedResetAeroRotate = true;
	}

	private void doResetFlyControl()
	{
		ResetFightRotate(flyControlResetUsedTime, flyControlResetNeedTime);
		flyControlResetUsedTime += Time.deltaTime;
		if (flyControlResetUsedTime >= flyControlResetNeedTime)
		{
			isNeedResetFlyControl = false;
			flyControlResetUsedTime = 0f;
			flyControlResetNeedTime = 0f;
			initFighterRot = Vector3.zero;
			initFighterRoted = Vector3.zero;
			initCurrentZoomRight = 0f;
		}
	}

	private void ResetFightRotate(float usedTime, float totaltime)
	{
		ResetFightRotate_V2(usedTime, totaltime);
	}

	/// <summary>
	/// Eases the model back by applying incremental turns, like ResetAeroRotate, while sliding the
	/// camera X to zero.
	/// </summary>
	private void ResetFightRotate_V1(float usedTime, float totaltime)
	{
		float num = (usedTime + Time.deltaTime) / totaltime;
		num = ((!(num >= 1f)) ? num : 1f);
		float x = EasingCurvesUtil.easeOutQuad(initCurrentZoomRight, 0f, num);
		cameraTrans.localPosition = new Vector3(x, cameraTrans.localPosition.y, cameraTrans.localPosition.z);
		Vector3 vector = initFighterRoted;
		Vector3 vector2 = vector;
		float num2 = Mathfx.ClampAngle(initFighterRot.x, 0f, 180f);
		float num3 = Mathfx.ClampAngle(initFighterRot.y, 0f, 180f);
		float num4 = Mathfx.ClampAngle(initFighterRot.z, 0f, 180f);
		vector.x = EasingCurvesUtil.easeOutQuad(0f, 0f - num2, num);
		vector.y = EasingCurvesUtil.easeOutQuad(0f, 0f - num3, num);
		vector.z = EasingCurvesUtil.easeOutQuad(0f, 0f - num4, num);
		Vector3 euler = vector - vector2;
		modelTrans.localRotation *= Quaternion.Euler(euler);
		initFighterRoted = vector;
	}

	private void ResetFightRotate_V2(float usedTime, float totaltime)
	{
		float num = (usedTime + Time.deltaTime) / totaltime;
		num = ((!(num >= 1f)) ? num : 1f);
		float x = EasingCurvesUtil.easeOutQuad(initCurrentZoomRight, 0f, num);
		cameraTrans.localPosition = new Vector3(x, cameraTrans.localPosition.y, cameraTrans.localPosition.z);
		// Each Lerp starts from the current rotation, which earlier frames already moved, so the
		// approach is faster than linear; at progress 1 both rotations become identity.
		modelTrans.localRotation = Quaternion.Lerp(modelTrans.localRotation, Quaternion.identity, num);
		cameraTrans.localRotation = Quaternion.Lerp(cameraTrans.localRotation, Quaternion.identity, num);
	}

	public void OnResetFlyControl(float needtime)
	{
		flyControlResetUsedTime = 0f;
		flyControlResetNeedTime = needtime;
		// Only the model angles and camera X are captured; ResetFightRotate_V2 reads the rotations
		// live each frame.
		initFighterRot = modelTrans.localEulerAngles;
		initCurrentZoomRight = cameraTrans.localPosition.x;
		isNeedResetFlyControl = true;
	}

	public void ResetAfterDestoryUnit()
	{
		// Only the flags are cleared; the next On... call resets its elapsed time before raising
		// its flag.
		isNeedResetCameraOffsetTFRot = false;
		isNeedResetCameraAero = false;
		isNeedResetAeroRotate = false;
		isNeedResetFlyControl = false;
	}

	public void ResetAfterBuildUnit()
	{
		// cameraTrans is left untouched here.
		modelTrans.localRotation = Quaternion.identity;
		cameraAeroTrans.localRotation = Quaternion.identity;
		modelAeroTrans.localRotation = Quaternion.identity;
		cameraParentTrans.localRotation = Quaternion.identity;
		modelTrans.localPosition = Vector3.zero;
		modelAeroTrans.localPosition = Vector3.zero;
		cameraAeroTrans.localPosition = Vector3.zero;
		cameraParentTrans.localPosition = Vector3.zero;
	}
}
