/*
 * Backs the page that offers to swap the active cannon or missile for another weapon and refund
 * the active one. RefreshPage stores the active weapon, the wanted weapon and its wares index,
 * then fills the title, warning, hint, icons and cost. The tap handlers read those stored fields,
 * so RefreshPage has to run before them. Both tap handlers follow the same order: check funds,
 * credit the refund, record the purchase, then take the cost. When funds fall short, OnTapOK opens
 * the need-more-money page and passes OnTapTryToUseDiamond as its callback.
 */
using System;
using EZData;
using UnityEngine;

public class WeaponRefundPageLogic : MonoBehaviourContext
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

    private readonly Property<string> _privateCostIconProperty = new Property<string>();
    public Property<string> CostIconProperty
    {
        get { return _privateCostIconProperty; }
    }
    public string CostIcon
    {
        get { return CostIconProperty.GetValue(); }
        set { CostIconProperty.SetValue(value); }
    }

    private readonly Property<int> _privateCostValProperty = new Property<int>();
    public Property<int> CostValProperty
    {
        get { return _privateCostValProperty; }
    }
    public int CostVal
    {
        get { return CostValProperty.GetValue(); }
        set { CostValProperty.SetValue(value); }
    }
    private readonly Property<string> _privateRefundHintProperty = new Property<string>();
    public Property<string> RefundHintProperty
    {
        get { return _privateRefundHintProperty; }
    }
    public string RefundHint
    {
        get { return RefundHintProperty.GetValue(); }
        set { RefundHintProperty.SetValue(value); }
    }
    private readonly Property<string> _privateOldWeaponIconProperty = new Property<string>();
    public Property<string> OldWeaponIconProperty
    {
        get { return _privateOldWeaponIconProperty; }
    }
    public string OldWeaponIcon
    {
        get { return OldWeaponIconProperty.GetValue(); }
        set { OldWeaponIconProperty.SetValue(value); }
    }

    private readonly Property<string> _privateNewWeaponIconProperty = new Property<string>();
    public Property<string> NewWeaponIconProperty
    {
        get { return _privateNewWeaponIconProperty; }
    }
    public string NewWeaponIcon
    {
        get { return NewWeaponIconProperty.GetValue(); }
        set { NewWeaponIconProperty.SetValue(value); }
    }

    /// <summary>
    /// Set only by RefreshPage and read later by both tap handlers.
    /// </summary>
    string activeWeaponName;
    string wantPurchaseWeapon;
    int waresID;
    WeaponAttr attr;

    public void RefreshPage(string _activeWeaponName, string _wantPurchaseWeapon, int _waresID)
    {
        activeWeaponName = _activeWeaponName;
        wantPurchaseWeapon = _wantPurchaseWeapon;
        waresID = _waresID;

        attr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(wantPurchaseWeapon);
        // waresID must be a valid index into the wanted weapon's wares list. It is used unchecked
        // here and in both tap handlers.
        Cost costWeaponing = attr.WaresList[_waresID].Cost;
        // The cost shown depends on the active weapon's remaining time, not on the wanted
        // weapon's. For example, with 0 left the page shows cost 0 and the none icon.
        double weaponLeftTiemRecord = WeaponRecordMgr.Inst.GetWeaponTimeLeft(_activeWeaponName);
        if (weaponLeftTiemRecord > 0)//正在装备
        {
            CostVal = costWeaponing.CostValue;
            CostIcon = UIDataUtils.GetCostSprite(costWeaponing.CostType);
        }
        else//未装备
        {
            CostIcon = UIDataUtils.GetCostSprite(CostType.none);
            CostVal = 0;
        }

        // Any type other than Cannon gets the missile texts.
        if (attr.WType == WeaponType.Cannon)
        {
            Title = MonoSingleton<LanguageManager>.inst.GetValue("ChangeCannon");
            Warn = MonoSingleton<LanguageManager>.inst.GetValue("ChangeCannonWarn");
            RefundHint = MonoSingleton<LanguageManager>.inst.GetValue("ChangeCannonHint");
        }
        else
        {
            Title = MonoSingleton<LanguageManager>.inst.GetValue("ChangeMissile");
            Warn = MonoSingleton<LanguageManager>.inst.GetValue("ChangeMissileWarn");
            RefundHint = MonoSingleton<LanguageManager>.inst.GetValue("ChangeMissileHint");
        }

        OldWeaponIcon = UIDataUtils.GetWeaponSprite(activeWeaponName);
        NewWeaponIcon = UIDataUtils.GetWeaponSprite(wantPurchaseWeapon);
    }

    public void OnTapOK()
    {
        // The second mask is dismissed before the funds check, so it closes in both branches.
        MonoSingleton<PageController>.inst.ClickSecondMask();
        Cost costWeaponing = attr.WaresList[waresID].Cost;
        // OnTapTryToUseDiamond repeats this same check with true in place of false.
        bool enoughMoney = UserProfile.inst.IsMoneyEnough(costWeaponing, false);
        if (enoughMoney)
        {
            // The refund is credited before the purchase and the charge, and the funds check above
            // did not count it.
            Cost refund = WeaponRecordMgr.Inst.GetRefund(activeWeaponName);
            UserProfile.inst.Refund(refund);

            WeaponRecordMgr.Inst.PurchaseWeapon(wantPurchaseWeapon, waresID);
            UserProfile.inst.ConsumeCost(costWeaponing);
        }
        else
        {
            var missingCost = UserProfile.inst.MissingCost(costWeaponing);
            // Shows the missing amount and hands over OnTapTryToUseDiamond as the callback for a
            // second attempt.
            MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(missingCost, OnTapTryToUseDiamond);
        }
    }
    /// <summary>
    /// Same steps as OnTapOK, except that IsMoneyEnough gets true and a shortfall shows a diamond
    /// amount.
    /// </summary>
    private void OnTapTryToUseDiamond()
    {
        Cost costWeaponing = attr.WaresList[waresID].Cost;
        bool enoughMoney = UserProfile.inst.IsMoneyEnough(costWeaponing, true);
        if (enoughMoney)
        {
            Cost refund = WeaponRecordMgr.Inst.GetRefund(activeWeaponName);
            UserProfile.inst.Refund(refund);

            WeaponRecordMgr.Inst.PurchaseWeapon(wantPurchaseWeapon, waresID);
            UserProfile.inst.ConsumeCost(costWeaponing);
        }
        else
        {
            var missingCost = UserProfile.inst.MissingCost(costWeaponing);
            // UserProfile converts the missing cost into a diamond count. This page offers no
            // further retry, since the callback passed is null.
            int diamond = UserProfile.CalDiamondForMissing(missingCost);
            MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(CostType.diamond, diamond, (Action)null);
        }
    }
}
