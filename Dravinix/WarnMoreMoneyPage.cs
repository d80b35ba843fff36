/*
 * Shows a not-enough-resource prompt whose text and icon are bound through EZData properties.
 * OnBringIn reads the missing cost type and amount from its parameter table, and RefreshPage fills
 * the title, warning, icon, crystal flag and button labels from LanguageManager. The tap handlers
 * either hide the page or record the missing type in TempData and switch to the shop. The shop
 * path reads the type that RefreshPage stored, so it needs OnBringIn to have run first.
 */
using System.Collections;
using EZData;

/// <summary>
/// Shortage prompt whose only offer is the store, showing the missing resource's icon and amount.
/// </summary>
public class WarnMoreMoneyPage : BasePage
{
    /// <summary>
    /// Each public string or bool wrapper below only gets or sets the value of its backing
    /// Property, which is what the bindings observe.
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
    private readonly Property<string> _privateWarnProperty = new Property<string>();

    public Property<string> WarnProperty
    {
        get { return _privateWarnProperty; }
    }

    public string Warn
    {
        get { return WarnProperty.GetValue(); }
        set { WarnProperty.SetValue(value); }
    }

    /// <summary>
    /// Hold the values from the last RefreshPage call; only the type is read again later, by
    /// OnTapShop.
    /// </summary>
    private CostType missCostType;
    private int missCostValue;
    private readonly Property<string> _privateLeftBtnTxtProperty = new Property<string>();


    /// <summary>
    /// expose the private property
    /// </summary>
    public Property<string> LeftBtnTxtProperty
    {
        get { return _privateLeftBtnTxtProperty; }
    }

    public string LeftBtnTxt
    {
        get { return LeftBtnTxtProperty.GetValue(); }
        set { LeftBtnTxtProperty.SetValue(value); }
    }
    private readonly Property<string> _privateRightBtnTxtProperty = new Property<string>();

    public Property<string> RightBtnTxtProperty
    {
        get { return _privateRightBtnTxtProperty; }
    }

    public string RightBtnTxt
    {
        get { return RightBtnTxtProperty.GetValue(); }
        set { RightBtnTxtProperty.SetValue(value); }
    }
    private readonly Property<string> _privateMissCostIconProperty = new Property<string>();

    public Property<string> MissCostIconProperty
    {
        get { return _privateMissCostIconProperty; }
    }

    public string MissCostIcon
    {
        get { return MissCostIconProperty.GetValue(); }
        set { MissCostIconProperty.SetValue(value); }
    }
    private readonly Property<bool> _privateIsCrystalProperty = new Property<bool>();

    public Property<bool> IsCrystalProperty
    {
        get { return _privateIsCrystalProperty; }
    }

    public bool IsCrystal
    {
        get { return IsCrystalProperty.GetValue(); }
        set { IsCrystalProperty.SetValue(value); }
    }

    /// <summary>
    /// Nothing is set up here, so the content is rebuilt from the parameters each time the page is
    /// brought in.
    /// </summary>
    public override void OnCreate(Hashtable param)
    {

    }

    /// <summary>
    /// Same parameter contract as NeedMoreMoneyPage: "costType" and "missingValue" must both be
    /// present as boxed ints.
    /// </summary>
    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        // If a key is absent, the lookup returns null and the unboxing cast throws before anything
        // is shown.
        CostType costType = (CostType)(int)param["costType"];
        int missingValue = (int)param["missingValue"];
        RefreshPage(costType, missingValue);
    }

    void RefreshPage(CostType _costType, int _missingValue)
    {
        missCostType = _costType;
        missCostValue = _missingValue;
        LeftBtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Cancel");
        RightBtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Store");
        IsCrystal = Utils.IsCrystal(missCostType);
        // The localization key is built from the enum member's name, so a member named Foo looks
        // up "Cost_Foo".
        string costStr = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Cost_" + missCostType.ToString());
        // The "BuyMiss" template gets the missing amount first and the localized cost name second.
        Warn = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("BuyMiss", new object[] { missCostValue, costStr });
        MissCostIcon = UIDataUtils.GetCostSprite(_costType);
        Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NotEnoughResource");
    }

    void OnTapClose()
    {
        Hide();
    }

    void OnTapShop()
    {
        // The missing type is stored before leaving so the shop can use it once the current pages
        // exit.
        MonoSingleton<TempData>.inst.Put("ShopMissType", missCostType);
        MonoSingleton<PageController>.inst.ExitCurPagesThanGotoShop();
    }

    /// <summary>
    /// The OK button goes to the shop, while both Cancel and ClickClose just hide the page.
    /// </summary>
    public void OnTapOK()
    {
        OnTapShop();
    }

    public void OnTapCancel()
    {
        OnTapClose();
    }

    public void ClickClose()
    {
        OnTapClose();
    }
}
