/*
 * Places the camera each frame at a base local position plus right, up and forward offsets; the
 * base is captured from the transform in Awake and can later be replaced from outside. LateUpdate
 * keeps the previous position if any component of the sum is NaN. StartOfZoomCameraCombine sets
 * the lowest forward zoom from the plane's length.
 */
using UnityEngine;
using CYBEVIO;

/// <summary>
/// 放大缩小视野,同时会调整移动, 由命令 ZoomCameraCombineCommand 控制
/// </summary>
public class ZoomCameraCombine : MonoBehaviour
{
    public float zoomForward;
    public float zoomUp;
    public float zoomRight;
    public Vector3 defaultLocalPosition;
    //用于放大缩小视角时使用的临时变量
    //================================
    public float currentZoomForward;
    /// <summary>
    /// Target and velocity fields pair with each current value for smoothing between zoom levels.
    /// </summary>
    float targetZoomForward;
    float zoomForwardVelocity;

    public float currentZoomUp;
    float targetZoomUp;
    float zoomUpVelocity;

    public float currentZoomRight;
    float targetZoomRight;
    float zoomRightVelocity;
    //================================

    Transform thisTransform;

    Transform cameraOffsetTF;

    public float zoomForwardMin = -50f;
    public float zoomForwardMax = 20f;

    public float zoomUpMin = -40f;
    public float zoomUpMax = 20f;

    public float zoomRightMin = -20f;
    public float zoomRightMax = 20f;

    public float seekTime = 0.4f;
    public bool smoothZoomIn = true;

    void Awake()
    {
        thisTransform = transform;
        // The starting local position becomes the base that every later offset is added to.
        defaultLocalPosition = thisTransform.localPosition;
        currentZoomUp = zoomUp;
        currentZoomForward = zoomForward;
        // Clip planes are copied from CameraManager's static values, so every camera using this
        // component shares them.
        camera.farClipPlane = CameraManager.farClipPlane;
        camera.nearClipPlane = CameraManager.nearClipPlane;


    }



    void LateUpdate()
    {


        // The offsets are added to the base, not to the current position, so they never build up
        // over frames.
        Vector3 position = defaultLocalPosition + new Vector3(currentZoomRight, currentZoomUp, currentZoomForward);
        if (!float.IsNaN(position.x) && !float.IsNaN(position.y) && !float.IsNaN(position.z))
        {
            thisTransform.localPosition = position;
        }

    }
    /// <summary>
    /// 加大机体的范围会减少 zoomForwardMin
    /// </summary>
    /// <param name="executeOrder"></param>
    public void StartOfZoomCameraCombine(ExecuteOrder executeOrder)
    {
        //缩小的时候, 基准会随机体长度按比例缩短
        string objName = executeOrder.playerPlaneAction.PlaneName;
        Vector3 scales = DataMgrSingleton<PlaneSizeMgr>.Inst.GetSize(objName);
        // With scales.z at 16.2 the minimum is -7.5; at 26.2 it becomes -7.5 - 10 × 0.1 = -8.5, so
        // longer planes allow the camera to pull further back.
        zoomForwardMin = -7.5f - (scales.z - 16.2f) * 0.1f;
    }
}
