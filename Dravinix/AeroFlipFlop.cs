/*
 * Flips the plane end over end. Prepare detaches the camera parent from the plane, records the
 * plane's starting rotation and the camera-aero position, and asks the aero controller to ease
 * several values back. Each Update then advances the elapsed time and uses the flip-flop argument
 * curves to roll the plane root, yaw the detached camera parent and offset and tilt the
 * camera-aero transform. While detached, the camera parent follows only the plane's movement, not
 * its rotation. When totalTime is reached, a 3-second return phase reattaches the camera, resets
 * the flight systems once and finally calls ResetEnd. Prepare must run before Update, because it
 * creates the helper object and loads the args.
 */
using System;
using UnityEngine;
using Dravinix;

[Serializable]
public class AeroFlipFlop : BaseAero
{
    /// <summary>
    /// True while cameraParentTrans has no parent; it gates the per-frame position follow and the
    /// one-time reattach.
    /// </summary>
    private bool cameraDivorced;

    private FlipFlopArgs args;

    private float passedTime;

    private float animTotalTime;

    /// <summary>
    /// True during the return phase that starts once the animation time is used up.
    /// </summary>
    private bool isBackingZ;

    private float isBackingZStartTime;

    /// <summary>
    /// The tilt angle applied last frame, so that each frame multiplies in only the difference.
    /// </summary>
    private float lastCameraAeroAngleX;

    /// <summary>
    /// A child of the plane that copies the camera parent's world pose each frame; it is destroyed
    /// in ResetEnd.
    /// </summary>
    private GameObject fakeCameraOffset;

    private Vector3 tempPos;

    /// <summary>
    /// The plane's position on the previous frame, used to find how far the plane moved.
    /// </summary>
    private Vector3 rootLastPosition = Vector3.zero;

    private Quaternion initRootRotation = Quaternion.identity;

    private Vector3 initCameraAeroLocalPos = Vector3.zero;

    private Vector3 rootRotatedAngles = Vector3.zero;

    private Vector3 cameraRotatedAngle = Vector3.zero;

    /// <summary>
    /// Must be called before Update; the order matters because the helper copies the camera
    /// parent's local pose before the camera parent is detached.
    /// </summary>
    public void Prepare()
    {
        this.fakeCameraOffset = new GameObject("FakeCameraOffset");
        this.fakeCameraOffset.transform.parent = this.planeTrans;
        this.fakeCameraOffset.transform.localPosition = this.cameraParentTrans.localPosition;
        this.fakeCameraOffset.transform.localRotation = this.cameraParentTrans.localRotation;
        this.fakeCameraOffset.transform.localScale = this.cameraParentTrans.localScale;
        // Taken before the first Update; otherwise the first position delta would be measured from
        // the origin.
        this.rootLastPosition = this.planeTrans.position;
        aeroController.OnResetCameraoffsetTFRot(this.cameraParentTrans.localEulerAngles, 0.6f, true);
        this.cameraDivorced = true;
        // Setting parent keeps the world pose, so the camera stays put but no longer inherits the
        // plane's rotation.
        this.cameraParentTrans.parent = null;
        // Root rotation is rebuilt from this base every frame, so each frame's angles are
        // absolute, not stacked.
        this.initRootRotation = this.planeTrans.rotation;
        this.initCameraAeroLocalPos = this.cameraAeroTrans.localPosition;
        this.stateRest = false;
        this.ClearAllUsedViriable();
        aeroController.OnResetAeroRotate(0.4f);
        this.args = controller.flipFlopArgs;
        this.passedTime = 0f;
        this.animTotalTime = this.args.totalTime;
        aeroController.OnResetFlyControl(this.animTotalTime);
    }

    public void Update()
    {
        this.DoFlipFlop();
    }

    private void ClearAllUsedViriable()
    {
        this.isBackingZ = false;
        this.rootRotatedAngles = Vector3.zero;
        this.cameraRotatedAngle = Vector3.zero;
        this.lastCameraAeroAngleX = 0f;
    }

    private void DoFlipFlop()
    {
        if (this.cameraDivorced)
            this.updateCameraPosition();
        // The time is clamped so the last frame lands exactly on ratio 1. Example: total 2, passed
        // 1.99 and deltaTime 0.02 give 2.01, which becomes 2; the return phase starts and the
        // final pose is still applied.
        float nextTime = this.passedTime + Time.deltaTime;
        if (!this.isBackingZ)
        {
            if (this.passedTime < this.animTotalTime)
            {
                if (nextTime >= this.animTotalTime)
                {
                    nextTime = this.animTotalTime;
                    this.isBackingZ = true;
                    this.isBackingZStartTime = Time.time;
                    MonoSingletonAC<FightOperateController>.Inst.PlaySpecialMoveAudioClip("SpecialMove_BackRoll2");
                }
                this.passedTime = nextTime;
                float progress = this.passedTime / this.animTotalTime;
                float ratio = Mathf.Clamp01(progress);
                float rootXRatio = Mathf.Clamp01(this.args.rootAngleX_Curve.Evaluate(ratio));
                // The curve output is clamped to 0..1 and mapped to 0..-180 degrees on X; Z maps
                // to 0..180 below.
                this.rootRotatedAngles.x = EasingCurvesUtil.linear(0.0f, -180f, rootXRatio);
                float rootZRatio = Mathf.Clamp01(this.args.rootAngleZ_Curve.Evaluate(ratio));
                this.rootRotatedAngles.z = EasingCurvesUtil.linear(0.0f, 180f, rootZRatio);
                this.planeTrans.rotation = this.initRootRotation * Quaternion.Euler(this.rootRotatedAngles);
                // The camera parent's rotation is multiplied rather than assigned, so only the
                // change is applied. Example: last -90 and now -100 rotates it by -10.
                Vector3 lastCameraAngle = this.cameraRotatedAngle;
                float cameraYRatio = Mathf.Clamp01(this.args.cameraAngleY_Curve.Evaluate(ratio));
                this.cameraRotatedAngle.y = EasingCurvesUtil.linear(0.0f, -180f, cameraYRatio);
                Vector3 cameraAngleDelta = this.cameraRotatedAngle - lastCameraAngle;
                this.cameraParentTrans.rotation *= Quaternion.Euler(cameraAngleDelta);
                // These offset curves are not clamped, so the offsets can overshoot their
                // configured values.
                float offsetXRatio = this.args.aeroCameraOffsetX_Curve.Evaluate(ratio);
                float offsetX = offsetXRatio * this.args.aeroCameraOffsetX;
                float offsetYRatio = this.args.aeroCameraOffsetY_Curve.Evaluate(ratio);
                float offsetY = offsetYRatio * this.args.aeroCameraOffsetY;
                float offsetZRatio = this.args.aeroCameraOffsetZ_Curve.Evaluate(ratio);
                float offsetZ = offsetZRatio * this.args.aeroCameraOffsetZ;
                this.tempPos = this.cameraAeroTrans.localPosition;
                // At ratio 0 the position is the initial position plus the offset; at ratio 1 it
                // is the offset alone, so the starting offset fades out.
                this.tempPos.x = Mathf.Lerp(this.initCameraAeroLocalPos.x + offsetX, offsetX, ratio);
                this.tempPos.y = Mathf.Lerp(this.initCameraAeroLocalPos.y + offsetY, offsetY, ratio);
                this.tempPos.z = Mathf.Lerp(this.initCameraAeroLocalPos.z + offsetZ, offsetZ, ratio);
                this.cameraAeroTrans.localPosition = this.tempPos;
                float targetAngleX = this.args.cameraAeroAngleX;
                float angleXRatio = this.args.cameraAeroAngleX_Curve.Evaluate(ratio);
                float angleX = EasingCurvesUtil.linear(0.0f, targetAngleX, angleXRatio);
                float angleXDelta = angleX - this.lastCameraAeroAngleX;
                this.cameraAeroTrans.localRotation *= Quaternion.Euler(angleXDelta, 0.0f, 0.0f);
                this.lastCameraAeroAngleX = angleX;
            }
        }
        else
        {
            // The return phase is timed with Time.time from isBackingZStartTime rather than by
            // summing deltaTime.
            float backDuration = 3f;
            // Runs on the first return frame only: it reattaches the camera, eases aero rotation
            // and camera offset over 0.6 s, and eases the camera-aero over 3 s with ease-out
            // quint.
            if (this.cameraDivorced)
            {
                this.cameraParentTrans.parent = this.planeTrans;
                this.cameraDivorced = false;
                aeroController.OnResetAeroRotate(backDuration * 0.2f);
                aeroController.OnResetCameraoffsetTFRot(this.cameraParentTrans.localEulerAngles, backDuration * 0.2f, false);
                aeroController.OnResetCameraAero(backDuration, EasingCurvesUtil.EaseType.easeOutQuint);
            }
            float backRatio = Mathf.Clamp01((Time.time - this.isBackingZStartTime) / backDuration);
            // canDoNextAerobatic returns true, so the trail end message and the flight reset
            // happen on the first return frame; stateRest stops them from repeating.
            if (!this.stateRest && this.canDoNextAerobatic())
            {
                this.SendMsgEndingForTrail(controller.aerobaticType, 0.0f);
                this.stateRest = true;
                this.ResetAfterFlipFlop();
            }
            // After 3 seconds the maneuver ends. passedTime stays at totalTime, so later Updates
            // change nothing until Prepare is called again.
            if (backRatio >= 1.0f)
            {
              this.ResetEnd(true);
              this.isBackingZ = false;
            }
        }
        // Unity's null check is also false for a destroyed object; after ResetEnd the field is
        // null, so copying the pose stops.
        if (!this.fakeCameraOffset)
            return;
        this.fakeCameraOffset.transform.position = this.cameraParentTrans.position;
        this.fakeCameraOffset.transform.rotation = this.cameraParentTrans.rotation;
    }

    private void updateCameraPosition()
    {
        // Only the translation is added to the camera parent; its rotation is left alone.
        Vector3 vector3 = this.planeTrans.position - this.rootLastPosition;
        this.cameraParentTrans.position += vector3;
        this.rootLastPosition = this.planeTrans.position;
    }

    /// <summary>
    /// AeroManager calls this with false when a new maneuver interrupts one still in its last step;
    /// in that case the camera-aero position is not snapped to zero.
    /// </summary>
    public override void ResetEnd(bool normalEnd)
    {
        this.ClearAllUsedViriable();
        if (this.cameraDivorced)
        {
            this.cameraParentTrans.parent = this.planeTrans;
            this.cameraDivorced = false;
        }
        // Stops any running camera-aero ease, including the 3-second one started at the start of
        // the return phase.
        aeroController.OnStopResetCameraAero();
        if (normalEnd)
            this.cameraAeroTrans.localPosition = Vector3.zero;
        controller.aerobaticLastStep = false;
        if (!this.fakeCameraOffset)
            return;
        UnityEngine.Object.Destroy(this.fakeCameraOffset);
        this.fakeCameraOffset = null;
    }

    protected bool canDoNextAerobatic()
    {
        return true;
    }

    /// <summary>
    /// Clears the velocities of the follow and fly systems, snaps them to their current state,
    /// zeroes the controller's camera and model angle limits and its camera X limit, and sets the
    /// direction smoothing to 0.2.
    /// </summary>
    private void ResetAfterFlipFlop()
    {
        controller.flySystem.Reset();
        controller.followSystem.RestVelocity();
        controller.flySystem.RestVelocity();
        controller.followSystem.ResetToCurrent();
        controller.flySystem.ResetToCurrent();
        controller.cameraMaxPositionX = 0f;
        controller.modelUpMaxAngleX = 0.0f;
        controller.modelDownMaxAngleX = 0.0f;
        controller.cameraUpAngleX = 0.0f;
        controller.cameraDownAngleX = 0.0f;
        controller.modelMaxAngleZ = 0.0f;
        controller.directionSmoothTime = 0.2f;
        controller.inputSystem.Reset();
        controller.setSpecialReset();
    }
}
