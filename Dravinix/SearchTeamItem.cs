/*
 * Holds the data for one row of the team search list. Display values sit in EZData Properties
 * behind plain get/set wrappers, as in the team detail model, and BackgroundColor lets rows
 * alternate. TeamId, Team and CanJoin are plain, unbound values. Click turns a row tap into a
 * Messenger broadcast that a popup listener handles, so the row itself holds no popup logic.
 */
using EZData;
using UnityEngine;

public class SearchTeamItem : Context
{
    /// <summary>
    /// Sent with the click broadcast as the row's identity.
    /// </summary>
    public int TeamId { get; set; }

    /// <summary>
    /// The whole team behind the bound fields; the popup is sent its TeamId.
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

    /// <summary>
    /// A string, so any count format is shown exactly as set.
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
    /// Set per row by whoever builds the list, so that neighbouring rows can differ.
    /// </summary>
    private readonly Property<Color> _privateBackgroundColorProperty = new Property<Color>();

    public Property<Color> BackgroundColorProperty
    {
        get { return _privateBackgroundColorProperty; }
    }

    public Color BackgroundColor
    {
        get { return BackgroundColorProperty.GetValue(); }
        set { BackgroundColorProperty.SetValue(value); }
    }

    private readonly Property<Vector3> _privatePopupPositionProperty = new Property<Vector3>();

    public Property<Vector3> PopupPositionProperty
    {
        get { return _privatePopupPositionProperty; }
    }

    public Vector3 PopupPosition
    {
        get { return PopupPositionProperty.GetValue(); }
        set { PopupPositionProperty.SetValue(value); }
    }

    /// <summary>
    /// A plain flag with no Property, so changing it after binding does not update the view;
    /// nothing in this class reads it.
    /// </summary>
    public bool CanJoin { get; set; }

    /// <summary>
    /// Sends PopupPosition and TeamId to the "ShowSearchTeamPopupButton" listener, so set
    /// PopupPosition before the row can be clicked.
    /// </summary>
    public void Click()
    {
        Messenger<Vector3, int>.Broadcast("ShowSearchTeamPopupButton", PopupPosition, TeamId);
    }
}
