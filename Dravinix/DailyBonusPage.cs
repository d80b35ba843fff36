/*
 * Shows a list of rewards with a title, an intro line and a receive button, and lets the player
 * claim them or close the page. Each text or flag on the page is held in an EZData Property, and a
 * plain C# accessor reads and writes it; the reward rows are kept in the Bonus collection. On
 * bring-in, OnBringIn may take a list from the parameters. OnPageEvtBringIn then asks GetBonusList
 * for the list, fills the texts from LanguageManager, clears Bonus and builds one row per reward
 * with GetItem and BindBonusPageItem. Subclasses change where the list comes from and what receive
 * does by overriding the virtual hooks. BindBonusPageItem is static and is shared with the other
 * bonus pages.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using EZData;

/**
 * 奖励界面
 **/
public class DailyBonusPage : BasePage   {
    /// <summary>
    /// Backing value for the page title. Title is the plain accessor over it, and the same pattern
    /// repeats for every field below.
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
    private readonly Property<string> dayProperty = new Property<string>();
    public Property<string> DayProperty
    {
        get
        {
            return dayProperty;
        }
    }
    public string Day
    {
        get
        {
            return DayProperty.GetValue();
        }
        set
        {
            DayProperty.SetValue(value);
        }
    }
    private readonly Property<string> introProperty = new Property<string>();
    public Property<string> IntroProperty
    {
        get
        {
            return introProperty;
        }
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
    /// True when the current bonus is the seven-day sign-in one. It is set together with Title in
    /// OnPageEvtBringIn.
    /// </summary>
    private readonly Property<bool> fixedBonusProperty = new Property<bool>();
    public Property<bool> FixedBonusProperty
    {
        get
        {
            return fixedBonusProperty;
        }
    }
    public bool FixedBonus
    {
        get
        {
            return FixedBonusProperty.GetValue();
        }
        set
        {
            FixedBonusProperty.SetValue(value);
        }
    }

    /// <summary>
    /// Holds one BonusPageItem per displayed reward, filled in list order by GetItem and
    /// BindBonusPageItem.
    /// </summary>
    private readonly Collection<BonusPageItem> bonus = new Collection<BonusPageItem>(false);
    public Collection<BonusPageItem> Bonus
    {
        get
        {
            return bonus;
        }
    }

    private readonly Property<bool> anniversaryVisibleProperty = new Property<bool>();

    public Property<bool> AnniversaryVisibleProperty {get{ return anniversaryVisibleProperty; }}

    public bool AnniversaryVisible {get{ return AnniversaryVisibleProperty.GetValue(); }set{ AnniversaryVisibleProperty.SetValue(value);} }

    private readonly Property<string> anniversaryDailyboundsTipProperty = new Property<string>();

    public Property<string> AnniversaryDailyboundsTipProperty {get{ return anniversaryDailyboundsTipProperty; }}

    public string AnniversaryDailyboundsTip {get{ return AnniversaryDailyboundsTipProperty.GetValue(); }set{ AnniversaryDailyboundsTipProperty.SetValue(value);} }

    /// <summary>
    /// Reuses the row at idx when there is one and appends a new one otherwise. Rows are never
    /// removed here; the refresh clears the collection before rebinding.
    /// </summary>
    protected BonusPageItem GetItem(int idx)
    {
        BonusPageItem item = null;
        // An index equal to Count appends a row. Callers walk indices upward from 0, so each new
        // row lands at idx; for example, on an empty collection idx 0 adds the first row.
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

    public DailyBonusPage(){}
    
    /// <summary>
    /// Rewards to display. The list starts empty, may be set from the bring-in parameters, and is
    /// then reassigned by GetBonusList.
    /// </summary>
    protected List<BonusItem> bonusList = new List<BonusItem>();

    public virtual void OnTapReceive()
    {
        // Claims the daily bonus through BonusRecordMgr before closing. Subclasses override this
        // to claim a different bonus or just close.
        BonusRecordMgr.Inst.ReceiveDailyBonus();
        Hide();
    }

    protected virtual void GetBonusList()
    {
        // Assigns the manager's list reference itself, so the page reads whatever that list holds
        // when the rows are bound.
        bonusList = BonusRecordMgr.Inst.DailyBonusList;
    }
    
    /// <summary>
    /// Nothing is set up at creation; all content is filled on each bring-in.
    /// </summary>
    public override void OnCreate(Hashtable param)
    {
    }
    public override void OnBringIn(System.Collections.Hashtable param)
    {
        base.OnBringIn(param);

        // A caller may pass its own list under "bonusList"; the cast throws if the value is not a
        // List<BonusItem>. GetBonusList runs right after and replaces it here and in IapBonusPage,
        // so a passed list only survives where GetBonusList leaves bonusList alone.
        if(param.ContainsKey("bonusList"))
        {
            bonusList = (List<BonusItem>)param["bonusList"];
        }

        // Kept apart from OnBringIn so subclasses can extend the refresh. IapBonusPage does this
        // by overwriting Title and Intro after it runs.
        OnPageEvtBringIn();
    }

    protected virtual void OnPageEvtBringIn()
    {
        // Must run first, because everything below reads bonusList.
        GetBonusList();

        // 7日签到奖励
        if (BonusRecordMgr.Inst.IsFixedBonus)
        {
            // The title is formatted with 7. The day text is one past the count already received;
            // for example, ReceiveCnt 2 gives the "Day" string formatted with 3.
            Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("DayBonus", 7);
            Day = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Day", (BonusRecordMgr.Inst.ReceiveCnt + 1));
            FixedBonus = true;
        }
        // 普通奖励
        else
        {
            Title = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("LoginRevards");
            FixedBonus = false;
        }

        Intro = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("KeepLogin");
        ReceiveTxt = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Receive");

        // Rows from an earlier showing are cleared, so only the current list is displayed.
        Bonus.Clear();
        // An empty list leaves Bonus empty after the clear, so no rows show.
        if (bonusList.Count > 0)
        {
            for (int i = 0; i < bonusList.Count; i++)
            {
                BonusItem bonusItem = bonusList[i];
                BonusPageItem pageItem = GetItem(i);
                BindBonusPageItem(bonusItem, pageItem);
            }
        }
        
    }

    
    /// <summary>
    /// 绑定奖励信息
    /// </summary>
    /// <param name="bonusItem"></param>
    /// <param name="pageItem"></param>
    public static void BindBonusPageItem(BonusItem bonusItem, BonusPageItem pageItem)
    {
        // Scale and angle are reset first because rows are reused between showings and only some
        // reward types change them.
        pageItem.IconScale = Vector3.one;
        pageItem.IconAngle = Vector3.zero;

        // Reward types not listed here leave the row's icon, amount and type text as they were.
        switch (bonusItem.dbType)
        {
            // Gold and both weapon types draw their icon at 0.8 scale, and the weapons are also
            // tilted 50 degrees about z.
            case BonusType.gold:
                pageItem.BonusIcon = "Gold_pile";
                pageItem.BonusAmount = bonusItem.amount.ToString();
                pageItem.BonusType = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Gold");

                pageItem.IconScale = Vector3.one * 0.8f;
                break;
            case BonusType.diamond:
                pageItem.BonusIcon = UIDataUtils.GetIAPSprite("1");
                pageItem.BonusAmount = bonusItem.amount.ToString();
                pageItem.BonusType = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("Diamond");

                break;
            case BonusType.powerFragment:
                pageItem.BonusIcon = UIDataUtils.GetCostSprite(CostType.powerFragment);
                pageItem.BonusAmount = bonusItem.amount.ToString();
                pageItem.BonusType = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyFragment");

                break;
            case BonusType.powerShard:
                pageItem.BonusIcon = UIDataUtils.GetCostSprite(CostType.powerShard);
                pageItem.BonusAmount = bonusItem.amount.ToString();
                pageItem.BonusType = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyShard");

                break;
            case BonusType.powerCrystal:
                pageItem.BonusIcon = UIDataUtils.GetCostSprite(CostType.powerCrystal);
                pageItem.BonusAmount = bonusItem.amount.ToString();
                pageItem.BonusType = MonoBehaviourSingleton<LanguageManager>.inst.GetValue("EnergyCrystal");

                break;            
            case BonusType.cannon:
                // For weapon rewards, etc holds the weapon level as a number, and int.Parse throws
                // if it is not one. The level selects the WeaponAttr whose Code supplies both the
                // sprite and the localized name.
                int cannonLevel = int.Parse(bonusItem.etc);
                WeaponAttr cannonAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(WeaponType.Cannon, cannonLevel);
                pageItem.BonusIcon = UIDataUtils.GetWeaponSprite(cannonAttr.Code);
                pageItem.BonusAmount = bonusItem.amount.ToString();
                pageItem.BonusType = LocalizeUtils.GetWeaponName(cannonAttr.Code);
                pageItem.IconAngle = new Vector3(0, 0, 50);

                pageItem.IconScale = Vector3.one * 0.8f;
                break;            
            case BonusType.missile:
                int missileLevel = int.Parse(bonusItem.etc);
                WeaponAttr missileAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(WeaponType.Missile, missileLevel);
                pageItem.BonusIcon = UIDataUtils.GetWeaponSprite(missileAttr.Code);
                pageItem.BonusAmount = bonusItem.amount.ToString();
                pageItem.BonusType = LocalizeUtils.GetWeaponName(missileAttr.Code);
                pageItem.IconAngle = new Vector3(0, 0, 50);

                pageItem.IconScale = Vector3.one * 0.8f;
                break;
        }
    }


    // 关闭按钮
    public void ClickClose()
    {
        // Closes the page without claiming, unlike OnTapReceive.
        Hide();
    }


}
