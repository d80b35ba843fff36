/*
 * Keeps the main page's display of the three active weapons (cannon, missile and the MissileGr
 * slot) in step with the weapon records. Each shown value lives in an EZData Property that UI
 * bindings read, and a plain accessor gets or sets that same Property from code. RefreshWeaponInfo
 * fills every value from the record managers and the weapon attribute data. It runs on Start, then
 * once a second, and whenever a SwitchActiveWeapon message arrives while the component is enabled.
 * The three Click methods store which weapon tab to open and then show the weapon page.
 */
using EZData;
using UnityEngine;
using Messegers;

public class MainPageWeaponState : MonoBehaviourContext
{
    /// <summary>
    /// Backing stores for the bound values. Each is readonly and created once, so a binding made to
    /// one of these Property objects stays valid for the component's whole life.
    /// </summary>
    private readonly Property<string> _privateCannonIconProperty = new Property<string>();
    private readonly Property<string> _privateCannonNameProperty = new Property<string>();
    private readonly Property<string> _privateCannonLeftAmtStrProperty = new Property<string>();
    private readonly Property<string> _privateMissileIconProperty = new Property<string>();
    private readonly Property<string> _privateMissileNameProperty = new Property<string>();
    private readonly Property<string> _privateMissileLeftAmtStrProperty = new Property<string>();
    private readonly Property<string> _privateMissileGrIconProperty = new Property<string>();
    private readonly Property<string> _privateMissileGrNameProperty = new Property<string>();
    private readonly Property<string> _privateMissileGrLeftAmtStrProperty = new Property<string>();
    private readonly Property<bool> _privateIsMissileGlowActiveProperty = new Property<bool>();
    private readonly Property<bool> _privateIsCannonGlowActiveProperty = new Property<bool>();
    private readonly Property<bool> _privateIsMissileGrGlowActiveProperty = new Property<bool>();

    public MainPageWeaponState()
    {
    }

    /// <summary>
    /// Returns the Property object itself so UI bindings can observe changes. CannonIcon below
    /// reads and writes through this same object.
    /// </summary>
    public Property<string> CannonIconProperty
    {
        get { return this._privateCannonIconProperty; }
    }

    public string CannonIcon
    {
        get { return this.CannonIconProperty.GetValue(); }
        set { this.CannonIconProperty.SetValue(value); }
    }

    public Property<string> CannonNameProperty
    {
        get { return this._privateCannonNameProperty; }
    }

    public string CannonName
    {
        get { return this.CannonNameProperty.GetValue(); }
        set { this.CannonNameProperty.SetValue(value); }
    }

    /// <summary>
    /// Write-only. It takes a raw remaining count and stores the text that
    /// UIDataUtils.GetWeaponAmmount makes from it in CannonLeftAmtStr, which is the value the UI is
    /// bound to. MissileLeftAmt and MissileGrLeftAmt below work the same way.
    /// </summary>
    private int CannonLeftAmt
    {
        set { this.CannonLeftAmtStr = UIDataUtils.GetWeaponAmmount(value); }
    }

    public Property<string> CannonLeftAmtStrProperty
    {
        get { return this._privateCannonLeftAmtStrProperty; }
    }

    public string CannonLeftAmtStr
    {
        get { return this.CannonLeftAmtStrProperty.GetValue(); }
        set { this.CannonLeftAmtStrProperty.SetValue(value); }
    }

    public Property<string> MissileIconProperty
    {
        get { return this._privateMissileIconProperty; }
    }

    public string MissileIcon
    {
        get { return this.MissileIconProperty.GetValue(); }
        set { this.MissileIconProperty.SetValue(value); }
    }

    public Property<string> MissileNameProperty
    {
        get { return this._privateMissileNameProperty; }
    }

    public string MissileName
    {
        get { return this.MissileNameProperty.GetValue(); }
        set { this.MissileNameProperty.SetValue(value); }
    }

    private int MissileLeftAmt
    {
        set { this.MissileLeftAmtStr = UIDataUtils.GetWeaponAmmount(value); }
    }

    public Property<string> MissileLeftAmtStrProperty
    {
        get { return this._privateMissileLeftAmtStrProperty; }
    }

    public string MissileLeftAmtStr
    {
        get { return this.MissileLeftAmtStrProperty.GetValue(); }
        set { this.MissileLeftAmtStrProperty.SetValue(value); }
    }

    public Property<string> MissileGrIconProperty
    {
        get { return this._privateMissileGrIconProperty; }
    }

    public string MissileGrIcon
    {
        get { return this.MissileGrIconProperty.GetValue(); }
        set { this.MissileGrIconProperty.SetValue(value); }
    }

    public Property<string> MissileGrNameProperty
    {
        get { return this._privateMissileGrNameProperty; }
    }

    public string MissileGrName
    {
        get { return this.MissileGrNameProperty.GetValue(); }
        set { this.MissileGrNameProperty.SetValue(value); }
    }

    private int MissileGrLeftAmt
    {
        set { this.MissileGrLeftAmtStr = UIDataUtils.GetWeaponAmmount(value); }
    }

    public Property<string> MissileGrLeftAmtStrProperty
    {
        get { return this._privateMissileGrLeftAmtStrProperty; }
    }

    public string MissileGrLeftAmtStr
    {
        get { return this.MissileGrLeftAmtStrProperty.GetValue(); }
        set { this.MissileGrLeftAmtStrProperty.SetValue(value); }
    }

    /// <summary>
    /// RefreshWeaponInfo sets each glow flag to true exactly when that slot's active weapon is not
    /// free.
    /// </summary>
    public Property<bool> IsMissileGlowActiveProperty
    {
        get { return this._privateIsMissileGlowActiveProperty; }
    }

    public bool IsMissileGlowActive
    {
        get { return this.IsMissileGlowActiveProperty.GetValue(); }
        set { this.IsMissileGlowActiveProperty.SetValue(value); }
    }

    public Property<bool> IsCannonGlowActiveProperty
    {
        get { return this._privateIsCannonGlowActiveProperty; }
    }

    public bool IsCannonGlowActive
    {
        get { return this.IsCannonGlowActiveProperty.GetValue(); }
        set { this.IsCannonGlowActiveProperty.SetValue(value); }
    }

    public Property<bool> IsMissileGrGlowActiveProperty
    {
        get { return this._privateIsMissileGrGlowActiveProperty; }
    }

    public bool IsMissileGrGlowActive
    {
        get { return this.IsMissileGrGlowActiveProperty.GetValue(); }
        set { this.IsMissileGrGlowActiveProperty.SetValue(value); }
    }

    private void Start()
    {
        // Refreshes at once, then schedules a repeat every second. InvokeRepeating finds the
        // method by this string name, so renaming RefreshWeaponInfo without changing the string
        // means the periodic call no longer finds it.
        this.RefreshWeaponInfo();
        this.InvokeRepeating("RefreshWeaponInfo", 0f, 1f);
    }

    private void OnEnable()
    {
        // Subscribes here and removes the same handler in OnDisable, so a weapon switch triggers a
        // refresh only while this component is enabled.
        Messenger.AddListener("SwitchActiveWeapon", new Callback(this.RefreshWeaponInfo));
    }

    private void OnDisable()
    {
        Messenger.RemoveListener("SwitchActiveWeapon", new Callback(this.RefreshWeaponInfo));
    }

    public void ClickCannon()
    {
        // Put runs before ShowWeaponPage, so the InitWeaponTab value is already in TempData when
        // the page is shown. The other two Click methods differ only in the tab name.
        MonoSingleton<TempData>.inst.Put("InitWeaponTab", "CannonTab");
        MonoSingleton<PageController>.inst.ShowWeaponPage();
    }

    public void ClickMissile()
    {
        MonoSingleton<TempData>.inst.Put("InitWeaponTab", "MissileTab");
        MonoSingleton<PageController>.inst.ShowWeaponPage();
    }

    public void ClickMissileGr()
    {
        MonoSingleton<TempData>.inst.Put("InitWeaponTab", "MissileGrTab");
        MonoSingleton<PageController>.inst.ShowWeaponPage();
    }

    private void RefreshWeaponInfo()
    {
        // The same steps repeat for each of the three slots. Each asks that slot's record manager
        // for its active weapon id and looks up its attributes in WeaponAttrMgr. It then sets the
        // icon, localized name, remaining amount and glow.
        string activeWeapon = CannonRecordMgr.Inst.GetActiveWeapon();
        WeaponAttr weaponAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(activeWeapon);
        this.CannonIcon = UIDataUtils.GetWeaponSprite(weaponAttr.WType, weaponAttr.ID);
        this.CannonName = LocalizeUtils.GetWeaponName(weaponAttr.Code);
        // Free weapons get int.MaxValue instead of a recorded count, and they get no glow. Other
        // weapons show CannonRecordMgr's remaining amount and do glow. Example: a non-free cannon
        // with 30 left sets CannonLeftAmt to 30 and IsCannonGlowActive to true.
        if (weaponAttr.IsFree)
        {
            this.CannonLeftAmt = int.MaxValue;
        }
        else
        {
            this.CannonLeftAmt = CannonRecordMgr.Inst.GetAmountLeft(activeWeapon);
        }
        this.IsCannonGlowActive = !weaponAttr.IsFree;
        // Missile slot, read from MissileRecordMgr with the same rules as the cannon.
        string activeWeapon2 = MissileRecordMgr.Inst.GetActiveWeapon();
        WeaponAttr weaponAttr2 = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(activeWeapon2);
        this.MissileIcon = UIDataUtils.GetWeaponSprite(weaponAttr2.WType, weaponAttr2.ID);
        this.MissileName = LocalizeUtils.GetWeaponName(weaponAttr2.Code);
        if (weaponAttr2.IsFree)
        {
            this.MissileLeftAmt = int.MaxValue;
        }
        else
        {
            this.MissileLeftAmt = MissileRecordMgr.Inst.GetAmountLeft(activeWeapon2);
        }
        this.IsMissileGlowActive = !weaponAttr2.IsFree;
        // MissileGr slot, read from MissileGrRecordMgr with the same rules.
        string activeWeapon3 = MissileGrRecordMgr.Inst.GetActiveWeapon();
        WeaponAttr weaponAttr3 = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(activeWeapon3);
        this.MissileGrIcon = UIDataUtils.GetWeaponSprite(weaponAttr3.WType, weaponAttr3.ID);
        this.MissileGrName = LocalizeUtils.GetWeaponName(weaponAttr3.Code);
        if (weaponAttr3.IsFree)
        {
            this.MissileGrLeftAmt = int.MaxValue;
        }
        else
        {
            this.MissileGrLeftAmt = MissileGrRecordMgr.Inst.GetAmountLeft(activeWeapon3);
        }
        this.IsMissileGrGlowActive = !weaponAttr3.IsFree;
    }
}
