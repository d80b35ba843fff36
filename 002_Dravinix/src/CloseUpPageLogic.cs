using System.Collections;
using UnityEngine;
using EZData;
using UnityEngine.UI;

public class CloseUpPageLogic : BasePage
{
    private readonly Property<bool> _privateDisplayCloseUpTipProperty = new Property<bool>();
    public Property<bool> DisplayCloseUpTipProperty
    {
        get { return _privateDisplayCloseUpTipProperty; }
    }
    
    public bool DisplayCloseUpTip
    {
        get { return DisplayCloseUpTipProperty.GetValue(); }
        set { DisplayCloseUpTipProperty.SetValue(value); }
    }

    private readonly Property<string> _privateCurrentPlaneNameProperty = new Property<string>();
    public Property<string> CurrentPlaneNameProperty
    {
        get { return _privateCurrentPlaneNameProperty; }
    }
    
    public string CurrentPlaneName
    {
        get { return CurrentPlaneNameProperty.GetValue(); }
        set { CurrentPlaneNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateUserAliasProperty = new Property<string>();
    public Property<string> UserAliasProperty
    {
        get { return _privateUserAliasProperty; }
    }
    
    public string UserAlias
    {
        get { return UserAliasProperty.GetValue(); }
        set { UserAliasProperty.SetValue(value); }
    }
    
    private readonly Property<bool> _privateCameraVisibleProperty = new Property<bool>();
    public Property<bool> CameraVisibleProperty
    {
        get { return _privateCameraVisibleProperty; }
    }
    
    public bool CameraVisible
    {
        get { return CameraVisibleProperty.GetValue(); }
        set { CameraVisibleProperty.SetValue(value); }
    }

	private readonly Property<string> _privateIconNameProperty = new Property<string>();
    public Property<string> IconNameProperty
    {
        get { return _privateIconNameProperty; }
    }
    
    public string IconName
    {
        get { return IconNameProperty.GetValue(); }
        set { IconNameProperty.SetValue(value); }
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        // if show tip
        if (MonoSingleton<LocalUserProfileManager>.inst.HasKey("DoubleClickSwitchCloseUp"))
        {
            DisplayCloseUpTip = false;
        }
        else
        {
            DisplayCloseUpTip = true;
        }

        CurrentPlaneName = LocalizeUtils.GetPlaneName(DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(MonoSingleton<Han>.inst.CurrentPlaneId));
        
        UserAlias = UserProfile.inst.UserAlias;
        
        CameraVisible = Singleton<PlaneRecordMgr>.inst.ContainsPlane(DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(MonoSingleton<Han>.inst.CurrentPlaneId));

		IconName = UIDataUtils.GetLoadingIcon();
    }

    public void ClickPlaneDetail()
    {
        MonoSingleton<PageController>.inst.ShowPlaneDetailPage(DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(MonoSingleton<Han>.inst.CurrentPlaneId));
    }

    public void ClickBack()
    {
        MonoSingleton<CameraCloseUp>.inst.Action();
    }

    public LayerMask laymask2d;
    public LayerMask laymask3d;
    public void ClickCamera()
    {
        Camera ShotCamera3D = null;
        Camera ShotCamera2D = null;

        foreach (Camera cam in Camera.allCameras)
        {
            if (cam.cullingMask == laymask2d)
            {
                ShotCamera2D = cam;
                continue;
            }

            if (cam.cullingMask == laymask3d)
            {
                ShotCamera3D = cam;
            }
        }
        
        
        if ((ShotCamera3D != null) && (ShotCamera2D != null))
        {
            ShotCamera3D.enabled = false;
            ShotCamera2D.enabled = false;
            int width = Screen.width;
            int height = Screen.height;
            RenderTexture rt = RenderTexture.GetTemporary(width, height, 16);
            ShotCamera3D.targetTexture = rt;
            ShotCamera3D.Render();
            int cullMask = ShotCamera2D.cullingMask;
            ShotCamera2D.cullingMask = (1 << LayerMask.NameToLayer("Capture"));
            ShotCamera2D.targetTexture = rt;
            ShotCamera2D.Render();
            RenderTexture restoreRt = RenderTexture.active;
            RenderTexture.active = rt;
            Texture2D screenShot = new Texture2D(width, height, TextureFormat.RGB24, false);
            screenShot.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            screenShot.Apply(false, false);
            RenderTexture.ReleaseTemporary(rt);
            ShotCamera2D.cullingMask = cullMask;
            ShotCamera3D.targetTexture = null;
            ShotCamera2D.targetTexture = null;
            ShotCamera3D.enabled = true;
            ShotCamera2D.enabled = true;
            RenderTexture.active = restoreRt;
            MonoSingleton<PageController>.inst.ShowPopPage("SharePage", 
                iTween.Hash("texture", screenShot
                ));
        }
    }
}
