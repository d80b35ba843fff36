/*
 * A dialog shown when the player lacks a currency or resource. OnBringIn reads the cost type and
 * the shortfall from the page parameters, then fills bindable title, warning and button texts. The
 * OK button either sends the player to the shop when diamonds are missing, or hides the dialog and
 * runs a callback that pays with diamonds instead. SetCallback should be called for the
 * non-diamond case before OK is pressed, and the callback is cleared after one run.
 */
using System;
using System.Collections;
using EZData;

public class NeedMoreMoneyPage : BasePage
{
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
    private readonly Property<bool> _privateUseDiamondProperty = new Property<bool>();
    /// <summary>
    /// expose the private property
    /// </summary>
    public Property<bool> UseDiamondProperty
    {
        get { return _privateUseDiamondProperty; }
    }
    public bool UseDiamond
    {
        get { return UseDiamondProperty.GetValue(); }
        set { UseDiamondProperty.SetValue(value); }
    }
    private readonly Property<int> _privateNeedDiamondProperty = new Property<int>();
    public Property<int> NeedDiamondProperty
    {
        get { return _privateNeedDiamondProperty; }
    }
    public int NeedDiamond
    {
        get { return NeedDiamondProperty.GetValue(); }
        set { NeedDiamondProperty.SetValue(value); }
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
    /// The cost type and shortfall of the current showing; OnTapOK branches on missCostType.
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

    System.Action callBack;

    public override void OnCreate(Hashtable param)
    {

    }

    public override void OnBringIn(Hashtable param)
    {
        base.OnBringIn(param);
        // Both parameters must be boxed ints, because costType is unboxed to int before the enum
        // cast. A missing key or a value of another type throws.
        CostType costType = (CostType)(int)param["costType"];
        int missingValue = (int)param["missingValue"];
        RefreshPage(costType, missingValue);
    }

    public void SetCallback(Action _callBack)
    {
        callBack = _callBack;
    }

    void RefreshPage(CostType _costType, int _missingValue)
    {
        missCostType = _costType;
        missCostValue = _missingValue;

        LeftBtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Cancel");

        // Missing diamonds cannot be covered with diamonds, so UseDiamond is turned off and the
        // right button leads to the store.
        if (missCostType == CostType.diamond)
        {
            UseDiamond = false;
            Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NotEnoughDiamond");
            Warn = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("MoreDiamono");
            RightBtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Store");
        }
        else
        {
            UseDiamond = true;
            if (_costType == CostType.gold)
            {
                Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NotEnoughGold");
            }
            else
            {
                Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NotEnoughResource");
            }

            // The resource name is looked up under "Cost_" plus the enum name, for example
            // "Cost_gold". It is inserted into the BuyMiss text together with the shortfall.
            string costStr = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Cost_" + missCostType.ToString());
            Warn = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("BuyMiss", new object[] { missCostValue, costStr });
            RightBtnTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("OK");
            
            // The diamond price for covering the shortfall, computed only on this non-diamond
            // branch.
            NeedDiamond = CostHelper.CalDiamondForMissing(missCostType, missCostValue);
        }
    }

    void OnTapClose()
    {
        Hide();
    }

    void OnTapShop()
    {
        MonoSingleton<PageController>.inst.ExitCurPagesThanGotoShop();
    }

    void OnTapUseDiamond()
    {
        // The dialog is hidden before the callback runs. The callback is then cleared, so it runs
        // at most once per SetCallback.
        Hide();

        if (callBack != null)
        {
            callBack();
        }
        callBack = null;
    }

    /// <summary>
    /// The right button leads to the shop when diamonds are missing and otherwise spends diamonds
    /// through the callback.
    /// </summary>
    public void OnTapOK()
    {
        if (missCostType == CostType.diamond)
        {
            OnTapShop();
        }
        else
        {
            OnTapUseDiamond();
        }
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
