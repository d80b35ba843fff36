/*
 * Shows a confirmation popup that runs a caller-supplied action only after the user types the
 * localized "Confirm" word. OnCreate sets the title once, and OnBringIn reads the message, the
 * hint and the callback from Param on every showing. EndInputChange switches the confirm button
 * image between gray and orange as the typed text stops or starts matching. OnTapOk checks the
 * match again, runs the callback once and hides the page. OnDismiss drops the callback and clears
 * Param.
 */
using System;

/// <summary>
/// 账号替换确认页
/// </summary>
public class PopPage_ReplaceAccountConfirmPage : AbstractPage
{
    /// <summary>
    /// Callback read from Param["handle"] in OnBringIn. It is set to null after it runs in OnTapOk
    /// and again on dismiss, so it runs at most once per showing.
    /// </summary>
    private Action handle;

    /// <summary>
    /// 标题
    /// </summary>
    private readonly UIBinding.Property<string> _privateTitleProperty =
        new UIBinding.Property<string>();

    /// <summary>
    /// 内容
    /// </summary>
    private readonly UIBinding.Property<string>
        _privateMsgProperty = new UIBinding.Property<string>();

    /// <summary>
    /// 输入框要输入的提示
    /// </summary>
    private readonly UIBinding.Property<string> 
        _privateTipProperty = new UIBinding.Property<string>();

    /// <summary>
    /// 输入框输入的code
    /// </summary>
    private readonly UIBinding.Property<string> 
        _privateInputCodeProperty = new UIBinding.Property<string>();
    
    /// <summary>
    /// 确认键图片名字
    /// </summary>
    private readonly UIBinding.Property<string> 
        _privateConfirmImageProperty = new UIBinding.Property<string>();

    /// <summary>
    /// 标题
    /// </summary>
    public string Title
    {
        get { return this._privateTitleProperty.GetValue(); }
        set { this._privateTitleProperty.SetValue(value); }
    }
    /// <summary>
    /// 内容
    /// </summary>
    public string Msg
    {
        get { return this._privateMsgProperty.GetValue(); }
        set { this._privateMsgProperty.SetValue(value); }
    }
    
    /// <summary>
    /// 提示输入
    /// </summary>
    public string Tip
    {
        get { return this._privateTipProperty.GetValue(); }
        set { this._privateTipProperty.SetValue(value); }
    }
    
    /// <summary>
    /// 输入的code
    /// </summary>
    public string InputCode
    {
        get { return this._privateInputCodeProperty.GetValue(); }
        set { this._privateInputCodeProperty.SetValue(value); }
    }

    
    /// <summary>
    /// 确认键图片名字
    /// </summary>
    public string ConfirmImage
    {
        get { return this._privateConfirmImageProperty.GetValue(); }
        set { this._privateConfirmImageProperty.SetValue(value); }
    }
    public override void OnBringIn()
    {
        // The button starts gray on each showing, and only EndInputChange turns it orange.
        ConfirmImage = "H_BTN_Gray";
        // A missing key yields null instead of throwing. Title is not read from Param because
        // OnCreate sets it.
        Msg = Param.ContainsKey("msg") ? Param["msg"].ToString() : null;
        Tip = Param.ContainsKey("tip") ? Param["tip"].ToString() : null;
        // This is a direct cast, so a value under "handle" that is not an Action throws
        // InvalidCastException.
        handle = Param.ContainsKey("handle") ? (Action) Param["handle"] : null;
    }
    public override void OnDismiss()
    {
        if (handle != null)
        {
            handle = null;
        }

        // Clearing Param means the next showing sees only the keys its caller passes. Keys that
        // are absent then fall back to null in OnBringIn.
        Param.Clear();
        base.OnDismiss();
    }
    
    /// <summary>
    /// 编辑结束后判断确定是否为"确定"
    /// </summary>
    public void EndInputChange()
    {
        // This is an exact, case-sensitive comparison with the localized word. Any other text,
        // including null, sets the gray image.
        if (InputCode == LanguageManager.GetValue("Confirm"))
        {
            ConfirmImage = "H_BTN_Orange";
        }
        else
        {
            ConfirmImage = "H_BTN_Gray";
        }
    }

    public override void OnCreate()
    {
        Title = LanguageManager.GetValue("ReplaceConfirmTitle");
    }


    /// <summary>
    /// 账号替换确认
    /// </summary>
    public void OnTapOk()
    {
        // The match is checked again because the image is only visual and does not stop the tap
        // handler from being reached.
        if (InputCode != LanguageManager.GetValue("Confirm"))
        {
            return;
        }

        if (handle != null)
        {
            handle();
            // Clearing the callback after the call keeps it to a single invocation.
            handle = null;
        }
        
        Hide();
    }


    /// <summary>
    /// 关闭页面
    /// </summary>
    public void OnTapClose()
    {
        Hide();
    }

}
