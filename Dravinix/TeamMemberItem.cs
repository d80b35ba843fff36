/*
 * Holds one row of a team member list as bindable values, filled by TeamPage for each member and
 * reused across refreshes. Each public value reads and writes its private EZData Property, and the
 * matching *Property getter exposes that Property object itself. Click broadcasts
 * ShowPopupButtonPanel with PopupPosition, id and TeamId, and TeamPage handles that message by
 * placing and opening its popup button panel.
 */
using UnityEngine;
using EZData;


public class TeamMemberItem : Context {
	/// <summary>
	/// Key of the member in the team's member dictionary, assigned by TeamPage and sent as the
	/// second argument of the Click broadcast.
	/// </summary>
	public int id { get; set; }
	/// <summary>
	/// Id of the team the row was filled for; Click passes it on, and TeamPage hands it to
	/// TeamPopupButtonsPage.Init.
	/// </summary>
	public int TeamId { get; set; }
	/// <summary>
	/// Set for rows of another team's member list.
	/// </summary>
	public bool IsOtherTeam { get; set; }

	private readonly Property<int> _privateLevelProperty = new Property<int>();
	public Property<int> LevelProperty
	{
		get { return _privateLevelProperty; }
	}
	public int Level
	{
		get { return LevelProperty.GetValue(); }
		set { LevelProperty.SetValue(value); }
	}

	private readonly Property<string> _privateUserAliasProperty = new Property<string>();
	public Property<string> UserAliasProperty
	{
		get { return _privateUserAliasProperty; }
	}
	public string UserAlias
	{
		get { return UserAliasProperty.GetValue(); }
		set { UserAliasProperty.SetValue(value); }
	}

	private readonly Property<int> _privateVSPointProperty = new Property<int>();
	public Property<int> VSPointProperty
	{
		get { return _privateVSPointProperty; }
	}
	public int VSPoint
	{
		get { return VSPointProperty.GetValue(); }
		set { VSPointProperty.SetValue(value); }
	}

	/// <summary>
	/// Display text for the member's rank, made by UIDataUtils.GetTeamTitle from the title enum.
	/// </summary>
	private readonly Property<string> _privateTeamTitleProperty = new Property<string>();
	public Property<string> TeamTitleProperty
	{
		get { return _privateTeamTitleProperty; }
	}
	public string TeamTitle
	{
		get { return TeamTitleProperty.GetValue(); }
		set { TeamTitleProperty.SetValue(value); }
	}
	
	
	/// <summary>
	/// Background colour and sprite are chosen from the row's index, not from the member, so a
	/// reused row keeps the look of its slot.
	/// </summary>
	private readonly Property<Color> _privateBKGColorProperty = new Property<Color>();
	public Property<Color> BKGColorProperty
	{
		get { return _privateBKGColorProperty; }
	}
	public Color BKGColor
	{
		get { return BKGColorProperty.GetValue(); }
		set { BKGColorProperty.SetValue(value); }
	}

	private readonly Property<string> _privateBKGSpriteProperty = new Property<string>();
	public Property<string> BKGSpriteProperty
	{
		get { return _privateBKGSpriteProperty; }
	}
	public string BKGSprite
	{
		get { return BKGSpriteProperty.GetValue(); }
		set { BKGSpriteProperty.SetValue(value); }
	}

	/// <summary>
	/// Position sent by Click; the handler zeroes its z before moving the popup anchor there.
	/// </summary>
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
	/// TeamPage sets this to "Untagged" on the local player's own row and to "TeamMember" on every
	/// other row.
	/// </summary>
	private readonly Property<string> _privateTagProperty = new Property<string>();
	public Property<string> TagProperty
	{
		get { return _privateTagProperty; }
	}
	public string Tag
	{
		get { return TagProperty.GetValue(); }
		set { TagProperty.SetValue(value); }
	}

	public void Click()
	{
		Messenger<Vector3, int, int>.Broadcast("ShowPopupButtonPanel", PopupPosition, id, TeamId);
	}

	/// <summary>
	/// Cleared for rows past the current member count, so a team that shrank leaves no old rows on
	/// screen; set again whenever a row is refilled.
	/// </summary>
	private readonly Property<bool> _privateVisibleProperty = new Property<bool>();
	public Property<bool> VisibleProperty
	{
		get { return _privateVisibleProperty; }
	}
	public bool Visible
	{
		get { return VisibleProperty.GetValue(); }
		set { VisibleProperty.SetValue(value); }
	}
}
