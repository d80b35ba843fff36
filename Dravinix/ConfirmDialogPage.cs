/*
 * Shows a reusable confirm popup with one or two buttons. The static Show and ShowTutorial
 * overloads first let FillUIOptionArg settle the "block" entry. They then ask PageController to
 * pop the page by name and fill the ConfirmDialogPage component: the button count, texts (language
 * keys resolved through LanguageManager unless _localized) and button callbacks. A tap on a button
 * hides the page when exitPageWhenTapAnyBtn is set, and then runs that button's callback.
 * OnBringIn and OnDismiss pair the tutorial-cancel listener with isPageActive.
 * BindRefreshMessageCallback keeps rewriting Message on a timer until CleanRefreshMessage runs on
 * dismiss or destroy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EZData;

/// <summary>
/// Reusable popup with one or two buttons. BtnNum selects the layout, and each button runs its own
/// callback.
/// </summary>
public class ConfirmDialogPage : BasePage
{
    /// <summary>
    /// Returns the new message text. RepeatRefreshMessage assigns whatever it returns to Message on
    /// each tick.
    /// </summary>
    public delegate string RefreshMessageDelegate();
    /// <summary>
    /// Button callbacks. A null callback means the tap only closes the page, and only when
    /// exitPageWhenTapAnyBtn is true.
    /// </summary>
    private System.Action centerBtnEvtHandle;
    private System.Action leftBtnEvtHandle;
    private System.Action rightBtnEvtHandle;
    /// <summary>
    /// True between OnBringIn and OnDismiss. Only then does a forced tutorial cancel hide this
    /// page.
    /// </summary>
    private bool isPageActive;

    /// <summary>
    /// Set by every Show, ShowTutorial and RefreshPage path after the texts are filled. When it is
    /// false, a tap runs its callback but the page stays open.
    /// </summary>
    public bool exitPageWhenTapAnyBtn;
    /// <summary>
    /// Non-null only between BindRefreshMessageCallback and CleanRefreshMessage.
    /// </summary>
    RefreshMessageDelegate refreshMessageAction;

    /// <summary>
    /// Backing properties are readonly, so each public ...Property getter always returns the same
    /// instance, while the plain properties read and write its value.
    /// </summary>
    private readonly EZData.Property<string> _privateTitleProperty = 
        new EZData.Property<string>();

    private readonly EZData.Property<string> _privateMessageProperty = 
        new EZData.Property<string>();
    
    private readonly EZData.Property<string> _privateCenterBtnTxtProperty = 
        new EZData.Property<string>();
    
    private readonly EZData.Property<string> _privateLeftBtnTxtProperty = 
        new EZData.Property<string>();
    
    private readonly EZData.Property<string> _privateRightBtnTxtProperty = 
        new EZData.Property<string>();
    
    /// <summary>
    /// The shown code only ever sets 1 (center button) or 2 (left and right buttons).
    /// </summary>
    private readonly EZData.Property<int> _privateBtnNumProperty = 
        new EZData.Property<int>();
    
    /// <summary>
    /// Reset to true on every bring-in. It is false only when the "closeVisible" parameter says so.
    /// </summary>
    private readonly EZData.Property<bool> _privateCloseVisibleProperty = 
        new EZData.Property<bool>();

    public EZData.Property<string> TitleProperty
    {
        get { return _privateTitleProperty; }
    }

    public string Title
    {
        get
        {
            return TitleProperty.GetValue();
        }
        set
        {
            TitleProperty.SetValue(value);
        }
    }

    public EZData.Property<string> MessageProperty
    {
        get { return _privateMessageProperty; }
    }

    public string Message
    {
        get
        {
            return MessageProperty.GetValue();
        }
        set
        {
            MessageProperty.SetValue(value);
        }
    }

    public EZData.Property<string> CenterBtnTxtProperty
    {
        get { return _privateCenterBtnTxtProperty; }
    }

    public string CenterBtnTxt
    {
        get
        {
            return CenterBtnTxtProperty.GetValue();
        }
        set
        {
            CenterBtnTxtProperty.SetValue(value);
        }
    }

    public EZData.Property<string> LeftBtnTxtProperty
    {
        get { return _privateLeftBtnTxtProperty; }
    }

    public string LeftBtnTxt
    {
        get
        {
            return LeftBtnTxtProperty.GetValue();
        }
        set
        {
            LeftBtnTxtProperty.SetValue(value);
        }
    }

    public EZData.Property<string> RightBtnTxtProperty
    {
        get { return _privateRightBtnTxtProperty; }
    }

    public string RightBtnTxt
    {
        get
        {
            return RightBtnTxtProperty.GetValue();
        }
        set
        {
            RightBtnTxtProperty.SetValue(value);
        }
    }

    public EZData.Property<int> BtnNumProperty
    {
        get { return _privateBtnNumProperty; }
    }

    public int BtnNum
    {
        get
        {
            return BtnNumProperty.GetValue();
        }
        set
        {
            BtnNumProperty.SetValue(value);
        }
    }

    public EZData.Property<bool> CloseVisibleProperty
    {
        get { return _privateCloseVisibleProperty; }
    }

    public bool CloseVisible
    {
        get
        {
            return CloseVisibleProperty.GetValue();
        }
        set
        {
            CloseVisibleProperty.SetValue(value);
        }
    }
	
    /// <summary>
    /// 显示单个按钮的confirmDialog页面
    /// </summary>
    public static GameObject Show(string _title, string _message, string _centerBtnTxt, System.Action _btnEvtHandle, 
            bool _localized = false, Hashtable uiOption = null, bool _exitPageWhenTapAnyBtn = true, bool _freezeBg = false)
	{
        // The one-button overload is picked by its argument list and forwards unchanged to the
        // one-button RefreshPage.
        return RefreshPage(_title, _message, _centerBtnTxt, _btnEvtHandle, _localized, uiOption, _exitPageWhenTapAnyBtn, _freezeBg);
	}

    private static GameObject RefreshPage(string _title, string _message, string _centerBtnTxt, System.Action _btnEvtHandle, 
                                            bool _localized, Hashtable uiOption = null, bool _exitPageWhenTapAnyBtn = true, bool _freezeBg = false) 
    {
        // Example: with uiOption null and _freezeBg false, this yields a new table {"block":
        // false}.
        uiOption = FillUIOptionArg(uiOption, _freezeBg);

        // The page is shown first and filled in afterwards. The returned object lets the caller
        // bind further, for example BindRefreshMessageCallback.
        GameObject page = MonoSingleton<PageController>.inst.ShowPopPage("ConfirmDialogPage", uiOption);
        ConfirmDialogPage confirmDialog = page.GetComponent<ConfirmDialogPage>();
        // Setting BtnNum to 1 picks the single-button layout. The left and right texts are left as
        // they were.
        confirmDialog.BtnNum = 1;
        // When _localized is false, each string is a language key looked up with GetValue. When it
        // is true, the string is shown as given.
        confirmDialog.Title = _localized ? _title : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_title);
        confirmDialog.Message = _localized ? _message : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_message);
        confirmDialog.CenterBtnTxt = _localized ? _centerBtnTxt : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_centerBtnTxt);
        // Only the center callback is set. Left and right keep whatever this page instance held
        // before.
        confirmDialog.centerBtnEvtHandle = _btnEvtHandle;
        confirmDialog.exitPageWhenTapAnyBtn = _exitPageWhenTapAnyBtn;
        return page;
    }
    
    /// <summary>
    /// 显示两个按钮的confirmDialog页面
    /// </summary>
    public static GameObject Show
        (string _title, string _message, string _leftBtnTxt, System.Action _leftBtnEvtHandle, string _rightBtnTxt, 
            System.Action _rightBtnEvtHandle, bool _localized=false, Hashtable uiOption = null, bool _exitPageWhenTapAnyBtn = true, bool _freezeBg = false)
    {
        // The two-button overload forwards to the two-button RefreshPage, which fills the page
        // through UpdatePage.
        return RefreshPage(_title, _message, _leftBtnTxt, _leftBtnEvtHandle, _rightBtnTxt, _rightBtnEvtHandle, _localized, uiOption, _exitPageWhenTapAnyBtn, _freezeBg);
    }

    private static GameObject RefreshPage(string _title, string _message, string _leftBtnTxt, System.Action _leftBtnEvtHandle, 
                                                string _rightBtnTxt, System.Action _rightBtnEvtHandle, bool _localized = false, Hashtable uiOption = null, bool _exitPageWhenTapAnyBtn = true, bool _freezeBg = false)
    {
        uiOption = FillUIOptionArg(uiOption, _freezeBg);

		GameObject page = MonoSingleton<PageController>.inst.ShowPopPage("ConfirmDialogPage",uiOption);
        ConfirmDialogPage confirmDialog = page.GetComponent<ConfirmDialogPage>();
        // Filling is delegated to UpdatePage, so an already shown dialog can be refilled the same
        // way.
        confirmDialog.UpdatePage(_title, _message, _leftBtnTxt, _leftBtnEvtHandle, _rightBtnTxt, _rightBtnEvtHandle, _localized);
        // Set here because UpdatePage does not touch it. A direct UpdatePage call keeps the
        // earlier value.
        confirmDialog.exitPageWhenTapAnyBtn = _exitPageWhenTapAnyBtn;
        return page;
    }

    /// <summary>
    /// Fills a shown dialog with two buttons; the texts are language keys unless _localized.
    /// </summary>
    public void UpdatePage(string _title, string _message, string _leftBtnTxt, System.Action _leftBtnEvtHandle,
                                string _rightBtnTxt, System.Action _rightBtnEvtHandle, bool _localized = false)
    {
        // The center callback is not cleared, but the two-button layout set by BtnNum 2 leaves it
        // without a button to trigger it.
        BtnNum = 2;
        Title = _localized ? _title : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_title);
        Message = _localized ? _message : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_message);
        LeftBtnTxt = _localized ? _leftBtnTxt : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_leftBtnTxt);
        RightBtnTxt = _localized ? _rightBtnTxt : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_rightBtnTxt);
        leftBtnEvtHandle = _leftBtnEvtHandle;
        rightBtnEvtHandle = _rightBtnEvtHandle;
    }

    /// <summary>
    /// 显示单个按钮的confirmDialogTutorial页面
    /// </summary>
    public static void ShowTutorial(string _title, string _message, string _centerBtnTxt, System.Action _btnEvtHandle, bool _localized = false, Hashtable uiOption = null, bool _exitPageWhenTapAnyBtn = true, bool _freezeBg = true)
    {
        // Tutorial variants freeze the background by default, and they return nothing to the
        // caller.
        ConfirmDialogPage confirmDialog = null;

        // Tutorial overloads default _freezeBg to true, so a null uiOption becomes {"block":
        // true}.
        uiOption = FillUIOptionArg(uiOption, _freezeBg);

        // The in-game tutorial layout is used while in the level that IsInLevel4 checks.
        string pageName = LevelManager.IsInLevel4() ? "ConfirmDialogTutorialPage_InGame" : "ConfirmDialogTutorialPage";
        // The prefab named by pageName must carry a ConfirmDialogPage component, because the
        // result of GetComponent is used without a null check.
        confirmDialog = MonoSingleton<PageController>.inst.ShowPopPage(pageName, uiOption).GetComponent<ConfirmDialogPage>();

        confirmDialog.BtnNum = 1;
        confirmDialog.Title = _localized ? _title : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_title);
        confirmDialog.Message = _localized ? _message : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_message);
        confirmDialog.CenterBtnTxt = _localized ? _centerBtnTxt : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_centerBtnTxt);
        confirmDialog.centerBtnEvtHandle = _btnEvtHandle;
        confirmDialog.exitPageWhenTapAnyBtn = _exitPageWhenTapAnyBtn;
    }
    
    /// <summary>
    /// 显示两个按钮的confirmDialogTutorial页面
    /// </summary>
    public static void ShowTutorial(string _title, string _message, string _leftBtnTxt, System.Action _leftBtnEvtHandle, 
                                        string _rightBtnTxt, System.Action _rightBtnEvtHandle, bool _localized=false, 
                                        Hashtable uiOption = null, bool _exitPageWhenTapAnyBtn = true, bool _freezeBg = true)
    {
        // Mirrors the one-button tutorial path, but sets both side buttons instead of the center
        // one.
        ConfirmDialogPage confirmDialog = null;
        uiOption = FillUIOptionArg(uiOption, _freezeBg);

        // Picks the layout by the same IsInLevel4 check as the one-button tutorial.
        string pageName = LevelManager.IsInLevel4() ? "ConfirmDialogTutorialPage_InGame" : "ConfirmDialogTutorialPage";
        confirmDialog = MonoSingleton<PageController>.inst.ShowPopPage(pageName, uiOption).GetComponent<ConfirmDialogPage>();

        confirmDialog.BtnNum = 2;
        confirmDialog.Title = _localized ? _title : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_title);
        confirmDialog.Message = _localized ? _message : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_message);
        confirmDialog.LeftBtnTxt = _localized ? _leftBtnTxt : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_leftBtnTxt);
        confirmDialog.RightBtnTxt = _localized ? _rightBtnTxt : MonoBehaviourSingleton<LanguageManager>.inst.GetValue(_rightBtnTxt);
        confirmDialog.leftBtnEvtHandle = _leftBtnEvtHandle;
        confirmDialog.rightBtnEvtHandle = _rightBtnEvtHandle;
        confirmDialog.exitPageWhenTapAnyBtn = _exitPageWhenTapAnyBtn;
    }

    /// <summary>
    /// 统一对uiOption entry fill
    /// </summary>
    private static Hashtable FillUIOptionArg(Hashtable uiOption, bool _freezeBg)
    {
        // An explicit "block" from the caller always wins. For example, {"block": false} with
        // _freezeBg true stays false. A table that lacks the key gets it added in place, so the
        // caller's own Hashtable is changed.
        if (uiOption == null)
        {
            uiOption = new Hashtable();
            uiOption["block"] = _freezeBg;
        }
        else if (!uiOption.ContainsKey("block"))
        {
            uiOption["block"] = _freezeBg;
        }

        return uiOption;
    }

    #region overwrite
    /// <summary>
    /// Nothing is set up at creation. All state is filled by the static show paths and OnBringIn.
    /// </summary>
    public override void OnCreate(Hashtable data)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        // The listener is added on every bring-in and removed on dismiss, so the two must stay
        // paired.
        Messenger.AddListener("ForceCancelTutorialInHangar", OnForceCancelTutorialInHangar);
        // Set after the listener is added, so OnForceCancelTutorialInHangar sees the page as
        // active for as long as it is shown.
        isPageActive = true;

        CloseVisible = true;
        // Defaults to true. Being a one-shot key, "closeVisible" applies only to the bring-in it
        // was passed with.
        if (param.ContainsKey("closeVisible"))
        {
            // The cast throws if the passed value is not a bool.
            CloseVisible = (bool)param["closeVisible"];
        }
    }

    /// <summary>
    /// base.OnDismiss runs first. Then the listener is removed, the flag is cleared and the refresh
    /// timer is stopped.
    /// </summary>
    public override void OnDismiss(Hashtable param)
    {
        base.OnDismiss(param);
        Messenger.RemoveListener("ForceCancelTutorialInHangar", OnForceCancelTutorialInHangar);
        isPageActive = false;

        CleanRefreshMessage();
    }

    /// <summary>
    /// Returns a new single-entry list on each call.
    /// </summary>
    public override List<string> GetOneShotKeys()
    {
        // Keys listed here are meant for a single bring-in.
        return new List<string>(1) { "closeVisible" };
    }

    /// <summary>
    /// bind to updating message
    /// </summary>
    public void BindRefreshMessageCallback(float time, float repeateRate, RefreshMessageDelegate action)
    {
        // Replaces any earlier action. A null action clears the field and schedules nothing. time
        // is the delay before the first refresh and repeateRate the interval, both in seconds, as
        // InvokeRepeating takes them.
        refreshMessageAction = action;
        if (refreshMessageAction != null)
        {
            // The method is found by its string name, so renaming RepeatRefreshMessage would leave
            // this schedule calling nothing.
            InvokeRepeating("RepeatRefreshMessage", time, repeateRate);
        }
    }

    void RepeatRefreshMessage()
    {
        // Guards against a tick that runs after CleanRefreshMessage has nulled the action.
        if (refreshMessageAction != null)
        {
            Message = refreshMessageAction();
        }
    }

    void CleanRefreshMessage()
    {
        refreshMessageAction = null;
        // Stops the repeating refresh so it cannot outlive the page.
        CancelInvoke("RepeatRefreshMessage");
    }

    /// <summary>
    /// Covers a page destroyed without going through OnDismiss, so the timer and delegate do not
    /// outlive the object.
    /// </summary>
    void OnDestroy()
    {
        CleanRefreshMessage();
    }
    #endregion

    #region click callback
    /// <summary>
    /// Shared by all three tap handlers: close first when exitPageWhenTapAnyBtn is set, then run
    /// the button's callback if it has one.
    /// </summary>
    public void OnTapCenterBtn()
    {
        // The page hides before the callback runs, so a callback that opens another dialog is not
        // closed by this hide.
        if (exitPageWhenTapAnyBtn) ClickClose();
        if (centerBtnEvtHandle != null)
            centerBtnEvtHandle();
    }
    
    /// <summary>
    /// Same close-then-callback order as the center button, using leftBtnEvtHandle.
    /// </summary>
    public void OnTapLeftBtn()
    {
        if (exitPageWhenTapAnyBtn) ClickClose();
        if (leftBtnEvtHandle != null)
            leftBtnEvtHandle();
    }
    
    /// <summary>
    /// Same order again, using rightBtnEvtHandle.
    /// </summary>
    public void OnTapRightBtn()
    {
        if (exitPageWhenTapAnyBtn) ClickClose(); 
        if (rightBtnEvtHandle != null)
            rightBtnEvtHandle();
    }
    #endregion

    /// <summary>
    /// Both the tap handlers and any external close go through this single Hide call.
    /// </summary>
    public void ClickClose()
    {
        Hide();
    }

    /// <summary>
    /// Runs on the "ForceCancelTutorialInHangar" message. It hides the page only while isPageActive
    /// is true, that is, between OnBringIn and OnDismiss.
    /// </summary>
    void OnForceCancelTutorialInHangar()
    {
        if (isPageActive)
        {
            Hide();
        }
    }
}
