/*
 * Abstract base for aerobatic maneuvers. Init copies the transforms, controllers and camera zoom
 * component out of an ExecuteOrder so that later calls can use them. CalTime stretches or shrinks
 * a duration by the plane's rotate speed. The SetZoomCamera helpers ease the zoom offsets with
 * SmoothDamp and keep their velocities on executeOrder. CorrectRot wraps angles near zero.
 */
using UnityEngine;

//base aerobatics action class
public abstract class BaseAerobatics
{

    protected Transform thisTransform;
    protected Transform modelTF;
    protected Transform aeroRotate;
    protected Transform layerX;
    protected Transform currentCamera;
    protected Transform cameraOffsetTF;
    protected Transform cameraAero;

    protected PlayerControl5 playerControl;
    protected FlyControl flyControl;
    protected ZoomCameraCombine zoomCameraCombine;
    protected ExecuteOrder executeOrder;

    protected PlayerAerobaticControl aerobaticControl;

    protected bool stateRest;
    protected bool isSendEndMsg;

    protected abstract bool canDoNextAerobatic();

    public virtual void Init(ExecuteOrder executeOrderPara)
    {
        stateRest = false;
        isSendEndMsg = false;

        executeOrder = executeOrderPara;
        aerobaticControl = executeOrder.specialMove;

        thisTransform = executeOrder.thisTransform;
             
        modelTF = executeOrder.FightRotate;
        aeroRotate = executeOrder.AeroRotate;
        cameraOffsetTF = executeOrder.cameraOffsetTF;
        cameraAero = aerobaticControl.CameraAero;
        layerX = executeOrder.LayerX;

        playerControl = executeOrder.playerControl;
        flyControl = playerControl.flyControl;
        zoomCameraCombine = executeOrder.zoomCameraCombine;
    }

    /// <summary>
    /// Does nothing here; the manager calls it with false after a previous maneuver's last step.
    /// </summary>
    public virtual void ResetEnd(bool normalEnd)
    {
        
    }

    protected void SendMsgEndingForTrail(AerobaticType type, float endingLeftTime)
    {
        Messenger<AerobaticType, float>.Broadcast("EndingAerobatic", type, endingLeftTime);
    }

    /// <summary>
    /// At a rotate speed of 42, CalTime returns its input unchanged; timePro sets how strongly a
    /// speed difference changes the time.
    /// </summary>
    readonly float initRotateSpeed = 42f;
    readonly float timePro = 0.6f;

    protected float CalTime(float initTime)
    {
        float time = initTime;

        float rotateSpeed = executeOrder.playerPlaneAction.planeProperty.rotateSpeed;

        if (rotateSpeed > initRotateSpeed)
        { 
            // Example: initTime 1 and rotateSpeed 63 give 1 - 0.6*21/42 = 0.7, while rotateSpeed
            // 21 gives 1.3. At a speed of 112 the time reaches 0, and above that it goes negative.
            time -= timePro*initTime*(rotateSpeed - initRotateSpeed)/initRotateSpeed;
        }
        else if (rotateSpeed < initRotateSpeed)
        {
            time += timePro * initTime * (initRotateSpeed - rotateSpeed) / initRotateSpeed;
        }

        return time;
    }

    protected void SetZoomCameraUp(float zoomDest, float needTime)
    {
        // The velocity is passed by ref from executeOrder.cameraZoomVelocity, so the damping keeps
        // its momentum between frames; up, right and forward each use their own component (y, x,
        // z).
        zoomCameraCombine.currentZoomUp = Mathf.SmoothDamp(zoomCameraCombine.currentZoomUp, zoomDest, ref executeOrder.cameraZoomVelocity.y, needTime);
    }

    protected void SetZoomCameraRight(float targetZoomRight, float needTime)
    {
        // Only the right offset is clamped to the component's min and max; the up and forward
        // targets pass through as given.
        targetZoomRight = Mathf.Clamp(targetZoomRight, zoomCameraCombine.zoomRightMin, zoomCameraCombine.zoomRightMax);
        zoomCameraCombine.currentZoomRight = Mathf.SmoothDamp(zoomCameraCombine.currentZoomRight, targetZoomRight, ref executeOrder.cameraZoomVelocity.x, needTime);
    }

    protected void SetZoomCameraForward(float targetZoomForward, float needTime)
    {
        zoomCameraCombine.currentZoomForward = Mathf.SmoothDamp(zoomCameraCombine.currentZoomForward, targetZoomForward, ref executeOrder.cameraZoomVelocity.z, needTime);
    }

    //from -180f to 180f
    protected float CorrectRot(float rot)
    {
        float tempFloat = 0f;

        // Values within 0.05 of zero snap to 0. Example: 270 becomes -90, and -200 becomes 160.
        // Only one 360 shift is applied, so results stay within -180 to 180 only for inputs from
        // -540 to 540.
        if (rot >= 0f)
        {
            if (rot <= 0.05f)
            {
                tempFloat = 0f;
            }
            else
            {
                tempFloat = (rot <= 180f) ? rot : rot-360f;
            }
        }
        else
        {
            if (rot >= -0.05f)
            {
                tempFloat = 0f;
            }
            else
            {
                tempFloat = (rot > -180f) ? rot : rot+360f;
            }
        }

        return tempFloat;

    }
}
