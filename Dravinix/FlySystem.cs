/*
 * Turns the plane from a 2D input each frame. PlaneRotate applies a smoothed angular velocity to
 * the plane, and to the camera parent when that parent is detached. ModelRotate tilts the visual
 * model locally for roll, yaw and pitch. Init must run first to take transforms, parameters and
 * the controller whose power system supplies the rotation speeds. The reset methods clear speeds,
 * angles or SmoothDamp velocities so motion restarts without carried momentum.
 */
using UnityEngine;
using Dravinix;
using ObscuredTypes;

[System.Serializable]
public class FlySystem
{
    private Transform planeTrans;
    private Transform modelTrans;
    private Transform cameraTransParent;
    private FlyController controller;
    private FlyParams flyParams;

    //飞机绕自身无上无下三个轴旋转速度 <x：飞机绕自身z轴速度， y：飞机绕自身无上下轴的速度>
    public ObscuredVector2 currentRotateSpeed;
    private Vector3 modelRotateVelocity = Vector3.zero;

    private Vector3 targetDirection;

    //每帧绕自身x轴以及向飞机自身正上方看的方向的旋转值
    public ObscuredVector3 currentDirection;
    private Vector3 directionVelocity;

    public Vector3 modelLocalAngle = Vector3.zero;

    private float targetLocalZ;

    public void Init(FlyController controller)
    {
        this.controller = controller;
        planeTrans = controller.planeTrans;
        modelTrans = controller.modelTrans;
        cameraTransParent = controller.cameraParentTrans;
        flyParams = controller.flyParams;
    }

    public void PlaneRotate(Vector2 input)
    {
        // Magnitudes come from |input|: yaw speed from the animation curve, pitch speed from the
        // easeInQuad helper. The next two lines restore the input's sign.
        currentRotateSpeed.y = flyParams.animationClip.Evaluate(Mathf.Abs(input.y)) * controller.powerSystem.planeRotateSpeed.y;
        currentRotateSpeed.x = EasingCurvesUtil.easeInQuad(0, controller.powerSystem.planeRotateSpeed.x, Mathf.Abs(input.x));

        currentRotateSpeed.y *= Mathf.Sign(input.y);
        currentRotateSpeed.x *= Mathf.Sign(input.x);

        // Yaw is built both about the plane's own up and about world up, and
        // UpdateCurrentDirection picks one of them.
        Vector3 localUpInWorld = planeTrans.TransformDirection(Vector3.up * currentRotateSpeed.y);
        Vector3 inertialUpInWorld = Vector3.up * currentRotateSpeed.y;
        Vector3 localRightInWorld = planeTrans.TransformDirection(Vector3.right * currentRotateSpeed.x);

        UpdateCurrentDirection(inertialUpInWorld, localUpInWorld, localRightInWorld);

        planeTrans.Rotate(currentDirection * Time.smoothDeltaTime, Space.World);

        // A detached camera parent gets the same world rotation so it keeps the plane's heading.
        if (cameraTransParent.parent == null)
        {
            cameraTransParent.Rotate(currentDirection * Time.smoothDeltaTime, Space.World);
        }
        
    }

    private void UpdateCurrentDirection(Vector3 inertialUpInWorld, Vector3 localUpInWorld, Vector3 localRightInWorld)
    {
        // Near level flight (pitch under 35 and roll under 5 degrees), yaw uses world up so the
        // horizon stays level; otherwise it uses the plane's up. For example, eulerAngles.x 350
        // gives DeltaAngle 10, which counts as level.
        float X = Mathf.Abs(Mathf.DeltaAngle(planeTrans.eulerAngles.x, 0));
        float Z = Mathf.Abs(Mathf.DeltaAngle(planeTrans.eulerAngles.z, 0));
        if(X < 35 && Z < 5)
        {
            targetDirection = inertialUpInWorld + localRightInWorld;
        }
        else
        {
            targetDirection = localUpInWorld + localRightInWorld;
        }

        // The angular velocity eases toward its target over directionSmoothTime instead of jumping
        // when input changes.
        currentDirection = Vector3.SmoothDamp(currentDirection, targetDirection, ref directionVelocity, controller.directionSmoothTime);
    }

    public void ModelRotate(Vector2 input)
    {
        Vector3 originAngle = modelTrans.localEulerAngles;

        // The roll target is the curve of |input.y| times the max angle, with the sign opposite to
        // input.y, smoothed over modelRotateZDelay.
        float modelZ = flyParams.modelRotateValueCurveZ.Evaluate(Mathf.Abs(input.y)) * controller.modelMaxAngleZ;
        modelZ *= -Mathf.Sign(input.y);

        targetLocalZ = Mathf.SmoothDamp(targetLocalZ, modelZ, ref modelRotateVelocity.z, flyParams.modelRotateZDelay);

        // Signed shortest gap from the current roll to the smoothed target.
        float z = Mathf.DeltaAngle(originAngle.z, targetLocalZ);

        // Step speed comes from a curve over gap/threshold, and past the threshold it grows
        // linearly. For example, a gap of 30 with threshold 15 gives t 2 and ratio curve(1)*2.
        float t = Mathf.Abs(z) / flyParams.modelAngleDeltaThresholdZ;
        float clampedT = Mathf.Clamp01(t);
        float ratio = flyParams.modelRotateSpeedCurveZ.Evaluate(clampedT);
        if(t > 1)
        {
            ratio *= t;
        }
        float deltaZ = ratio * flyParams.modelRotateSpeedZ * Time.deltaTime;
        // The step is capped at the gap, so roll never overshoots the target.
        if (Mathf.Abs(deltaZ) > Mathf.Abs(z))
        {
            deltaZ = Mathf.Abs(z);
        }
        if (z > 0)
        {
            modelLocalAngle.z = originAngle.z + deltaZ;
        }
        else
        {
            modelLocalAngle.z = originAngle.z - deltaZ;
        }

        float modelY = flyParams.modelRotateValueCurveY.Evaluate(Mathf.Abs(input.y)) * flyParams.modelMaxAngleY;
        modelY *= Mathf.Sign(input.y);

        modelLocalAngle.y = Mathf.SmoothDampAngle(originAngle.y, modelY, ref modelRotateVelocity.y, flyParams.modelRotationTime.y);

        // Negative x input uses the up limit and positive x uses the down limit.
        float modelXParam = input.x < 0 ? controller.modelUpMaxAngleX : controller.modelDownMaxAngleX;
        float modelX = flyParams.modelRotateValueCurveX.Evaluate(Mathf.Abs(input.x)) * modelXParam;
        modelX *= Mathf.Sign(input.x);

        modelLocalAngle.x = Mathf.SmoothDampAngle(originAngle.x, modelX, ref modelRotateVelocity.x, flyParams.modelRotationTime.x);

        // The whole rotation is set from modelLocalAngle, which persists between frames.
        modelTrans.localRotation = Quaternion.Euler(modelLocalAngle);
    }

    /// <summary>
    /// Speeds and the model angle are cleared but SmoothDamp velocities are kept; RestVelocity
    /// clears those.
    /// </summary>
    public void Reset()
    {
        currentRotateSpeed = Vector2.zero;
        modelLocalAngle = Vector3.zero;
    }

    public void RestVelocity()
    {
        modelRotateVelocity = Vector3.zero;
        directionVelocity = Vector3.zero;
    }

    /// <summary>
    /// Adopts the model's current angles so ModelRotate continues from them, and zeroes the plane's
    /// turn velocity.
    /// </summary>
    public void ResetToCurrent()
    {
        modelLocalAngle = modelTrans.localEulerAngles;
        currentDirection = Vector3.zero;
    }
}
