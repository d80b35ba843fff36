/*
 * Holds the data and button handlers behind the pause panel through EZData properties bound to its
 * view. It tracks which subpage is open, showing the back button only on help and setting, and
 * drives the view tweens forward to show a view and backward to hide it. The setting buttons write
 * the control flags in LocalUserProfileManager, then call RefreshSetting, which rebuilds every
 * sprite name and On/Off label from the profile and broadcasts "RefreshSetting". The close,
 * resume, surrender and recalibrate handlers hide the page through PageController.
 */
using EZData;
using LitJson;

public class PausePanelContext : Context
{
    /// <summary>
    /// Pause is the main view; Help and Setting are opened from it and left through OnTapBack; None
    /// marks the panel as closed.
    /// </summary>
    public enum SubPage
    {
        Pause,
        Help,
        Setting,
        None
    }

    /// <summary>
    /// Assigned by PausePanel.Awake before any handler runs; a handler called before that would
    /// fail on a null tween.
    /// </summary>
    public UIPlayTween pauseTween;
    public UIPlayTween helpTween;
    public UIPlayTween settingTween;
    /// <summary>
    /// Set only through SetSubPage, so back-button visibility always matches it.
    /// </summary>
    public SubPage currentSubPage;

    #region EZData
    /// <summary>
    /// Each EZData property backs a bound view value; its public wrapper reads and writes through
    /// GetValue and SetValue.
    /// </summary>
    private readonly Property<string> _privateModeHintProperty = new Property<string>();
    private readonly Property<bool> _privateIsGravityProperty = new Property<bool>();
    private readonly Property<string> _privateSpriteGravityBtnProperty = new Property<string>();
    private readonly Property<string> _privateSwitchTxtDFMProperty = new Property<string>();
    private readonly Property<string> _privateSpriteDFMBtnProperty = new Property<string>();
    private readonly Property<string> _privateSwitchTxtGravityProperty = new Property<string>();
    private readonly Property<bool> _privateIsControlPadProperty = new Property<bool>();
    private readonly Property<string> _privateSpriteControlPadProperty = new Property<string>();
    private readonly Property<string> _privateSwitchTxtControlPadProperty = new Property<string>();
    private readonly Property<bool> _privateIsRevertYProperty = new Property<bool>();
    private readonly Property<string> _privateSpriteRevertYProperty = new Property<string>();
    private readonly Property<string> _privateSwitchTxtRevertYProperty = new Property<string>();
    private readonly Property<bool> _privateIsBackBtnVisibleProperty = new Property<bool>();

    public Property<string> ModeHintProperty { get { return _privateModeHintProperty; } }
    public string ModeHint { get { return ModeHintProperty.GetValue(); } set { ModeHintProperty.SetValue(value); } }
    public Property<bool> IsGravityProperty { get { return _privateIsGravityProperty; } }
    public bool IsGravity { get { return IsGravityProperty.GetValue(); } set { IsGravityProperty.SetValue(value); } }
    public Property<string> SpriteGravityBtnProperty { get { return _privateSpriteGravityBtnProperty; } }
    public string SpriteGravityBtn { get { return SpriteGravityBtnProperty.GetValue(); } set { SpriteGravityBtnProperty.SetValue(value); } }
    public Property<string> SwitchTxtDFMProperty { get { return _privateSwitchTxtDFMProperty; } }
    public string SwitchTxtDFM { get { return SwitchTxtDFMProperty.GetValue(); } set { SwitchTxtDFMProperty.SetValue(value); } }
    public Property<string> SpriteDFMBtnProperty { get { return _privateSpriteDFMBtnProperty; } }
    public string SpriteDFMBtn { get { return SpriteDFMBtnProperty.GetValue(); } set { SpriteDFMBtnProperty.SetValue(value); } }
    public Property<string> SwitchTxtGravityProperty { get { return _privateSwitchTxtGravityProperty; } }
    public string SwitchTxtGravity { get { return SwitchTxtGravityProperty.GetValue(); } set { SwitchTxtGravityProperty.SetValue(value); } }
    public Property<bool> IsControlPadProperty { get { return _privateIsControlPadProperty; } }
    public bool IsControlPad { get { return IsControlPadProperty.GetValue(); } set { IsControlPadProperty.SetValue(value); } }
    public Property<string> SpriteControlPadProperty { get { return _privateSpriteControlPadProperty; } }
    public string SpriteControlPad { get { return SpriteControlPadProperty.GetValue(); } set { SpriteControlPadProperty.SetValue(value); } }
    public Property<string> SwitchTxtControlPadProperty { get { return _privateSwitchTxtControlPadProperty; } }
    public string SwitchTxtControlPad { get { return SwitchTxtControlPadProperty.GetValue(); } set { SwitchTxtControlPadProperty.SetValue(value); } }
    public Property<bool> IsRevertYProperty { get { return _privateIsRevertYProperty; } }
    public bool IsRevertY { get { return IsRevertYProperty.GetValue(); } set { IsRevertYProperty.SetValue(value); } }
    public Property<string> SpriteRevertYProperty { get { return _privateSpriteRevertYProperty; } }
    public string SpriteRevertY { get { return SpriteRevertYProperty.GetValue(); } set { SpriteRevertYProperty.SetValue(value); } }
    public Property<string> SwitchTxtRevertYProperty { get { return _privateSwitchTxtRevertYProperty; } }
    public string SwitchTxtRevertY { get { return SwitchTxtRevertYProperty.GetValue(); } set { SwitchTxtRevertYProperty.SetValue(value); } }
    public Property<bool> IsBackBtnVisibleProperty { get { return _privateIsBackBtnVisibleProperty; } }
    public bool IsBackBtnVisible { get { return IsBackBtnVisibleProperty.GetValue(); } set { IsBackBtnVisibleProperty.SetValue(value); } }
    #endregion

    #region Button Event
    /// <summary>
    /// Hides the pause page before showing the calibrate page. PausePanel closes the calibrate page
    /// again when a "Recalibrate" message arrives.
    /// </summary>
    public void Click_Recalibrate()
    {
        MonoSingleton<PageController>.inst.ShowPausePage(false);
        MonoSingleton<PageController>.inst.ShowCalibratePage(true);
        SetSubPage(SubPage.None);
    }

    public void Click_Help()
    {
        SetSubPage(SubPage.Help); 
        pauseTween.Play(false);
        helpTween.Play(true);
    }

    public void Click_Setting()
    {
        SetSubPage(SubPage.Setting); 
        pauseTween.Play(false);
        settingTween.Play(true);
    }

    /// <summary>
    /// The page is hidden first, so the pause-side cleanup runs before the match ends.
    /// </summary>
    public void Click_Surrender()
    {
        SetSubPage(SubPage.None);
        MonoSingleton<PageController>.inst.ShowPausePage(false);
        // In PvP, PvpController ends the match as a local surrender. Otherwise a running tutorial
        // is stopped, and a "Surrender" message is broadcast.
        if (MonoSingleton<BeforeGameInfo>.inst.PvpMode)
        {
            PvpController.Inst.FinishPvpWithLocalSurrender();
        }
        else
        {
            if (TutorialMgr.Inst.IsWork)
            {
                TutorialMgr.Inst.StopWork();
            }
            Messenger.Broadcast("Surrender");
        }
    }

    /// <summary>
    /// Resume and Close do the same thing: they reset the subpage and hide the page, and dismissing
    /// it resumes time and audio.
    /// </summary>
    public void Click_Resume()
    {
        SetSubPage(SubPage.None);
        MonoSingleton<PageController>.inst.ShowPausePage(false);
    }

    public void Click_Close()
    {
        SetSubPage(SubPage.None);
        MonoSingleton<PageController>.inst.ShowPausePage(false);
    }

    /// <summary>
    /// Only Help and Setting have a back action; on Pause or None, a tap does nothing.
    /// </summary>
    public void OnTapBack()
    {
        if (currentSubPage == SubPage.Help)
        {
            Click_HelpBack();
        }
        // This check can't fire after the help branch, because Click_HelpBack has already set the
        // subpage to Pause.
        if (currentSubPage == SubPage.Setting)
        {
            Click_SettingBack();
        }
    }

    void Click_HelpBack()
    {
        SetSubPage(SubPage.Pause);
        pauseTween.Play(true);
        helpTween.Play(false);
    }

    void Click_SettingBack()
    {
        SetSubPage(SubPage.Pause);
        pauseTween.Play(true);
        settingTween.Play(false);
    }
    #endregion

    /// <summary>
    /// The back button shows only on the Help and Setting subpages; Pause and None hide it.
    /// </summary>
    public void SetSubPage(SubPage subpage)
    {
        currentSubPage = subpage;
        if (currentSubPage == SubPage.Help)
        {
            IsBackBtnVisible = true;
        }
        else if (currentSubPage == SubPage.Setting)
        {
            IsBackBtnVisible = true;
        }
        else
        {
            IsBackBtnVisible = false;           
        }
    }

    /// <summary>
    /// Rebuilds every bound setting value from the profile, so the view matches whatever the tap
    /// handlers just changed.
    /// </summary>
    public void RefreshSetting()
    {
        bool isControlPad = MonoSingleton<LocalUserProfileManager>.inst.IsControlPad;
        bool isRevertY = MonoSingleton<LocalUserProfileManager>.inst.IsRevertY;
        bool isDfm = MonoSingleton<LocalUserProfileManager>.inst.IsOpenDFM;
        // Gravity and control pad are two sides of one flag, so exactly one of them is on and
        // drawn green.
        IsGravity = !isControlPad;
        IsControlPad = isControlPad;
        IsRevertY = isRevertY;
        string bgGreen = "H_BTN_Green";
        string bgGray = "H_BTN_Gray";
        // Example: isControlPad true, isRevertY false, isDfm true gives gravity gray and Off,
        // control pad green and On, revert Y gray and Off, and DFM green and On.
        SpriteGravityBtn = isControlPad ? bgGray : bgGreen;
        SpriteControlPad = isControlPad ? bgGreen : bgGray;
        SpriteRevertY = isRevertY ? bgGreen : bgGray;
        SpriteDFMBtn = isDfm ? bgGreen : bgGray;
        // The On and Off labels come from LanguageManager, so they follow the current language.
        string txtOn = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("On");
        string txtOff = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Off");
        SwitchTxtGravity = isControlPad ? txtOff : txtOn;
        SwitchTxtControlPad = isControlPad ? txtOn : txtOff;
        SwitchTxtRevertY = isRevertY ? txtOn : txtOff;
        SwitchTxtDFM = isDfm ? txtOn : txtOff;
        // Broadcast after every refresh, so other listeners can pick up the changed control
        // settings.
        Messenger.Broadcast("RefreshSetting");
    }

    /// <summary>
    /// Acts only when the control pad is active; tapping an already active gravity button changes
    /// nothing. FlightAcceleration.setNeutralVector is called before the refresh.
    /// </summary>
    public void OnTapGravityBtn()
    {
        if (!IsGravity)
        {
            MonoSingleton<LocalUserProfileManager>.inst.IsControlPad = false;
            FlightAcceleration.setNeutralVector();
            RefreshSetting();
        }
    }

    /// <summary>
    /// Like the gravity button, this acts only when the mode is not already on.
    /// </summary>
    public void OnTapControlPadBtn()
    {
        if (!IsControlPad)
        {
            MonoSingleton<LocalUserProfileManager>.inst.IsControlPad = true;
            RefreshSetting();
        }
    }

    /// <summary>
    /// Toggles using the IsRevertY mirror, which matches the profile as of the last RefreshSetting.
    /// </summary>
    public void OnTapRevertBtn()
    {
        MonoSingleton<LocalUserProfileManager>.inst.IsRevertY = !IsRevertY;
        RefreshSetting();
    }

    public void OnTapDFMBtn()
    {
        // Unlike revert Y, this toggle reads the current value from the profile directly, not from
        // a mirrored property.
        MonoSingleton<LocalUserProfileManager>.inst.IsOpenDFM = !MonoSingleton<LocalUserProfileManager>.inst.IsOpenDFM;
        RefreshSetting();
    }

    /// <summary>
    /// Same as Click_Close.
    /// </summary>
    public void ClickClose()
    {
        Click_Close();
    }
}
