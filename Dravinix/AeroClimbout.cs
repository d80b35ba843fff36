/*
 * Runs a climb-out manoeuvre frame by frame. Prepare detaches the camera parent from the plane,
 * leaves an empty child on the plane that copies the camera parent's pose each frame, starts a 0.6
 * second reset of the aero model rotation, and loads timing and curves from the controller's
 * climbout arguments. Update then pitches the plane and the camera parent along curves until the
 * total time is used, and reattaches the camera parent to the plane. After that it eases the
 * camera back to rest and calls ResetEnd once the camera parent's pitch is within 0.01 degrees of
 * zero.
 */
using System;
using UnityEngine;

[Serializable]
public class AeroClimbout : BaseAero
{
	private ClimboutArgs args;

	private float passedTime;

	private float animTotalTime;

	private bool isMasterRotateFinished;

	/// <summary>
	/// Pitch already applied to the plane, so each frame rotates it only by the difference to the
	/// curve's target.
	/// </summary>
	private float rootRotatedX;

	private float cameraRotatedX;

	private bool ending;

	private GameObject fakeCameraOffset;

	private Vector3 camOffsetDelta = Vector3.zero;

	private Vector3 cameraAeroInitPos = Vector3.zero;

	/// <summary>
	/// Captures the world offset from camera parent to plane, which CameraFollowPosition holds
	/// constant while the camera parent is detached.
	/// </summary>
	private void ResetArgs()
	{
		args = controller.climboutArgs;
		passedTime = 0f;
		animTotalTime = args.totalTime;
		isMasterRotateFinished = false;
		rootRotatedX = 0f;
		cameraRotatedX = 0f;
		camOffsetDelta = planeTrans.position - cameraParentTrans.position;
		cameraAeroInitPos = cameraAeroTrans.localPosition;
	}

	private void CameraFollowPosition()
	{
		cameraParentTrans.position = planeTrans.position - camOffsetDelta;
	}

	public void Prepare()
	{
		// Copies the camera parent's local pose before it is unparented, so this child starts
		// where the camera sat relative to the plane.
		fakeCameraOffset = new GameObject("FakeCameraOffset");
		fakeCameraOffset.transform.parent = planeTrans;
		fakeCameraOffset.transform.localPosition = cameraParentTrans.localPosition;
		fakeCameraOffset.transform.localRotation = cameraParentTrans.localRotation;
		fakeCameraOffset.transform.localScale = cameraParentTrans.localScale;
		SendMsgEndingForTrail(controller.aerobaticType, 0f);
		cameraParentTrans.parent = null;
		aeroController.OnResetAeroRotate(0.6f);
		ending = false;
		ResetArgs();
	}

	public void Update()
	{
		float num = passedTime + Time.deltaTime;
		if (passedTime < animTotalTime)
		{
			if (num >= animTotalTime)
			{
				num = animTotalTime;
			}
			passedTime = num;
			float num2 = passedTime / animTotalTime;
			num2 = Mathf.Clamp01(num2);
			// Example: rootAngleX 90 and a curve value of 0.5 give a target of 45; with 30 already
			// applied, the plane turns a further 15 degrees (negated) and rootRotatedX becomes 45.
			float num3 = args.rootAngleX * args.rootAngleX_Curve.Evaluate(num2);
			float num4 = num3 - rootRotatedX;
			planeTrans.Rotate(0f - num4, 0f, 0f);
			rootRotatedX += num4;
			num3 = args.cameraAngleX * args.cameraAngleX_Curve.Evaluate(num2);
			num4 = num3 - cameraRotatedX;
			cameraParentTrans.Rotate(0f - num4, 0f, 0f);
			cameraRotatedX += num4;
			Vector3 localPosition = cameraAeroTrans.localPosition;
			float aeroCameraOffsetZ = args.aeroCameraOffsetZ;
			float num5 = aeroCameraOffsetZ * args.aeroCameraOffsetZ_Curve.Evaluate(num2);
			float num6 = cameraAeroInitPos.z + num5;
			// Blends from start offset plus curve offset to the curve offset alone, e.g. start z
			// -10 and curve offset 5 at progress 0.5 give Lerp(-5, 5, 0.5) = 0.
			localPosition.z = Mathf.Lerp(num6, num5, num2);
			float aeroCameraOffsetY = args.aeroCameraOffsetY;
			float num8 = aeroCameraOffsetY * args.aeroCameraOffsetY_Curve.Evaluate(num2);
			float num9 = cameraAeroInitPos.y + num8;
			localPosition.y = Mathf.Lerp(num9, num8, num2);
			cameraAeroTrans.localPosition = localPosition;
			cameraAeroTrans.localRotation = Quaternion.Slerp(cameraAeroTrans.localRotation, Quaternion.identity, num2);
			if (!isMasterRotateFinished)
			{
				// Snaps the position once more before reparenting so the camera parent sits at the
				// captured offset; Unity's parent setter keeps the world pose.
				if (num2 >= 1f)
				{
					CameraFollowPosition();
					isMasterRotateFinished = true;
				}
				if (isMasterRotateFinished)
				{
					cameraParentTrans.parent = planeTrans;
				}
			}
		}
		else
		{
			// After the timed part, position and rotation move by a speed-scaled fraction each
			// frame, so they approach rest without landing exactly, and the angle thresholds below
			// end this phase.
			cameraAeroTrans.localPosition = Vector3.Lerp(cameraAeroTrans.localPosition, Vector3.zero, Time.deltaTime * args.aeroCameraPosFollowSpeed);
			cameraParentTrans.localRotation = Quaternion.Lerp(cameraParentTrans.localRotation, Quaternion.identity, Time.deltaTime * args.aeroCameraRotFollowSpeed);
			float x = Mathf.Abs(Mathf.DeltaAngle(cameraParentTrans.localEulerAngles.x, 0f));
			// The ending flag makes ResetAfterClimbout run only once, when the pitch first drops
			// under 18 degrees.
			if (isMasterRotateFinished && !ending && x < 18f)
			{
				ResetAfterClimbout();
			}
			if (x < 0.01f)
			{
				ResetEnd(true);
			}
		}
		LateUpdate();
		// Unity's bool conversion is false once ResetEnd has destroyed the object.
		if ((bool)fakeCameraOffset)
		{
			fakeCameraOffset.transform.position = cameraParentTrans.position;
			fakeCameraOffset.transform.rotation = cameraParentTrans.rotation;
		}
	}

	private void LateUpdate()
	{
		if (!isMasterRotateFinished)
		{
			CameraFollowPosition();
		}
	}

	protected bool canDoNextAerobatic()
	{
		return true;
	}

	private void ResetAfterClimbout()
	{
		controller.setSpecialReset();
		ending = true;
	}

	public override void ResetEnd(bool normalEnd)
	{
		controller.aerobaticLastStep = false;
		if ((bool)fakeCameraOffset)
		{
			UnityEngine.Object.Destroy(fakeCameraOffset);
			fakeCameraOffset = null;
		}
	}
}
