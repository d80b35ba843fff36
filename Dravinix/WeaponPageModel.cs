/*
 * Holds the bindable state and button handlers for the weapon page, built on EZData Property
 * objects. Each bound value has a private readonly Property field, a public accessor that returns
 * that Property object so views can bind to it, and a plain property that reads and writes through
 * GetValue and SetValue. The click handlers store a tab name under the InitWeaponTab key in
 * TempData and then open the weapon page, where WeaponTab reads that key to pick its starting tab.
 * The close handler hides the page by name.
 */
using EZData;
using UnityEngine;

public class WeaponPageModel : CommonModel
{
    /// <summary>
    /// Every Property field is created once and is never replaced, so a binding that holds the
    /// Property object stays attached for the model's lifetime.
    /// </summary>
    private readonly Property<Color> _privateMissileLabelColorProperty = new Property<Color>();

    private readonly Property<Color> _privateCannonLabelColorProperty = new Property<Color>();

    private readonly Property<Color> _privateMissileGrLabelColorProperty = new Property<Color>();

    private readonly Property<bool> _privateDisplayMissileGrNoticeProperty = new Property<bool>();

    private readonly Property<string> _privateMissileGrNoticeProperty = new Property<string>();

    private readonly Property<int> _privateButtonActiveIndexProperty = new Property<int>();

    public WeaponPageModel()
    {
    }

    public Property<Color> MissileLabelColorProperty
    {
        get { return _privateMissileLabelColorProperty; }
    }

    public Color MissileLabelColor
    {
        get { return MissileLabelColorProperty.GetValue(); }
        set { MissileLabelColorProperty.SetValue(value); }
    }

    public Property<Color> CannonLabelColorProperty
    {
        get { return _privateCannonLabelColorProperty; }
    }

    public Color CannonLabelColor
    {
        get { return CannonLabelColorProperty.GetValue(); }
        set { CannonLabelColorProperty.SetValue(value); }
    }

    public Property<Color> MissileGrLabelColorProperty
    {
        get { return _privateMissileGrLabelColorProperty; }
    }

    public Color MissileGrLabelColor
    {
        get { return MissileGrLabelColorProperty.GetValue(); }
        set { MissileGrLabelColorProperty.SetValue(value); }
    }

    public Property<bool> DisplayMissileGrNoticeProperty
    {
        get { return _privateDisplayMissileGrNoticeProperty; }
    }

    public bool DisplayMissileGrNotice
    {
        get { return DisplayMissileGrNoticeProperty.GetValue(); }
        set { DisplayMissileGrNoticeProperty.SetValue(value); }
    }

    public Property<string> MissileGrNoticeProperty
    {
        get { return _privateMissileGrNoticeProperty; }
    }

    public string MissileGrNotice
    {
        get { return MissileGrNoticeProperty.GetValue(); }
        set { MissileGrNoticeProperty.SetValue(value); }
    }

    public Property<int> ButtonActiveIndexProperty
    {
        get { return _privateButtonActiveIndexProperty; }
    }

    public int ButtonActiveIndex
    {
        get { return ButtonActiveIndexProperty.GetValue(); }
        set { ButtonActiveIndexProperty.SetValue(value); }
    }

    /// <summary>
    /// The tab name goes into TempData before the page is shown, because WeaponTab reads the
    /// InitWeaponTab key in OnEnable to choose which button to click.
    /// </summary>
    public void ClickMissile()
    {
        TempData.inst.Put("InitWeaponTab", "MissileTab");
        PageController.inst.ShowWeaponPage();
    }

    /// <summary>
    /// This follows the same flow as ClickMissile with CannonTab, which is also the tab WeaponTab
    /// falls back to when no string is stored.
    /// </summary>
    public void ClickCannon()
    {
        TempData.inst.Put("InitWeaponTab", "CannonTab");
        PageController.inst.ShowWeaponPage();
    }

    /// <summary>
    /// MissileGrTab has to match exactly the string WeaponTab compares against, or no tab button is
    /// clicked.
    /// </summary>
    public void ClickMissileGr()
    {
        TempData.inst.Put("InitWeaponTab", "MissileGrTab");
        PageController.inst.ShowWeaponPage();
    }

    /// <summary>
    /// Passes null as the data argument, so no extra values go with the hide call.
    /// </summary>
    public void ClickClose()
    {
        PageController.inst.HidePage("WeaponPage", null);
    }
}
