/*
 * A pop page that shows a title, an intro and a hint through bound EZData properties. OnBringIn
 * runs the base first, then copies the title, intro and hint entries of param into them.
 * Confirming or closing hides the page.
 */
using UnityEngine;
using System.Collections;
using EZData;

public class GeneralIntroPage : BasePage
{
    private readonly EZData.Property<string> _privateTitleProperty = 
        new EZData.Property<string>();

    private readonly EZData.Property<string> _privateIntroProperty = 
        new EZData.Property<string>();
    
    private readonly EZData.Property<string> _privateHintProperty = 
        new EZData.Property<string>();

    /// <summary>
    /// Each ...Property getter exposes the property object for binding, and the string property
    /// reads and writes its value.
    /// </summary>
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

    public EZData.Property<string> IntroProperty
    {
        get { return _privateIntroProperty; }
    }

    public string Intro
    {
        get
        {
            return IntroProperty.GetValue();
        }
        set
        {
            IntroProperty.SetValue(value);
        }
    }

    public EZData.Property<string> HintProperty
    {
        get { return _privateHintProperty; }
    }

    public string Hint
    {
        get
        {
            return HintProperty.GetValue();
        }
        set
        {
            HintProperty.SetValue(value);
        }
    }

    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        // A missing key yields null through the Hashtable indexer and clears the text; a value
        // that is not a string throws InvalidCastException.
        Title = (string)param["title"];
        Intro = (string)param["intro"];
        Hint = (string)param["hint"];
    }

    public void OnTapConfirm()
    {
        Hide();
    }

    public void ClickClose()
    {
        // Close goes through OnTapConfirm, so both actions hide the page the same way.
        OnTapConfirm();
    }
}
