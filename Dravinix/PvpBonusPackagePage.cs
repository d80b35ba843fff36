/*
 * Shows the PVP supply package rewards and claims them when the player taps receive. On bring-in
 * it fills fixed texts from LanguageManager and converts each cost entry in
 * PvpBonusPkgRecordMgr.Bonus into a BonusItem. It then binds those items to rows in Bonus through
 * GetItem and DailyBonusPage.BindBonusPageItem, so icons and labels follow the daily bonus page's
 * rules. Tapping receive asks the record manager to grant the package and then hides the page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using EZData;

public class PvpBonusPackagePage : BasePage   {
    /// <summary>
    /// Title, Hint and ReceiveTxt each pair a Property object with a plain accessor that reads and
    /// writes it.
    /// </summary>
    private readonly Property<string> titleProperty = new Property<string>();
    public Property<string> TitleProperty
    {
        get
        {
            return titleProperty;
        }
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
    private readonly Property<string> hintProperty = new Property<string>();
    public Property<string> HintProperty
    {
        get
        {
            return hintProperty;
        }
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
    private readonly Property<string> receiveTxtProperty = new Property<string>();
    public Property<string> ReceiveTxtProperty
    {
        get
        {
            return receiveTxtProperty;
        }
    }
    public string ReceiveTxt
    {
        get
        {
            return ReceiveTxtProperty.GetValue();
        }
        set
        {
            ReceiveTxtProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Reward rows, reused by index on each bring-in; nothing in this class clears them.
    /// </summary>
    private readonly Collection<BonusPageItem> bonus = new Collection<BonusPageItem>(false);
    public Collection<BonusPageItem> Bonus
    {
        get
        {
            return bonus;
        }
    }

    protected BonusPageItem GetItem(int idx)
    {
        BonusPageItem item = null;
        // Appends when idx reaches Count, so callers must request indices in order from 0.
        if(idx >= Bonus.Count)
        {
            // 一定要添加 不然 不会显示
            item = new BonusPageItem();
            Bonus.Add(item);
        }
        else
        {
            item = Bonus.GetItem(idx);
        }
        return item;
    }

    public void OnTapReceive()
    {
        /// 领取
        Singleton<PvpBonusPkgRecordMgr>.inst.RecieveBonus();

        // The page closes only after the claim call returns.
        ExitPage();
    }
    
    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(System.Collections.Hashtable param)
    {
        base.OnBringIn(param);

        ReceiveTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Receive");
        Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PvpSupplyPkg");
        Hint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("PvpSupplyPkgUnlocked");

        // Each bring-in builds a fresh list from the manager's current package.
        List<BonusItem> bonusList = new List<BonusItem>();
        var bonus = Singleton<PvpBonusPkgRecordMgr>.inst.Bonus;
        for (int i = 0; i < bonus.Count; i++)
        {
            var bonusItem = bonus[i];
            BonusItem item = new BonusItem();
            // The amount is copied straight from CostValue. Only gold and power fragments map to a
            // reward type.
            item.amount = bonusItem.CostValue;
            switch (bonusItem.CostType)
            {
                case CostType.gold:
                    item.dbType = BonusType.gold;
                    break;
                case CostType.powerFragment:
                    item.dbType = BonusType.powerFragment;
                    break;
                // Other cost types log an error, and the item is still added with whatever dbType
                // a new BonusItem starts with.
                default:
                    MyDebug.Debug.LogError("目前不支持类型");
                    break;
            }
            bonusList.Add(item);
        }

        if (bonusList.Count > 0)
        {
            for (int i = 0; i < bonusList.Count; i++)
            {
                BonusItem bonusItem = bonusList[i];
                BonusPageItem pageItem = GetItem(i);
                // Uses the daily page's static binder, so the same icon, scale and label rules
                // apply here.
                DailyBonusPage.BindBonusPageItem(bonusItem, pageItem);
            }
        }

    }

    private void ExitPage()
    {
        Hide();
    }
}
