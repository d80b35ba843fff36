/*
 * Holds one team's display data, and routes team-page buttons to other pages. Each value sits in
 * an EZData Property, so the plain C# property and its Property object always read and write the
 * same stored value. Members are kept in a Collection of TeamMemberItem. Every method only
 * forwards to the PageController singleton to open a page. Leaving the team is the one action that
 * goes through a confirm dialog before TeamManager is called.
 */
using UnityEngine;
using EZData;

public class InTeamModel : Context
{
    #region TeamName

    /// <summary>
    /// The backing Property is created once and is readonly, so the object returned by
    /// TeamNameProperty stays the same for the model's lifetime; TeamName is only a shortcut to its
    /// GetValue and SetValue.
    /// </summary>
    private readonly Property<string> _privateTeamNameProperty = new Property<string>();
    public Property<string> TeamNameProperty { get { return _privateTeamNameProperty; } }
    public string TeamName
    {
        get { return this.TeamNameProperty.GetValue(); }
        set { this.TeamNameProperty.SetValue(value); }
    }

    #endregion

    #region TeamTag

    private readonly Property<string> _privateTeamTagProperty = new Property<string>();
    public Property<string> TeamTagProperty { get { return _privateTeamTagProperty; } }
    public string TeamTag
    {
        get { return this.TeamTagProperty.GetValue(); }
        set { this.TeamTagProperty.SetValue(value); }
    }

    #endregion

    #region TeamDesc

    private readonly Property<string> _privateTeamDescProperty = new Property<string>();
    public Property<string> TeamDescProperty { get { return _privateTeamDescProperty; } }
    public string TeamDesc
    {
        get { return this.TeamDescProperty.GetValue(); }
        set { this.TeamDescProperty.SetValue(value); }
    }

    #endregion

    #region TeamPoint

    /// <summary>
    /// Points are the only numeric value here; the other team fields are text.
    /// </summary>
    private readonly Property<int> _privateTeamPointProperty = new Property<int>();
    public Property<int> TeamPointProperty { get { return _privateTeamPointProperty; } }
    public int TeamPoint
    {
        get { return this.TeamPointProperty.GetValue(); }
        set { this.TeamPointProperty.SetValue(value); }
    }

    #endregion

    #region TeamType

    private readonly Property<string> _privateTeamTypeProperty = new Property<string>();
    public Property<string> TeamTypeProperty { get { return _privateTeamTypeProperty; } }
    public string TeamType
    {
        get { return this.TeamTypeProperty.GetValue(); }
        set { this.TeamTypeProperty.SetValue(value); }
    }

    #endregion

    #region TeamAvatar

    private readonly Property<string> _privateTeamAvatarProperty = new Property<string>();
    public Property<string> TeamAvatarProperty { get { return _privateTeamAvatarProperty; } }
    public string TeamAvatar
    {
        get { return this.TeamAvatarProperty.GetValue(); }
        set { this.TeamAvatarProperty.SetValue(value); }
    }

    #endregion

    #region TeamMemberCount

    /// <summary>
    /// The member count is stored as a string, not an int, so callers supply already-formatted
    /// text.
    /// </summary>
    private readonly Property<string> _privateTeamMemberCountProperty = new Property<string>();
    public Property<string> TeamMemberCountProperty { get { return _privateTeamMemberCountProperty; } }
    public string TeamMemberCount
    {
        get { return this.TeamMemberCountProperty.GetValue(); }
        set { this.TeamMemberCountProperty.SetValue(value); }
    }

    #endregion

    #region TeamMemberList

    /// <summary>
    /// The list is exposed only as this one instance: callers change its contents, and cannot
    /// replace the collection.
    /// </summary>
    private readonly Collection<TeamMemberItem> _privateTeamMemberList = new Collection<TeamMemberItem>(false);
    public Collection<TeamMemberItem> TeamMemberList
    {
        get { return _privateTeamMemberList; }
    }

    #endregion

    #region TeamEditable

    /// <summary>
    /// Both flags are plain bools with no logic attached here; whoever fills the model decides when
    /// editing and upgrading are offered.
    /// </summary>
    private readonly Property<bool> _privateTeamEditableProperty = new Property<bool>();
    public Property<bool> TeamEditableProperty { get { return _privateTeamEditableProperty; } }
    public bool TeamEditable
    {
        get { return this.TeamEditableProperty.GetValue(); }
        set { this.TeamEditableProperty.SetValue(value); }
    }

    #endregion

    #region UpgradeTeamVisible

    private readonly Property<bool> _privateUpgradeTeamVisibleProperty = new Property<bool>();
    public Property<bool> UpgradeTeamVisibleProperty { get { return _privateUpgradeTeamVisibleProperty; } }
    public bool UpgradeTeamVisible
    {
        get { return this.UpgradeTeamVisibleProperty.GetValue(); }
        set { this.UpgradeTeamVisibleProperty.SetValue(value); }
    }

    #endregion

    public void ShowUpgradeTeamPage()
    {
        // Upgrading first opens a confirmation page for the team scale rather than acting at once.
        MonoSingleton<PageController>.inst.ShowUpgradeTeamScaleConfirmPage();
    }

    public void ShowEditTeamPage()
    {
        MonoSingleton<PageController>.inst.ShowEditTeamPage();
    }

    public void ShowSearchTeamPage()
    {
        MonoSingleton<PageController>.inst.ShowSearchTeamPage();
    }

    public void ShowLeftTeamConfirm()
    {
        // TeamManager.LeftTeam is called only from the OK callback, so the team is left only when
        // the player confirms; the Cancel slot passes null as its action.
        MonoSingleton<PageController>.inst.ShowConfirmDialogPage("LeftTeam", "ConfirmLeftTeam", "Cancel", null, "OK", () =>
        {
            Singleton<TeamManager>.inst.LeftTeam();
        }, true, false, true);
    }

    public void ShowTeamLeaderboardPage()
    {
        MonoSingleton<PageController>.inst.ShowTeamLeaderboardPage();
    }
}
