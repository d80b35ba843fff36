/*
 * Binding context for one leaderboard row. Rank, score, alias, level, colours, background sprite,
 * visibility, the top-three flag and position are each held in an EZData.Property, so views bound
 * to them update whenever the matching setter runs. LeaderboardPageLogic.DisplayLeaderboardItem
 * fills these values from a Leaderboard record. Click turns a tap on the row into a
 * "ShowPlayerPopupButtonPanel" broadcast, and it skips the row of the current user.
 */
using UnityEngine;

public class LeaderboardItemModel : EZData.Context
{
	/// <summary>
	/// TeamId and id are plain fields, not bound properties, so views are not notified when they
	/// change. They are only read by Click and by the own-row check.
	/// </summary>
	public int TeamId;
	public int id;

	/// <summary>
	/// Held as text. DisplayLeaderboardItem stores rank.ToString(), so rank 7 shows as "7".
	/// </summary>
	private readonly EZData.Property<string> _privateRankProperty = new EZData.Property<string>();
	public EZData.Property<string> RankProperty
	{
		get { return this._privateRankProperty; }
	}

	public string Rank
	{
		get { return this.RankProperty.GetValue(); }
		set { this.RankProperty.SetValue(value); }
	}

	/// <summary>
	/// DisplayLeaderboardItem clamps this value, so a record vspoint of -12 is stored as 0.
	/// </summary>
	private readonly EZData.Property<int> _privateVSPointProperty = new EZData.Property<int>();
	public EZData.Property<int> VSPointProperty
	{
		get { return this._privateVSPointProperty; }
	}

	public int VSPoint
	{
		get { return this.VSPointProperty.GetValue(); }
		set { this.VSPointProperty.SetValue(value); }
	}

	private readonly EZData.Property<string> _privateUserAliasProperty = new EZData.Property<string>();
	public EZData.Property<string> UserAliasProperty
	{
		get { return this._privateUserAliasProperty; }
	}

	public string UserAlias
	{
		get { return this.UserAliasProperty.GetValue(); }
		set { this.UserAliasProperty.SetValue(value); }
	}

	private readonly EZData.Property<int> _privateLevelProperty = new EZData.Property<int>();
	public EZData.Property<int> LevelProperty
	{
		get { return this._privateLevelProperty; }
	}

	public int Level
	{
		get { return this.LevelProperty.GetValue(); }
		set { this.LevelProperty.SetValue(value); }
	}

	/// <summary>
	/// DisplayLeaderboardItem sets this to white, then to green when the row's id equals the
	/// current user's id.
	/// </summary>
	private readonly EZData.Property<Color> _privateNameColorProperty = new EZData.Property<Color>();
	public EZData.Property<Color> NameColorProperty
	{
		get { return this._privateNameColorProperty; }
	}

	public Color NameColor
	{
		get { return this.NameColorProperty.GetValue(); }
		set { this.NameColorProperty.SetValue(value); }
	}

	private readonly EZData.Property<Color> _privateBKGColorProperty = new EZData.Property<Color>();
	public EZData.Property<Color> BKGColorProperty
	{
		get { return this._privateBKGColorProperty; }
	}

	public Color BKGColor
	{
		get { return this.BKGColorProperty.GetValue(); }
		set { this.BKGColorProperty.SetValue(value); }
	}

	private readonly EZData.Property<string> _privateBKGSpriteProperty = new EZData.Property<string>();
	public EZData.Property<string> BKGSpriteProperty
	{
		get { return this._privateBKGSpriteProperty; }
	}

	public string BKGSprite
	{
		get { return this.BKGSpriteProperty.GetValue(); }
		set { this.BKGSpriteProperty.SetValue(value); }
	}

	/// <summary>
	/// DisplayLeaderboardItem sets this to true every time it fills a row.
	/// </summary>
	private readonly EZData.Property<bool> _privateVisibleProperty = new EZData.Property<bool>();
	public EZData.Property<bool> VisibleProperty
	{
		get { return this._privateVisibleProperty; }
	}

	public bool Visible
	{
		get { return this.VisibleProperty.GetValue(); }
		set { this.VisibleProperty.SetValue(value); }
	}

	/// <summary>
	/// Gold, silver and bronze style colours for ranks 1 to 3, from LeaderboardPageLogic's static
	/// colours. Every other rank is white.
	/// </summary>
	private readonly EZData.Property<Color> _privateRankColorProperty = new EZData.Property<Color>();
	public EZData.Property<Color> RankColorProperty
	{
		get { return this._privateRankColorProperty; }
	}

	public Color RankColor
	{
		get { return this.RankColorProperty.GetValue(); }
		set { this.RankColorProperty.SetValue(value); }
	}

	/// <summary>
	/// True only for ranks 1, 2 and 3, and kept in step with RankColor by DisplayLeaderboardItem.
	/// </summary>
	private readonly EZData.Property<bool> _privateIsTop123Property = new EZData.Property<bool>();
	public EZData.Property<bool> IsTop123Property
	{
		get { return this._privateIsTop123Property; }
	}

	public bool IsTop123
	{
		get { return this.IsTop123Property.GetValue(); }
		set { this.IsTop123Property.SetValue(value); }
	}

	/// <summary>
	/// DisplayLeaderboardItem does not assign this. Click passes whatever value it holds as the
	/// popup anchor position.
	/// </summary>
	private readonly EZData.Property<Vector3> _privatePosProperty = new EZData.Property<Vector3>();
	public EZData.Property<Vector3> PosProperty
	{
		get { return this._privatePosProperty; }
	}

	public Vector3 Pos
	{
		get { return this.PosProperty.GetValue(); }
		set { this.PosProperty.SetValue(value); }
	}

	public void Click()
	{
		// Tapping your own row opens no popup.
		if (id == UserProfile.inst.id) {
			return;
		}

		// Arguments go in the same order as LeaderboardPageLogic.ShowPopupButtonPanel's
		// parameters: position, id, team id, alias.
		Messenger<Vector3, int, int, string>.Broadcast ("ShowPlayerPopupButtonPanel", this.Pos, this.id, TeamId, this.UserAlias);
	}
}
