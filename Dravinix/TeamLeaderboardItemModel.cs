/*
 * View model for one row of the team leaderboard table: TeamLeaderboardPageLogic fills the bound
 * values from a SearchTeam and toggles Visible, while Click and ShowTeamInfo send the stored
 * TeamId outward. Each public value wraps a private EZData.Property, so assignments go through
 * SetValue to the bound view. TeamId is a plain field and is not bound.
 */
using UnityEngine;

public class TeamLeaderboardItemModel : EZData.Context
{
	/// <summary>
	/// Kept alongside the bound values so Click and ShowTeamInfo know which team the row stands
	/// for.
	/// </summary>
	public int TeamId;

	readonly private EZData.Property<int> _privateRankProperty = new EZData.Property<int>();
	public EZData.Property<int> RankProperty { get{ return this._privateRankProperty; } }
	/// <summary>
	/// Server rank copied from SearchTeam.Rank; ranks 1 to 3 also set IsTop123.
	/// </summary>
	public int Rank{ get{ return this.RankProperty.GetValue(); } set{ this.RankProperty.SetValue(value); } }
	readonly private EZData.Property<string> _privateTeamNameProperty = new EZData.Property<string>();
	public EZData.Property<string> TeamNameProperty { get{ return this._privateTeamNameProperty; } }
	public string TeamName{ get{ return this.TeamNameProperty.GetValue(); } set{ this.TeamNameProperty.SetValue(value); } }
	readonly private EZData.Property<Color> _privateNameColorProperty = new EZData.Property<Color>();
	public EZData.Property<Color> NameColorProperty { get{ return this._privateNameColorProperty; } }
	/// <summary>
	/// Green when the row's TeamId equals TeamManager's TeamId, otherwise white.
	/// </summary>
	public Color NameColor{ get{ return this.NameColorProperty.GetValue(); } set{ this.NameColorProperty.SetValue(value); } }
	readonly private EZData.Property<string> _privateTeamAvatarProperty = new EZData.Property<string>();
	public EZData.Property<string> TeamAvatarProperty { get{ return this._privateTeamAvatarProperty; } }
	public string TeamAvatar{ get{ return this.TeamAvatarProperty.GetValue(); } set{ this.TeamAvatarProperty.SetValue(value); } }
	readonly private EZData.Property<int> _privateTeamPointProperty = new EZData.Property<int>();
	public EZData.Property<int> TeamPointProperty { get{ return this._privateTeamPointProperty; } }
	/// <summary>
	/// Filled from SearchTeam.SeasonPoint, so it shows season points.
	/// </summary>
	public int TeamPoint{ get{ return this.TeamPointProperty.GetValue(); } set{ this.TeamPointProperty.SetValue(value); } }
	readonly private EZData.Property<string> _privateTeamMemberCountProperty = new EZData.Property<string>();
	public EZData.Property<string> TeamMemberCountProperty { get{ return this._privateTeamMemberCountProperty; } }
	/// <summary>
	/// Text in the members/capacity form built by SearchTeam, e.g. "3/5".
	/// </summary>
	public string TeamMemberCount{ get{ return this.TeamMemberCountProperty.GetValue(); } set{ this.TeamMemberCountProperty.SetValue(value); } }
	readonly private EZData.Property<string> _privateBKGSpriteProperty = new EZData.Property<string>();
	public EZData.Property<string> BKGSpriteProperty { get{ return this._privateBKGSpriteProperty; } }
	/// <summary>
	/// Chosen by UIDataUtils.GetBottmButtonListItemSprite from the team's position in the list.
	/// </summary>
	public string BKGSprite{ get{ return this.BKGSpriteProperty.GetValue(); } set{ this.BKGSpriteProperty.SetValue(value); } }
	readonly private EZData.Property<Color> _privateBKGColorProperty = new EZData.Property<Color>();
	public EZData.Property<Color> BKGColorProperty { get{ return this._privateBKGColorProperty; } }
	public Color BKGColor{ get{ return this.BKGColorProperty.GetValue(); } set{ this.BKGColorProperty.SetValue(value); } }
	readonly private EZData.Property<Color> _privateRankColorProperty = new EZData.Property<Color>();
	public EZData.Property<Color> RankColorProperty { get{ return this._privateRankColorProperty; } }
	/// <summary>
	/// First_Color, SecondColor_Color and ThirdColor_Color for ranks 1, 2 and 3; white for any
	/// other rank.
	/// </summary>
	public Color RankColor{ get{ return this.RankColorProperty.GetValue(); } set{ this.RankColorProperty.SetValue(value); } }
	readonly private EZData.Property<bool> _privateIsTop123Property = new EZData.Property<bool>();
	public EZData.Property<bool> IsTop123Property { get{ return this._privateIsTop123Property; } }
	public bool IsTop123{ get{ return this.IsTop123Property.GetValue(); } set{ this.IsTop123Property.SetValue(value); } }
	readonly private EZData.Property<string> _privateTeamTypeProperty = new EZData.Property<string>();
	public EZData.Property<string> TeamTypeProperty { get{ return this._privateTeamTypeProperty; } }
	public string TeamType{ get{ return this.TeamTypeProperty.GetValue(); } set{ this.TeamTypeProperty.SetValue(value); } }
	readonly private EZData.Property<bool> _privateVisibleProperty = new EZData.Property<bool>();
	public EZData.Property<bool> VisibleProperty { get{ return this._privateVisibleProperty; } }
	/// <summary>
	/// False for the spacer rows after the 10th and 50th teams and for leftover rows beyond the
	/// list; set true whenever a team is written into the row.
	/// </summary>
	public bool Visible{ get{ return this.VisibleProperty.GetValue(); } set{ this.VisibleProperty.SetValue(value); } }
	readonly private EZData.Property<Vector3> _privatePopupPositionProperty = new EZData.Property<Vector3>();
	public EZData.Property<Vector3> PopupPositionProperty { get{ return this._privatePopupPositionProperty; } }
	public Vector3 PopupPosition{ get{ return this.PopupPositionProperty.GetValue(); } set{ this.PopupPositionProperty.SetValue(value); } }

	public void Click()
	{
		// Listeners receive the popup position and this row's team id.
		Messenger<Vector3, int>.Broadcast("ShowSearchTeamPopupButton", PopupPosition, TeamId);
	}

	public void ShowTeamInfo()
	{
		// Tapping the row of the player's own team does nothing; this needs both IsInTeam and a
		// matching TeamId.
		if (Singleton<TeamManager>.inst.IsInTeam && Singleton<TeamManager>.inst.TeamId == TeamId)
		{
			return;
		}

		Singleton<TeamInfoPool>.inst.ShowTeamInfo(TeamId, "LeaderboardPage", -1, -1);
	}
}
