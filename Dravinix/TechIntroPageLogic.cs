/*
 * Fills three bound text values (title, intro and hint) from LanguageManager when the page is
 * created, and hides the page on confirm or close. The view binds to the Property objects, so
 * setting Title, Intro or Hint updates the labels.
 */
using System.Collections;
using EZData;

public class TechIntroPageLogic : BasePage
{
    #region 绑定属性

    /// <summary>
    /// Backing store for Title. The Title property reads and writes through it and keeps no string
    /// of its own.
    /// </summary>
    private readonly Property<string> _privateTitleProperty = new Property<string>();
    public Property<string> TitleProperty
    {
        get { return _privateTitleProperty; }
    }

    public string Title
    {
        get { return TitleProperty.GetValue(); }
        set { TitleProperty.SetValue(value); }
    }

    private readonly Property<string> _privateIntroProperty = new Property<string>();
    public Property<string> IntroProperty
    {
        get { return _privateIntroProperty; }
    }

    public string Intro
    {
        get { return IntroProperty.GetValue(); }
        set { IntroProperty.SetValue(value); }
    }

    private readonly Property<string> _privateHintProperty = new Property<string>();
    public Property<string> HintProperty 
    {
        get { return _privateHintProperty; }
    }

    public string Hint
    {
        get { return HintProperty.GetValue(); }
        set { HintProperty.SetValue(value); }
    }
    #endregion

    #region 生命周期

    public override void OnCreate(Hashtable param)
    {
        // Text is loaded only at creation. OnBringIn does not reload it, so text changed later is
        // not picked up by a page that already exists.
        RefreshPage();
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
    }

    private void RefreshPage()
    {
        Title = LanguageManager.inst.GetValue("TechCenter");
        Intro = LanguageManager.inst.GetValue("TechIntro");
        Hint = LanguageManager.inst.GetValue("TechHint");
    }

    #endregion

    #region 消息处理

    public void OnTapConfirm()
    {
        Hide();
    }

    #endregion

    #region 界面操作

    public void ClickClose()
    {
        // Close and confirm share one path, and both end in Hide.
        OnTapConfirm();
    }

    #endregion
}
