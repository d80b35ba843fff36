/*
 * Keeps one active battle view among the temp, main, movie, follow and watch cameras.
 * ChangToCamera disables those five and enables the requested one, recording it as current. The
 * show and hide methods for the temp and movie cameras go through it and also set depth, parenting
 * and HUD state. Construct sets clip planes and subscribes to the unit-init and watch-switch
 * messages, and Release removes both subscriptions. The unit-init handler can supply mainCamera
 * from the local player's plane keeper.
 */
using UnityEngine;
using Dravinix;

/// <summary>
/// 战场摄像机控制
/// </summary>
public class CameraManager:MonoSingleton<CameraManager>
{
    /// <summary>
    /// 在战场最高视角
    /// </summary>
    public static float farClipPlane = 18000f;
    /// <summary>
    /// 离战场最近视角
    /// </summary>
    public static float nearClipPlane = 5f;
    /// <summary>
    /// 正常的FieldView
    /// </summary>
    public static float normalFieldView = 55f;
    /// <summary>
    /// dfm的nearClipPlane
    /// </summary>
    public static float nearClipPlaneForDfm
    {
        get
        {
            return CfgDataCollection.GetAppCfgData(true).DfmCameraNCP_Android;
        }
    }

    /// <summary>
    /// 当前相机
    /// </summary>
    public Camera currentCamera;
    public Camera CurrentCamera
    {
        get
        {
            // A null current camera, meaning none chosen yet or a destroyed one, falls back to the
            // temp camera. Merely reading this property can therefore enable tempCamera and
            // disable the others.
            if (currentCamera == null)
            {
                ChangToCamera(tempCamera);
            }
            return currentCamera;
        }
        set
        {
            currentCamera = value;
        }
    }

    /// <summary>
    /// 临时相机，用以播放开场动画或者其他展示动画(展示最高级影响视窗)
    /// </summary>
    public Camera tempCamera;
    /// <summary>
    /// (展示中级影像视窗)用以战场cg演示
    /// </summary>
    public Camera mainCamera;
    /// <summary>
    /// 用以战场UI设计展示
    /// </summary>
    public Camera HUDCamera;
    /// <summary>
    /// 专用摄像机（展示最低级影像，全屏cg播放）
    /// </summary>
    public Camera movieCamera;
    /// <summary>
    /// 跟随的摄像机,不建议显示视窗，不然观感不好
    /// </summary>
    public Camera secCamera;
    /// <summary>
    /// 观战视窗
    /// </summary>
    public Camera watchCamera;
   
    bool gameQuit = false;

    protected override void Construct()
    {
        tempCamera.farClipPlane = farClipPlane;
        movieCamera.farClipPlane = farClipPlane;

        tempCamera.nearClipPlane = nearClipPlane;
        movieCamera.nearClipPlane = nearClipPlane;

        // Release removes these with the same message names and handlers; both must match for the
        // listeners to be detached.
        Messenger<UnitManager>.AddListener("UnitInit", OnUnitInit);
        Messenger.AddListener("MSG_SwitchWatchCamera", OnSwitchWatchCamera);
    }
    public override void Release()
    {
        Messenger<UnitManager>.RemoveListener("UnitInit", OnUnitInit);
        Messenger.RemoveListener("MSG_SwitchWatchCamera", OnSwitchWatchCamera);
    }
    /// <summary>
    /// 切换摄像机
    /// </summary>
    /// <param name="newCamera"></param>
    public void ChangToCamera(Camera newCamera)
    {
        // When leaving the temp camera, it goes back under this manager, because CamDfmEnterState
        // parents it to the player. Its tween is stopped even if the temp camera is re-selected.
        if (currentCamera == tempCamera)
        {
            if (newCamera != tempCamera)
            {
                tempCamera.transform.parent = this.transform;
            }
            iTween.Stop(tempCamera.gameObject);
        }

        // Each of the five is null-checked, since any may be unassigned or destroyed. newCamera is
        // not checked and must be non-null.
        if (tempCamera)
            tempCamera.enabled = false;
        if (mainCamera)
            mainCamera.enabled = false;
        if (movieCamera)
            movieCamera.enabled = false;
        if (secCamera)
            secCamera.enabled = false;
        if (watchCamera)
            watchCamera.enabled = false;

        // HUDCamera is not toggled above, so it keeps its state unless it is the one passed in.
        newCamera.enabled = true;
        currentCamera = newCamera;
    }

    /// <summary>
    /// 初始化单位: the local player's plane brings the battle's main camera.
    /// </summary>
    /// <param name="unitManager"></param>
    void OnUnitInit(UnitManager unitManager)
    {
        var keeper = unitManager.Keeper as PlayerPlaneHierarchyKeeper;
        if (keeper != null && unitManager.IsMyself)
        {
            mainCamera = keeper.MainCamera;
        }
    }
    /// <summary>
    /// 切换观战视窗
    /// </summary>
    void OnSwitchWatchCamera()
    {
        // An active dfm state is ended by broadcast before the view changes.
        if (DFMStateMachine.dfmStateEnum != DfmStateEnum.None)
        {
            Messenger.Broadcast("DfmExit");
        }
        // Coming from the follow camera, the view first switches to the main camera. The watch
        // camera then copies the main camera's pose below, not the follow camera's.
        if (IsCurCam(CameraType.SecCam))
        {
            ChangToCamera(mainCamera);
        }     //切换观战视窗时候,不要出现secCamera
        // Once OnApplicationQuit has set gameQuit, the handler stops here and touches no camera
        // transforms.
        if (gameQuit)
        {
            return;
        }
        // The watch camera takes the current camera's position, rotation and field of view before
        // it is enabled, so the view does not jump.
        watchCamera.transform.parent = this.transform;
        watchCamera.transform.position = currentCamera.transform.position;
        watchCamera.fieldOfView = currentCamera.fieldOfView;
        watchCamera.transform.rotation = currentCamera.transform.rotation;
        ChangToCamera(watchCamera);

        movieCamera.transform.parent = this.transform;
    }

    /// <summary>
    /// 询问当前的相机
    /// </summary>
    public bool IsCurCam(CameraType type)
    {
        // Any type not listed returns false. When currentCamera and the asked-for field are both
        // unset, the comparison is also true.
        switch (type)
        {
            case CameraType.TempCam:
                return currentCamera == tempCamera;
            case CameraType.HUDCam:
                return currentCamera == HUDCamera;
            case CameraType.MainCam:
                return currentCamera == mainCamera;
            case CameraType.SecCam:
                return currentCamera == secCamera;
            case CameraType.MovieCam:
                return currentCamera == movieCamera;
            case CameraType.WatchCam:
                return currentCamera == watchCamera;
            default:
                return false;
        }
    }

    /// <summary>
    /// 显示临时相机(播放CG过场等)
    /// </summary>
    public void ShowTempCamera()
    {
        ChangToCamera(tempCamera);
        // The depth is raised to -1 while shown; UnShowTempCamera lowers it to -3.
        tempCamera.depth = -1;
    }
    /// <summary>
    /// 不显示临时相机
    /// </summary>
    public void UnShowTempCamera()
    {
        // Without a main camera there is no switch and no MSG_SwitchCamera, so the temp camera
        // stays enabled. It is still detached and its tween stopped below.
        if (mainCamera)
        {
            ChangToCamera(mainCamera);
            Messenger.Broadcast("MSG_SwitchCamera");
        }
        if (tempCamera)
        {
            iTween.Stop(tempCamera.gameObject);
            tempCamera.transform.parent = this.transform;
            tempCamera.depth = -3;
        }
    }

    /// <summary>
    /// 显示HUD相机
    /// </summary>
    public void ShowHUDCamera()
    {
        HUDCamera.enabled = true;
    }
    /// <summary>
    /// 不显示HUD相机
    /// </summary>
    public void UnShowHUDCamera()
    {
        HUDCamera.enabled = false;
    }

    /// <summary>
    /// 展示Movie摄像机,可以设置是否隐藏HUD
    /// </summary>
    public void ShowMovieCamera(bool bringOutHUD=true)
    {
        movieCamera.fieldOfView = normalFieldView;
        // The movie camera sits one below the HUD camera, so a kept HUD draws over the movie view.
        // For example, HUD depth 0 gives movie depth -1.
        movieCamera.depth = (HUDCamera.depth - 1);

        if (DFMStateMachine.dfmStateEnum != DfmStateEnum.None)
        {
            Messenger.Broadcast("DfmExit");
        }
        if (bringOutHUD)
        {
            BattleUIAgent.BringOutHUD();
        }
        // The object is activated before ChangToCamera enables the component; UnShowMovieCamera
        // only disables the component, not the object.
        movieCamera.gameObject.SetActive(true);
        ChangToCamera(movieCamera);
    }

    /// <summary>
    /// 不显示Movie摄像机，可以设置是否开启HUD
    /// </summary>
    public void UnShowMovieCamera(bool bringInHUD=true)
    {
        // Depth -100 pushes the movie camera under the others, and it stays disabled even if the
        // main-camera switch below is skipped.
        movieCamera.enabled = false;
        movieCamera.depth = -100;
        movieCamera.transform.parent = this.transform;
        // The view returns to the main camera only if it exists and is active in the hierarchy.
        // Otherwise none of the five cameras is re-enabled here.
        if (mainCamera != null && mainCamera.gameObject.activeInHierarchy)
        {
            ChangToCamera(mainCamera);
        }
        if (bringInHUD)
        {
            Dravinix.BattleUIAgent.BringInHUD();
        }
    }

    //解决推出应用时异常报错的问题
    private void OnApplicationQuit()
    {
        gameQuit = true;
    }

}
