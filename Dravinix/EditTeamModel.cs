/*
 * Backs the create-or-edit team form. Bound string properties feed the view, while two plain
 * indices, TeamTypeValue and TeamRequireValue, are cycled with wraparound by the left and right
 * handlers and turned into display text by UpdateTeamTypeValue and UpdateTeamRequireValue.
 * CreateTeam filters the name and description, checks the name and the player's gold, then either
 * creates the team through TeamManager or opens a need-more-money page whose callback,
 * TryToUseDiamondForCreate, retries through CostHelper. EditTeam filters only the description and
 * sends avatar, type, requirement and description. Avatar changes go through the avatar popup,
 * which returns the code by page parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Dravinix;

public class EditTeamModel : CommonModel
{
    private readonly EZData.Property<string> _privateTeamNameProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateTeamNameModifiableProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateTeamAvatarProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateTeamDescProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateTeamTypeProperty = new EZData.Property<string>();
    /// <summary>
    /// These defaults are replaced by EditTeamPageLogic.Awake with 0 to 100000 in steps of 100;
    /// TeamRequireValue is a position in this list.
    /// </summary>
    public List<int> teamRequireList = new List<int>
  {
    0,
    100,
    200,
    300
  };
    private readonly EZData.Property<string> _privateTeamRequireProperty = new EZData.Property<string>();
    private readonly EZData.Property<int> _privateCreateTeamGoldProperty = new EZData.Property<int>();
    public EZData.Property<string> TeamNameProperty
    {
        get
        {
            return this._privateTeamNameProperty;
        }
    }
    public string TeamName
    {
        get
        {
            return this.TeamNameProperty.GetValue();
        }
        set
        {
            this.TeamNameProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> TeamNameModifiableProperty
    {
        get
        {
            return this._privateTeamNameModifiableProperty;
        }
    }
    public bool TeamNameModifiable
    {
        get
        {
            return this.TeamNameModifiableProperty.GetValue();
        }
        set
        {
            this.TeamNameModifiableProperty.SetValue(value);
        }
    }
    public EZData.Property<string> TeamAvatarProperty
    {
        get
        {
            return this._privateTeamAvatarProperty;
        }
    }
    public string TeamAvatar
    {
        get
        {
            return this.TeamAvatarProperty.GetValue();
        }
        set
        {
            this.TeamAvatarProperty.SetValue(value);
        }
    }
    public EZData.Property<string> TeamDescProperty
    {
        get
        {
            return this._privateTeamDescProperty;
        }
    }
    public string TeamDesc
    {
        get
        {
            return this.TeamDescProperty.GetValue();
        }
        set
        {
            this.TeamDescProperty.SetValue(value);
        }
    }
    public EZData.Property<string> TeamTypeProperty
    {
        get
        {
            return this._privateTeamTypeProperty;
        }
    }
    public string TeamType
    {
        get
        {
            return this.TeamTypeProperty.GetValue();
        }
        set
        {
            this.TeamTypeProperty.SetValue(value);
        }
    }
    /// <summary>
    /// A position among the TeamTypeEnum values and not bound to the view, so UpdateTeamTypeValue
    /// must follow any change for TeamType text to update.
    /// </summary>
    public int TeamTypeValue
    {
        get;
        set;
    }
    public EZData.Property<string> TeamRequireProperty
    {
        get
        {
            return this._privateTeamRequireProperty;
        }
    }
    public string TeamRequire
    {
        get
        {
            return this.TeamRequireProperty.GetValue();
        }
        set
        {
            this.TeamRequireProperty.SetValue(value);
        }
    }
    /// <summary>
    /// A position in teamRequireList; UpdateTeamRequireValue, CreateTeam, EditTeam and
    /// TryToUseDiamondForCreate all index the list with it.
    /// </summary>
    public int TeamRequireValue
    {
        get;
        set;
    }
    public EZData.Property<int> CreateTeamGoldProperty
    {
        get
        {
            return this._privateCreateTeamGoldProperty;
        }
    }
    public int CreateTeamGold
    {
        get
        {
            return this.CreateTeamGoldProperty.GetValue();
        }
        set
        {
            this.CreateTeamGoldProperty.SetValue(value);
        }
    }
    public void OnTapSwitchTeamTypeLeftHandler()
    {
        // Wraps using the enum's member count, and TeamTypeValue is later cast straight to
        // TeamTypeEnum, so positions 0 to count-1 double as the enum values.
        int num1 = Enum.GetValues(typeof(TeamTypeEnum)).Length;
        if (TeamTypeValue == 0)
        {
            this.TeamTypeValue = num1 - 1;
        }
        else
        {
            this.TeamTypeValue--;
        }
        this.UpdateTeamTypeValue();
    }
    public void OnTapSwitchTeamTypeRightHandler()
    {
        int num1 = Enum.GetValues(typeof(TeamTypeEnum)).Length;
        if (TeamTypeValue == num1 - 1)
        {
            this.TeamTypeValue = 0;
        }
        else
        {
            this.TeamTypeValue++;
        }
        this.UpdateTeamTypeValue();
    }
    public void OnTapSwitchTeamRequireLeftHandler()
    {
        // With the four default entries a left tap at 0 goes to 3; with the 1001 entries set by
        // the page logic it goes to 1000, which holds 100000.
        int num1 = this.teamRequireList.Count;
        if (this.TeamRequireValue == 0)
        {
            this.TeamRequireValue = num1 - 1;
        }
        else
        {
            this.TeamRequireValue--;
        }
        this.UpdateTeamRequireValue();
    }
    public void OnTapSwitchTeamRequireRightHandler()
    {
        int num1 = this.teamRequireList.Count;
        if (this.TeamRequireValue == num1 - 1)
        {
            this.TeamRequireValue = 0;
        }
        else
        {
            this.TeamRequireValue++;
        }
        this.UpdateTeamRequireValue();
    }
    public void UpdateTeamTypeValue()
    {
        this.TeamType = UIDataUtils.GetTeamType(TeamTypeValue);
    }
    public void UpdateTeamRequireValue()
    {
        // A requirement of 0 shows the localized "None" text, and any other shows the number
        // itself, so index 2 of the default list shows "200".
        this.TeamRequire = this.teamRequireList[this.TeamRequireValue] == 0 ? MonoBehaviourSingleton<LanguageManager>.inst.GetValue("None") : this.teamRequireList[this.TeamRequireValue].ToString();
    }
    private void ProcessTeamName()
    {
        // TeamName is replaced by the InputFilter.Filter result, called with 24 and true, before
        // any emptiness check reads it.
        TeamName = InputFilter.Filter(TeamName, 24, true);
    }
    private void ProcessTeamDesc()
    {
        TeamDesc = InputFilter.Filter(TeamDesc, 114, false);
    }
    public void CreateTeam()
    {
        ProcessTeamName();
        ProcessTeamDesc();
        // The check runs after filtering, so a name the filter reduces to empty also raises the
        // error dialog.
        if (string.IsNullOrEmpty(this.TeamName))
        {
            ConfirmDialogPage.Show("Error", "TeamNameIsNull", "OK", (Action) null, false, (Hashtable) null, true, false);
        } 
        else
        {
            // Compares current gold with the configured creation price; only when gold covers it
            // is the team created and the page closed.
            if (UserProfile.inst.Gold >= DataMgrSingleton<GameEtcCfgMgr>.Inst.CreateTeamGold)
            {
                Singleton<TeamManager>.inst.CreateTeam(this.TeamName, this.TeamAvatar, (TeamTypeEnum) this.TeamTypeValue, this.teamRequireList[this.TeamRequireValue], this.TeamDesc);
                ClickClose();
            }
            else
            {
                // The cost passed is only the shortfall: a price of 500 with 320 gold gives 180.
                Cost cost = new Cost(CostType.gold, DataMgrSingleton<GameEtcCfgMgr>.Inst.CreateTeamGold - UserProfile.inst.Gold);
                MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(cost, new Action(this.TryToUseDiamondForCreate));
            }
        }
    }
    public void EditTeam()
    {
        // The name is not filtered or sent here; in edit mode TeamName comes from TeamManager and
        // only guards against an empty value.
        ProcessTeamDesc();
        if (string.IsNullOrEmpty(this.TeamName))
        {
            ConfirmDialogPage.Show("Error", "TeamNameIsNull", "OK", (Action) null, false, (Hashtable) null, true, false);
        }
        else
        {
            Singleton<TeamManager>.inst.EditTeam(this.TeamAvatar, (TeamTypeEnum)this.TeamTypeValue,
                                                this.teamRequireList[this.TeamRequireValue],
                                                this.TeamDesc);
            ClickClose();
        }
    }
    /// <summary>
    /// Callback from the need-more-money page. It builds the full gold price and, when
    /// CostHelper.IsMoneyEnough accepts it, consumes it and creates the team. Otherwise it converts
    /// the missing part to a diamond amount and shows the diamond prompt with no further callback.
    /// </summary>
    private void TryToUseDiamondForCreate()
    {
        Cost cost = new Cost(CostType.gold, DataMgrSingleton<GameEtcCfgMgr>.Inst.CreateTeamGold);
        bool flag = CostHelper.IsMoneyEnough(cost, true);
        if (flag)
        {
            CostHelper.ConsumeCost(cost);
            Singleton<TeamManager>.inst.CreateTeam(this.TeamName, this.TeamAvatar,
                                                    (TeamTypeEnum)this.TeamTypeValue,
                                                    this.teamRequireList[this.TeamRequireValue],
                                                    this.TeamDesc);
            ClickClose();
        }
        else
        {
          Cost cost2 = CostHelper.MissingCost(cost);
          int cost3 = CostHelper.CalDiamondForMissing(cost2);
          MonoSingleton<PageController>.inst.ShowNeedMoreMoneyPage(CostType.diamond, cost3, (Action) null);
        }
    }
    public void OnTapEditIcon()
    {
        // Opens the avatar popup with the current code; the popup sends the chosen code back
        // through the "TeamAvatar" parameter of this page.
        MonoSingleton<PageController>.inst.ShowPopPage("EditTeamAvatarPage", iTween.Hash(new object[]
        {
            "TeamAvatar",TeamAvatar
        }));
    }
    public void ClickClose()
    {
        MonoSingleton<PageController>.inst.HidePage("EditTeamPage", null);
    }
}
