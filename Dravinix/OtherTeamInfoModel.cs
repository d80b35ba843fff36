/*
 * Holds the bindable data for one team's detail page. Each shown value lives in an EZData
 * Property, and a plain get/set wrapper reads or writes it, so a view bound to the Property sees
 * every change made through the wrapper. TeamId and Team are plain properties that are not bound,
 * and the join handler reads them. ClickJoin calls Team.CanJoin, so Team must be set before the
 * join button is clicked. Both click handlers call ClickSecondMask before doing anything else.
 */
using EZData;
using UnityEngine;

public class OtherTeamInfoModel : CommonModel
{
    public int TeamId { get; set; }

    /// <summary>
    /// Kept next to the copied fields because ClickJoin asks this object whether the local user may
    /// join.
    /// </summary>
    public SearchTeam Team { get; set; }

    private readonly Property<string> _privateTeamNameProperty = new Property<string>();

    public Property<string> TeamNameProperty
    {
        get { return _privateTeamNameProperty; }
    }

    public string TeamName
    {
        get { return TeamNameProperty.GetValue(); }
        set { TeamNameProperty.SetValue(value); }
    }

    private readonly Property<string> _privateTeamTagProperty = new Property<string>();

    public Property<string> TeamTagProperty
    {
        get { return _privateTeamTagProperty; }
    }

    public string TeamTag
    {
        get { return TeamTagProperty.GetValue(); }
        set { TeamTagProperty.SetValue(value); }
    }

    private readonly Property<string> _privateTeamDescProperty = new Property<string>();

    public Property<string> TeamDescProperty
    {
        get { return _privateTeamDescProperty; }
    }

    public string TeamDesc
    {
        get { return TeamDescProperty.GetValue(); }
        set { TeamDescProperty.SetValue(value); }
    }

    private readonly Property<int> _privateTeamPointProperty = new Property<int>();

    public Property<int> TeamPointProperty
    {
        get { return _privateTeamPointProperty; }
    }

    public int TeamPoint
    {
        get { return TeamPointProperty.GetValue(); }
        set { TeamPointProperty.SetValue(value); }
    }

    private readonly Property<string> _privateTeamTypeProperty = new Property<string>();

    public Property<string> TeamTypeProperty
    {
        get { return _privateTeamTypeProperty; }
    }

    public string TeamType
    {
        get { return TeamTypeProperty.GetValue(); }
        set { TeamTypeProperty.SetValue(value); }
    }

    private readonly Property<string> _privateTeamAvatarProperty = new Property<string>();

    public Property<string> TeamAvatarProperty
    {
        get { return _privateTeamAvatarProperty; }
    }

    public string TeamAvatar
    {
        get { return TeamAvatarProperty.GetValue(); }
        set { TeamAvatarProperty.SetValue(value); }
    }

    /// <summary>
    /// A string, not an int: the page logic copies the SearchTeam value across unchanged.
    /// </summary>
    private readonly Property<string> _privateTeamMemberCountProperty = new Property<string>();

    public Property<string> TeamMemberCountProperty
    {
        get { return _privateTeamMemberCountProperty; }
    }

    public string TeamMemberCount
    {
        get { return TeamMemberCountProperty.GetValue(); }
        set { TeamMemberCountProperty.SetValue(value); }
    }

    /// <summary>
    /// The page logic clears and refills these rows on every update, so they match the last
    /// SearchTeam received.
    /// </summary>
    private readonly Collection<TeamMemberItem> _privateTeamMemberList = new Collection<TeamMemberItem>(false);

    public Collection<TeamMemberItem> TeamMemberList
    {
        get { return _privateTeamMemberList; }
    }

    public void ClickBack()
    {
        PageController.inst.ClickSecondMask();
        // Back returns to the team search page rather than to an arbitrary previous page.
        PageController.inst.ShowSearchTeamPage();
    }

    public void ClickJoin()
    {
        PageController.inst.ClickSecondMask();

        int reason, id;
        // CanJoin is given the local user's id and VSPoint. When it refuses, the reason and id it
        // returns build the dialog text.
        if (Team.CanJoin(UserProfile.inst.id, UserProfile.inst.VSPoint, out reason, out id))
        {
            // The join request is sent by TeamId, which the page logic copies from the same
            // SearchTeam as Team.
            Singleton<TeamManager>.inst.RequestJoinTeam(TeamId,"JoinTeamMsg");
        }
        else
        {
            // The text key is made from the reason: a reason of 3 looks up "JoinTeamFailed_3",
            // with id also passed to GetValue.
            PageController.inst.ShowConfirmDialogPage("Tip", LanguageManager.inst.GetValue("JoinTeamFailed_" + reason, id), "OK",
                null, true, false, true);
        }
    }

    /// <summary>
    /// The page logic sets this to false while the local user is already in a team.
    /// </summary>
    private readonly Property<bool> _privateJoinButtonVisibleProperty = new Property<bool>();

    public Property<bool> JoinButtonVisibleProperty
    {
        get { return _privateJoinButtonVisibleProperty; }
    }

    public bool JoinButtonVisible
    {
        get { return JoinButtonVisibleProperty.GetValue(); }
        set { JoinButtonVisibleProperty.SetValue(value); }
    }
    
}
