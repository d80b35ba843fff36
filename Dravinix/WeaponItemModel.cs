/*
 * Holds the bindable UI state for one weapon shop entry: price, purchase duration, cost icon,
 * effect text, remaining time and free flag. BindWeapon has to run first, because it loads the
 * WeaponAttr that Buy, the arrow handlers and RefreshPrice all read. The arrow handlers step
 * waresID through the weapon's wares list with wraparound and then refresh the shown price. Buy
 * checks whether another weapon of the same kind still has time left. If so it opens the refund
 * page, otherwise the confirm page.
 */
using UnityEngine;
using System;

public class WeaponItemModel:CommonItemModel
{
    /// <summary>
    /// Each value lives in an EZData property, and the plain accessor below it only reads and
    /// writes through that property.
    /// </summary>
    private readonly EZData.Property<int> _privateTimeLeftProperty = new EZData.Property<int>();
    public EZData.Property<int> TimeLeftProperty
    {
        get { return _privateTimeLeftProperty; }
    }
    public int TimeLeft
    {
        get { return TimeLeftProperty.GetValue(); }
        set { TimeLeftProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privatePurchaseTimeProperty = new EZData.Property<string>();
    public EZData.Property<string> PurchaseTimeProperty
    {
        get { return _privatePurchaseTimeProperty; }
    }
    public string PurchaseTime
    {
        get { return PurchaseTimeProperty.GetValue(); }
        set { PurchaseTimeProperty.SetValue(value); }
    }
    private readonly EZData.Property<int> _privatePriceProperty = new EZData.Property<int>();
    public EZData.Property<int> PriceProperty
    {
        get { return _privatePriceProperty; }
    }
    public int Price
    {
        get { return PriceProperty.GetValue(); }
        set { PriceProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateEffectAttrProperty = new EZData.Property<string>();
    public EZData.Property<string> EffectAttrProperty
    {
        get { return _privateEffectAttrProperty; }
    }
    public string EffectAttr
    {
        get { return EffectAttrProperty.GetValue(); }
        set { EffectAttrProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateCostIconProperty = new EZData.Property<string>();
    public EZData.Property<string> CostIconProperty
    {
        get { return _privateCostIconProperty; }
    }
    public string CostIcon
    {
        get { return CostIconProperty.GetValue(); }
        set { CostIconProperty.SetValue(value); }
    }
    private readonly EZData.Property<string> _privateEquipStateProperty = new EZData.Property<string>();
    public EZData.Property<string> EquipStateProperty
    {
        get { return _privateEquipStateProperty; }
    }
    public string EquipState
    {
        get { return EquipStateProperty.GetValue(); }
        set { EquipStateProperty.SetValue(value); }
    }
    private readonly EZData.Property<bool> _privateDoubleBtnProperty = new EZData.Property<bool>();
    public EZData.Property<bool> DoubleBtnProperty
    {
        get { return _privateDoubleBtnProperty; }
    }
    public bool DoubleBtn
    {
        get { return DoubleBtnProperty.GetValue(); }
        set { DoubleBtnProperty.SetValue(value); }
    }
    private readonly EZData.Property<bool> _privateFreeWeaponProperty = new EZData.Property<bool>();
    public EZData.Property<bool> FreeWeaponProperty
    {
        get { return _privateFreeWeaponProperty; }
    }

    public bool FreeWeapon
    {
        get { return FreeWeaponProperty.GetValue(); }
        set { FreeWeaponProperty.SetValue(value); }
    }
    public WeaponType type
    {
        get;
        set;
    }
    public string WeaponName
    {
        get { return weaponName; }
    }
    string weaponName;
    /// <summary>
    /// the current wares id 
    /// </summary>
    int waresID;
    public WeaponAttr Attr
    {
        get { return attr; }
    }
    WeaponAttr attr;
    /// <summary>
    /// _weapnName: weapon id ; _wareshID: current wares id 
    /// </summary>
    /// <param name="_weapnName"></param>
    /// <param name="_waresID"></param>
    public void BindWeapon(string _weapnName, int _waresID)
    {
        weaponName = _weapnName;

        // Kept as given; RefreshPrice resets it to 0 when it is past the end of the wares list.
        waresID = _waresID;
        attr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(_weapnName);
        ItemName = LocalizeUtils.GetWeaponName(attr.Code);
        type = attr.WType;
        FreeWeapon = attr.IsFree;

        string strAttr = string.Empty;
        // Builds one line per attribute: the localized name, a colon, then the value inside
        // [00ff00]...[-] color tags. For example, two entries give
        // "A:[00ff00]5[-]\nB:[00ff00]3[-]\n".
        foreach (var kv in attr.Attr)
        {
            strAttr += LocalizeUtils.GetWeaponEffectAttr(kv.Key) + ":[00ff00]" + kv.Value + "[-]\n";
        }
        MyDebug.Debug.LogWarning(_weapnName + "   " + strAttr);
        // Trim drops the newline left after the last entry; with no attributes the text stays
        // empty.
        EffectAttr = strAttr.Trim('\n');

        // Also clamps waresID and fills Price, PurchaseTime and CostIcon from the selected wares.
        RefreshPrice();
    }
    public void Buy()
    {
        // Returns without opening any page while a client request is in progress, so TimeLeft is
        // not refreshed either.
        if (MonoSingleton<Client>.inst.IsRequesting())
        {
            MyDebug.Debug.LogWarning("client is in Requesting");
            return;
        }

        //检查不同的武器冷却时间
        double leftTimeRecord = 0;
        string reconrdWeaponName = String.Empty;
        // Only cannons and missiles look up an active record. For any other type the name stays
        // empty and is compared with this weapon below.
        if (attr.WType == WeaponType.Cannon)
        {
            reconrdWeaponName = WeaponRecordMgr.Inst.GetActiveCannon();
        }
        else if (attr.WType == WeaponType.Missile)
        {
            reconrdWeaponName = WeaponRecordMgr.Inst.GetActiveMissile();
        }

        bool willShowRefundPage = false;
        // A refund is only offered when a different weapon of the same kind is active and still
        // has time. Buying the weapon that is already active goes straight to confirmation.
        if (reconrdWeaponName != weaponName)
        {
            leftTimeRecord = WeaponRecordMgr.Inst.GetWeaponTimeLeft(reconrdWeaponName);
            if (leftTimeRecord > 0)
            {
                MonoSingleton<PageController>.inst.ShowWeaponRefundPage(reconrdWeaponName, weaponName, waresID);
                willShowRefundPage = true;
            }
        }

        if (!willShowRefundPage)
        {
            MonoSingleton<PageController>.inst.ShowWeaponConfirmPage(weaponName, waresID);
        }
        // The record manager returns a double, and the cast to int drops any fraction.
        TimeLeft = (int)WeaponRecordMgr.Inst.GetWeaponTimeLeft(weaponName);//这里刷新 时间点击购买按钮进行刷新剩余时间
    }


    public void LeftArrowClick()
    {
        // Wraps backward: with three wares, 0 steps to -1 and becomes 2.
        waresID--;
        if (waresID < 0)
        {
            waresID = attr.WaresList.Count - 1;
        }
        RefreshPrice();
    }
    public void RightArrowClick()
    {
        waresID++;
        // Wraps forward: with three wares, 2 steps to 3 and becomes 0.
        if (waresID >= attr.WaresList.Count)
        {
            waresID = 0;
        }
        RefreshPrice();
    }
    private void RefreshPrice()
    {
        // Covers a waresID from BindWeapon that is past the list. The list must hold at least one
        // wares for the index below.
        if (waresID >= attr.WaresList.Count)
        {
            waresID = 0;
        }
        var wares = attr.WaresList[waresID];
        Price = wares.Cost.CostValue;

        PurchaseTime = "+" + UIDataUtils.FormatTime(wares.Time);
        CostIcon = UIDataUtils.GetCostSprite(wares.Cost.CostType);
    }
}
