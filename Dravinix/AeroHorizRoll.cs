/*
 * Rolls the plane horizontally to the left or right. Prepare loads the args, records the starting
 * poses of the model-aero and camera-aero transforms, and sets a signed sideways speed that is
 * negative for RollLeft. Each Update moves the plane along its local X by that speed, spins the
 * model up to 720 degrees about Z, and shifts and yaws the camera-aero transform from curves,
 * while a curve scales the speed. Once the camera-aero position nears zero after the halfway
 * point, it switches to easing toward zero with SmoothDamp. After totalTime it waits until the
 * camera-aero X is near zero before calling ResetEnd.
 */
using System;
using UnityEngine;
using Dravinix;

[Serializable]
public class AeroHorizRoll : BaseAero
{
    private float horizInitSpeed;
    /// <summary>
    /// Signed sideways speed in local units per second; ResetEnd sets it to 0.
    /// </summary>
    public float leftSpeed;

    private float animTotalTime;

    private float passedTime;

    private HorizRollArgs args;

    /// <summary>
    /// Once true, the camera-aero position stops following the curves and eases to zero.
    /// </summary>
    private bool isEndingCameraAeroLocalPos;

    /// <summary>
    /// SmoothDamp velocity used to fade cameraAeroInitPos toward zero.
    /// </summary>
    private Vector3 CameraInitPositionVelocity;

    private Vector3 aeroRotateInitAngles = Vector3.zero;

    private Vector3 cameraAeroInitPos = Vector3.zero;

    private Vector3 cameraAeroInitAngles = Vector3.zero;
    /// <summary>
    /// SmoothDamp velocity for the ending ease, seeded from the camera's last motion.
    /// </summary>
    private Vector3 endingCameraAeroLocalPosVelocity = Vector3.zero;

    /// <summary>
    /// A per-axis speed cap for the ending ease, set from the seeded velocity.
    /// </summary>
    private Vector3 maxEndingCameraAeroLocalPosSpeed = Vector3.zero;

    private Vector3 lastCameraAeroLocalPos = Vector3.zero;

    private void ResetArgs()
    {
        this.args = controller.horizRollArgs;
        this.animTotalTime = this.args.totalTime;
        this.passedTime = 0.0f;
        this.aeroRotateInitAngles = this.modelAeroTrans.localEulerAngles;
        this.cameraAeroInitPos = this.cameraAeroTrans.localPosition;
        this.cameraAeroInitAngles = this.cameraAeroTrans.localEulerAngles;
        // localEulerAngles gives 0..360; this wraps it to -180..180 so the Lerp takes the short
        // way. Example: 350 becomes -10.
        this.aeroRotateInitAngles.z = this.aeroRotateInitAngles.z <= 180.0f ? this.aeroRotateInitAngles.z : this.aeroRotateInitAngles.z - 360f;
        this.cameraAeroInitAngles.y = this.cameraAeroInitAngles.y <= 180.0f ? this.cameraAeroInitAngles.y : this.cameraAeroInitAngles.y - 360f;
        this.isEndingCameraAeroLocalPos = false;
        this.endingCameraAeroLocalPosVelocity = Vector3.zero;
        this.maxEndingCameraAeroLocalPosSpeed = Vector3.zero;
        this.CameraInitPositionVelocity = Vector3.zero;
        this.lastCameraAeroLocalPos = this.cameraAeroTrans.localPosition;
    }

    public void Prepare()
    {
        this.stateRest = false;
        this.ResetArgs();
        this.ClearAllUsedViriable();
        // RollLeft gets a negative speed; every other type gets a positive one.
        this.horizInitSpeed = controller.aerobaticType == AerobaticType.RollLeft ? -this.args.horizonFullSpeed : this.args.horizonFullSpeed;
        this.leftSpeed = this.horizInitSpeed;
        aeroController.OnResetCameraoffsetTFRot(this.cameraParentTrans.localEulerAngles, 1.5f, true);
    }

    public void Update()
    {
        this.DoPlayerHorizonRoll();
    }

    private void DoPlayerHorizonRoll()
    {
        // Translate uses local space by default, so the plane slides along its own X axis.
        this.planeTrans.Translate(this.leftSpeed * Time.deltaTime, 0.0f, 0.0f);
        // This runs even after the animation time is used up, which is what lets the X check below
        // eventually pass.
        if (this.isEndingCameraAeroLocalPos)
        {
            Vector3 localPosition = this.cameraAeroTrans.localPosition;
            localPosition.x = Mathf.SmoothDamp(localPosition.x, 0.0f, ref this.endingCameraAeroLocalPosVelocity.x, 3f, this.maxEndingCameraAeroLocalPosSpeed.x);
            localPosition.y = Mathf.SmoothDamp(localPosition.y, 0.0f, ref this.endingCameraAeroLocalPosVelocity.y, 3f, this.maxEndingCameraAeroLocalPosSpeed.y);
            localPosition.z = Mathf.SmoothDamp(localPosition.z, 0.0f, ref this.endingCameraAeroLocalPosVelocity.z, 3f, this.maxEndingCameraAeroLocalPosSpeed.z);
            this.cameraAeroTrans.localPosition = localPosition;
        }
        float nextTime = this.passedTime + Time.deltaTime;
        float progress = 1f;
        if (this.passedTime < this.animTotalTime)
        {
            if (nextTime >= this.animTotalTime)
                nextTime = this.animTotalTime;
            this.passedTime = nextTime;
            float rawProgress = this.passedTime / this.animTotalTime;
            progress = Mathf.Clamp01(rawProgress);
            // Rotation stops updating at 90% progress, so the last tenth holds the last pose.
            if (progress < 0.9f)
            {
                // Two full turns: +720 for RollLeft and -720 otherwise.
                float rollAngle = controller.aerobaticType != AerobaticType.RollLeft ? -720f : 720f;
                float angleZ = rollAngle * this.args.planeAngleZ_Curve.Evaluate(progress);
                Vector3 eulerAngles = this.aeroRotateInitAngles;
                // The Lerp removes the starting Z angle linearly, so by the end only the curve
                // angle is left.
                eulerAngles.z = Mathf.Lerp(eulerAngles.z + angleZ, angleZ, progress);
                this.modelAeroTrans.localEulerAngles = eulerAngles;
            }
            if (!this.isEndingCameraAeroLocalPos)
            {
                Vector3 localPosition = this.cameraAeroTrans.localPosition;
                float offsetXAbs = Mathf.Abs(this.args.aeroCameraOffsetX);
                // The sign of the offset follows the roll direction, and the camera's own local X
                // is added to it.
                float offsetX = offsetXAbs * (controller.aerobaticType == AerobaticType.RollLeft ? 1 : -1) + this.cameraTrans.localPosition.x;
                float offsetXRatio = this.args.aeroCameraOffsetX_Curve.Evaluate(progress);
                float scaledOffsetX = offsetX * offsetXRatio;
                // The starting position fades toward zero over about 1 s on its own, separately
                // from the animation progress.
                this.cameraAeroInitPos = Vector3.SmoothDamp(this.cameraAeroInitPos, Vector3.zero, ref this.CameraInitPositionVelocity, 1f);
                float posX = this.cameraAeroInitPos.x + scaledOffsetX;
                localPosition.x = posX;
                float offsetZ = this.args.aeroCameraOffsetZ;
                float scaledOffsetZ = offsetZ * this.args.aeroCameraOffsetZ_Curve.Evaluate(progress);
                float posZ = this.cameraAeroInitPos.z + scaledOffsetZ;
                localPosition.z = posZ;
                // The current Y is used as the start each frame with progress as the factor, so Y
                // falls off faster than linearly.
                localPosition.y = Mathf.Lerp(localPosition.y, 0.0f, progress);
                this.cameraAeroTrans.localPosition = localPosition;
                // Past halfway, with X and Z within 0.05, the last frame's motion seeds the ending
                // ease. Example: a 0.01 step in 0.02 s gives 0.5 u/s, times 0.2 is 0.1 u/s, which
                // is also the cap.
                if (progress > 0.5f && Mathf.Abs(localPosition.x) <= 0.05f && Mathf.Abs(localPosition.z) <= 0.05f)
                {
                    Vector3 posDelta = this.cameraAeroTrans.localPosition - this.lastCameraAeroLocalPos;
                    this.endingCameraAeroLocalPosVelocity = posDelta / Time.deltaTime * 0.2f;
                    this.maxEndingCameraAeroLocalPosSpeed.x = Mathf.Abs(this.endingCameraAeroLocalPosVelocity.x);
                    this.maxEndingCameraAeroLocalPosSpeed.y = Mathf.Abs(this.endingCameraAeroLocalPosVelocity.y);
                    this.maxEndingCameraAeroLocalPosSpeed.z = Mathf.Abs(this.endingCameraAeroLocalPosVelocity.z);
                    this.isEndingCameraAeroLocalPos = true;
                }
            }
            if (progress < 0.9f)
            {
                Vector3 localEulerAngles = this.cameraAeroTrans.localEulerAngles;
                float angleY = this.args.cameraAeroAngleY;
                if (controller.aerobaticType == AerobaticType.RollLeft)
                    angleY *= -1f;
                float scaledAngleY = this.args.cameraAeroAngleY_Curve.Evaluate(progress) * angleY;
                float initAngleY = this.cameraAeroInitAngles.y + scaledAngleY;
                localEulerAngles.y = Mathf.Lerp(initAngleY, scaledAngleY, progress);
                this.cameraAeroTrans.localEulerAngles = localEulerAngles;
            }
            // The speed follows the curve times the initial signed speed, so the curve's sign and
            // size set how the slide ends.
            this.leftSpeed = this.args.horizSpeed_Curve.Evaluate(progress) * this.horizInitSpeed;
            // Past 60% progress, the controller's special reset runs once per roll.
            if (!this.stateRest && progress > 0.6f)
            {
                this.stateRest = true;
                this.ResetAfterHozironRoll();
            }
            // Past 90% progress, the end message is sent once while isSendEndMsg is false, with 3
            // s left.
            if (!this.isSendEndMsg && progress > 0.9f)
            {
                this.isSendEndMsg = true;
              this.SendMsgEndingForTrail(controller.aerobaticType, 3f);
            }
        }
        else if (Mathf.Abs(this.cameraAeroTrans.localPosition.x) < 0.001f)
        {
            this.ResetEnd(true);
        }
        // Stored every frame so the ending ease can find the camera's last speed.
        this.lastCameraAeroLocalPos = this.cameraAeroTrans.localPosition;
    }

    private void ResetAfterHozironRoll()
    {
        controller.setSpecialReset();
    }

    private void ClearAllUsedViriable()
    {
    }

    /// <summary>
    /// Only stops the slide and clears the last-step flag; the model and camera poses are left as
    /// they are.
    /// </summary>
    public override void ResetEnd(bool normalEnd)
    {
        this.ClearAllUsedViriable();
        this.leftSpeed = 0.0f;
        controller.aerobaticLastStep = false;
    }
}
