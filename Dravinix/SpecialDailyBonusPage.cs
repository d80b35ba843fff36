/*
 * Shows the special daily bonus held by BonusRecordMgr and claims it on receive. On each bring-in
 * it reads the manager's SpecialDailyBonus, takes its reward list, and builds the title and hint
 * keys from its tag. It then binds the rewards to Bonus rows with GetItem and the daily page's
 * static binder. When there is no special bonus, only the receive text is set and no rows are
 * added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using EZData;

public class SpecialDailyBonusPage : BasePage   {
    /// <summary>
    /// Each displayed text is a Property object with a plain accessor over it.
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
    private readonly Property<string> specialDailyBonusHintProperty = new Property<string>();
    public Property<string> SpecialDailyBonusHintProperty
    {
        get
        {
            return specialDailyBonusHintProperty;
        }
    }
    public string SpecialDailyBonusHint
    {
        get
        {
            return SpecialDailyBonusHintProperty.GetValue();
        }
        set
        {
            SpecialDailyBonusHintProperty.SetValue(value);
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
        // An index equal to Count appends a row. The loop below asks for 0, 1, 2 and so on, so
        // rows line up with the list.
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

    /// <summary>
    /// Claims through BonusRecordMgr, then hides the page via ExitPage.
    /// </summary>
    public void OnTapReceive()
    {
        /// 领取
        BonusRecordMgr.Inst.ReceiveSpecialDailyBonus();

        ExitPage();
    }
    
    public override void OnCreate(Hashtable param)
    {
    }

    public override void OnBringIn(System.Collections.Hashtable param)
    {
        base.OnBringIn(param);

        // Starts empty, so a null special bonus leaves the loop below with nothing to bind.
        List<BonusItem> bonusList = new List<BonusItem>();
        ReceiveTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Receive");
        SpecialDailyBonus special = BonusRecordMgr.Inst.SpecialDailyBonus;
        if(special != null){ 
            // Uses the bonus's own list reference, so the rows show whatever it holds.
            bonusList = special.bonusList;
            // Localisation keys are built from the tag; for example, tag "spring" reads
            // "SDBonusTitle_spring" and "SDBonusHint_spring".
            Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SDBonusTitle_" + special.tag);
            SpecialDailyBonusHint = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("SDBonusHint_" + special.tag);
        }

        if (bonusList.Count > 0)
        {
            for (int i = 0; i < bonusList.Count; i++)
            {
                BonusItem bonusItem = bonusList[i];
                BonusPageItem pageItem = GetItem(i);
                DailyBonusPage.BindBonusPageItem(bonusItem, pageItem);
            }
        }

    }

    private void ExitPage()
    {
        Hide();
    }
}
