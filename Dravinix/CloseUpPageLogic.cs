/*
 * Backs a close-up page with EZData Property values that bound views can observe. Each time the
 * page is brought in, it refreshes all five values: a tip flag, the current plane's localized
 * name, the user alias, camera visibility and an icon name. The click handlers pass work on to the
 * page controller, the camera close-up singleton or the share capture. Every plane lookup starts
 * again from MonoSingleton<Han>.inst.CurrentPlaneId through PlaneEtcInfoMgr, so each uses whatever
 * id is current at call time.
 */
using System.Collections;
using UnityEngine;
using EZData;
using UnityEngine.UI;

public class CloseUpPageLogic : BasePage
{
    /// <summary>
    /// Each value has a readonly Property object for binding and a plain wrapper that goes through
    /// GetValue/SetValue, so assigning the wrapper updates the same object that views are bound to.
    /// </summary>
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
            // Only whether the key exists in the local profile matters, not its value: the tip
            // shows only while "DoubleClickSwitchCloseUp" is absent.
            DisplayCloseUpTip = false;
        }
        else
        {
            DisplayCloseUpTip = true;
        }

        // The raw plane name is localized for display only; the unlocalized name is the key used
        // for PlaneRecordMgr and the detail page.
        CurrentPlaneName = LocalizeUtils.GetPlaneName(DataMgrSingleton<PlaneEtcInfoMgr>.Inst.GetPlaneName(MonoSingleton<Han>.inst.CurrentPlaneId));
        
        UserAlias = UserProfile.inst.UserAlias;
        
        // The camera is shown only when PlaneRecordMgr already contains the current plane's raw
        // name.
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

    /// <summary>
    /// These masks are passed straight to the share capture and are never assigned in this class,
    /// so they must be set from outside before ClickCamera runs.
    /// </summary>
    public LayerMask laymask2d;
    public LayerMask laymask3d;
    public void ClickCamera()
    {
        Texture2D screenShot = VelviVo.PlaneClusterPage.GetShareTexture(laymask2d, laymask3d);
        // A null capture ends the click quietly, with no popup and no error.
        if (screenShot != null)
        {
            // The SharePage popup receives the capture in an iTween.Hash under the key "texture".
            MonoSingleton<PageController>.inst.ShowPopPage("SharePage", 
                iTween.Hash("texture", screenShot
                ));
        }
    }
}
