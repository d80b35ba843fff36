/*
 * View-model for the team search page: bound properties for title, result label, input, advanced
 * options, medal threshold, member range and the can-join flag, plus a Table of result rows filled
 * by SearchTeamPageLogic. The medal threshold cycles through teamMedalList by index with
 * wraparound, and member minimum and maximum step by one while clamped against each other within 1
 * to 20. Search trims the input, chooses a name or tag search by a leading "#", hides the advanced
 * options and sends one SearchTeam request carrying every filter. Results come back asynchronously
 * through the page logic's messenger listeners.
 */
using System.Collections.Generic;
using UnityEngine;

public class SearchTeamModel : EZData.Context
{
    private readonly EZData.Property<string> _privateTitleProperty = new EZData.Property<string>();
    private readonly EZData.Property<string> _privateSearchResultLabelProperty = new EZData.Property<string>();
    private readonly EZData.Property<bool> _privateNoResultFoundVisibleProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateSearchInputProperty = new EZData.Property<string>();
    /// <summary>
    /// Rows are reused across searches; the page logic hides surplus rows instead of removing them.
    /// </summary>
    private readonly EZData.Collection<TeamLeaderboardItemModel> _privateTable = new EZData.Collection<TeamLeaderboardItemModel>(false);
    private readonly EZData.Property<bool> _privateShowAdvancedOptionsProperty = new EZData.Property<bool>();
    /// <summary>
    /// Filled by SearchTeamPageLogic.Awake with 0 to 100000 in steps of 100; UpdateSearchMedal and
    /// Search both index it with SearchMedalIndex, so it must hold entries before either runs.
    /// </summary>
    public List<int> teamMedalList = new List<int>();
    private readonly EZData.Property<string> _privateSearchMedalProperty = new EZData.Property<string>();
    private readonly EZData.Property<int> _privateMemberMinProperty = new EZData.Property<int>();
    private readonly EZData.Property<int> _privateMemberMaxProperty = new EZData.Property<int>();
    private readonly EZData.Property<bool> _privateIsCanJoinOnlyProperty = new EZData.Property<bool>();
    private readonly EZData.Property<string> _privateCanJoinButtonTextProperty = new EZData.Property<string>();
    public EZData.Property<string> TitleProperty
    {
        get
        {
            return this._privateTitleProperty;
        }
    }
    public string Title
    {
        get
        {
            return this.TitleProperty.GetValue();
        }
        set
        {
            this.TitleProperty.SetValue(value);
        }
    }
    public EZData.Property<string> SearchResultLabelProperty
    {
        get
        {
            return this._privateSearchResultLabelProperty;
        }
    }
    public string SearchResultLabel
    {
        get
        {
            return this.SearchResultLabelProperty.GetValue();
        }
        set
        {
            this.SearchResultLabelProperty.SetValue(value);
        }
    }
    public EZData.Property<bool> NoResultFoundVisibleProperty
    {
        get
        {
            return this._privateNoResultFoundVisibleProperty;
        }
    }
    public bool NoResultFoundVisible
    {
        get
        {
            return this.NoResultFoundVisibleProperty.GetValue();
        }
        set
        {
            this.NoResultFoundVisibleProperty.SetValue(value);
        }
    }
    public EZData.Property<string> SearchInputProperty
    {
        get
        {
            return this._privateSearchInputProperty;
        }
    }
    public string SearchInput
    {
        get
        {
            return this.SearchInputProperty.GetValue();
        }
        set
        {
            this.SearchInputProperty.SetValue(value);
        }
    }
    public EZData.Collection<TeamLeaderboardItemModel> Table
    {
        get
        {
            return this._privateTable;
        }
    }
    public EZData.Property<bool> ShowAdvancedOptionsProperty
    {
        get
        {
            return this._privateShowAdvancedOptionsProperty;
        }
    }
    public bool ShowAdvancedOptions
    {
        get
        {
            return this.ShowAdvancedOptionsProperty.GetValue();
        }
        set
        {
            this.ShowAdvancedOptionsProperty.SetValue(value);
        }
    }
    /// <summary>
    /// A position in teamMedalList, not bound to the view; UpdateSearchMedal turns it into the
    /// SearchMedal text.
    /// </summary>
    public int SearchMedalIndex
    {
      get;
      set;
    }
    public void OnTapSwitchMedalLeftHandler()
    {
        int num1 = this.teamMedalList.Count;
        // At 0 a left tap wraps to the last entry, index 1000 or 100000 with the list the page
        // logic builds.
        if (this.SearchMedalIndex == 0)
        {
            this.SearchMedalIndex = num1 - 1;
        }
        else
        {
            this.SearchMedalIndex--;
        }
        this.UpdateSearchMedal();
    }
    public void OnTapSwitchMedalRightHandler()
    {
        int num1 = this.teamMedalList.Count;
        if (this.SearchMedalIndex == num1 - 1)
        {
            this.SearchMedalIndex = 0;
        }
        else
        {
            this.SearchMedalIndex++;
        }
        this.UpdateSearchMedal();
    }
    public void UpdateSearchMedal()
    {
        // A threshold of 0 shows the localized "NoRequire" text; any other shows the number, so
        // index 5 shows "500".
        this.SearchMedal = this.teamMedalList[this.SearchMedalIndex] == 0 ? MonoBehaviourSingleton<LanguageManager>.inst.GetValue("NoRequire") : this.teamMedalList[this.SearchMedalIndex].ToString();
    }
    public EZData.Property<string> SearchMedalProperty
    {
        get
        {
            return this._privateSearchMedalProperty;
        }
    }
    public string SearchMedal
    {
        get
        {
            return this.SearchMedalProperty.GetValue();
        }
        set
        {
            this.SearchMedalProperty.SetValue(value);
        }
    }
    public EZData.Property<int> MemberMinProperty
    {
        get
        {
            return this._privateMemberMinProperty;
        }
    }
    public int MemberMin
    {
        get
        {
            return this.MemberMinProperty.GetValue();
        }
        set
        {
            this.MemberMinProperty.SetValue(value);
        }
    }
    public EZData.Property<int> MemberMaxProperty
    {
        get
        {
            return this._privateMemberMaxProperty;
        }
    }
    public int MemberMax
    {
        get
        {
            return this.MemberMaxProperty.GetValue();
        }
        set
        {
            this.MemberMaxProperty.SetValue(value);
        }
    }
    public void OnTapSwitchMemberMinLeftHandler()
    {
        // Clamping to 1..MemberMax keeps the minimum from passing the maximum: at 1 a left tap
        // gives 0, clamped back to 1.
        MemberMin -= 1;
        MemberMin = Mathf.Clamp(MemberMin, 1, MemberMax);
    }
    public void OnTapSwitchMemberMaxLeftHandler()
    {
        MemberMax -= 1;
        // Clamping to MemberMin..20 keeps the maximum from dropping below the minimum: with both
        // at 5, a left tap gives 4, clamped back to 5.
        MemberMax = Mathf.Clamp(MemberMax, MemberMin, 20);
    }
    public void OnTapSwitchMemberMinRightHandler()
    {
        MemberMin += 1;
        MemberMin = Mathf.Clamp(MemberMin, 1, MemberMax);
    }
    public void OnTapSwitchMemberMaxRightHandler()
    {
        MemberMax += 1;
        MemberMax = Mathf.Clamp(MemberMax, MemberMin, 20);
    }
    public void ClickCanJoinOnly()
    {
        // Goes through the IsCanJoinOnly setter so the button text is refreshed along with the
        // flag.
        IsCanJoinOnly = !IsCanJoinOnly;
    }
    public EZData.Property<bool> IsCanJoinOnlyProperty
    {
        get
        {
            return this._privateIsCanJoinOnlyProperty;
        }
    }
    public bool IsCanJoinOnly
    {
        get
        {
            return this.IsCanJoinOnlyProperty.GetValue();
        }
        set
        {
            this.IsCanJoinOnlyProperty.SetValue(value);
            // Every assignment also rewrites the button text: true shows "OpenLabel", false shows
            // "CloseLabel"; the page logic sets false in Awake so the text is present from the
            // start.
            this.CanJoinButtonText = value ? MonoBehaviourSingleton<LanguageManager>.inst.GetValue("OpenLabel") : MonoBehaviourSingleton<LanguageManager>.inst.GetValue("CloseLabel");
        }
    }
    public EZData.Property<string> CanJoinButtonTextProperty
    {
        get
        {
            return this._privateCanJoinButtonTextProperty;
        }
    }
    public string CanJoinButtonText
    {
        get
        {
            return this.CanJoinButtonTextProperty.GetValue();
        }
        set
        {
            this.CanJoinButtonTextProperty.SetValue(value);
        }
    }
    public void Search()
    {
        string text = this.SearchInput;
        // Null, empty or all-whitespace input sends no request.
        if (!string.IsNullOrEmpty(text))
        {
            text = text.Trim();
            if (text.Length > 0)
            {
                this.ShowAdvancedOptions = false;
                string key = "Name";
                string text2 = text;
                // "#AB12" searches by tag for "AB12"; a lone "#" fails the length test and is
                // searched as the name "#".
                if (text.StartsWith("#") && text.Length > 1)
                {
                    key = "Tag";
                    text2 = text2.Substring(1);
                }
                if (text2.Length > 0)
                {
                    // Arguments go in this order: key, term, medal threshold, member minimum,
                    // member maximum, and the can-join flag as 1 or 0; the answer arrives through
                    // the "UpdateSearchTeamResult" message.
                    MonoSingleton<Client>.inst.Request("SearchTeam", new object[]
                    {
                        key,
                        text2, teamMedalList[SearchMedalIndex], this.MemberMin, this.MemberMax,
                        this.IsCanJoinOnly ? 1 : 0
                    });
                }
            }
        }
    }
    public void ToggleAdvanced()
    {
        // Changing this property fires ShowAdvancedOptionsProperty.OnChange, which the page logic
        // uses to show or hide the results area.
        this.ShowAdvancedOptions = !this.ShowAdvancedOptions;
    }
    public void ClickClose()
    {
        MonoSingleton<PageController>.inst.HidePage("SearchTeamPage", null);
    }
}
