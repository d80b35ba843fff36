/*
 * A binding context for one result row. Each value sits in a readonly Property<T> that bindings
 * hold, and the plain property beside it reads and writes through GetValue and SetValue, so the
 * bound view follows every assignment.
 */
using UnityEngine;
using EZData;

/// <summary>
/// One row of PvpResultDetailPage: a player's kills and deaths, matched to PlayerInfo.id by UserID.
/// </summary>
public class PvpDetailItem : Context
{
	public PlayerInfo bindInfoPack;

	/// <summary>
	/// Readonly, so the Property instance that a binding holds never changes; only its value does.
	/// </summary>
	readonly private Property<string> _privateUserIDProperty = new Property<string>();
	public Property<string> UserIDProperty { get{ return this._privateUserIDProperty; } }
	public string UserID{ get{ return this.UserIDProperty.GetValue(); } set{ this.UserIDProperty.SetValue(value); } }
	readonly private Property<string> _privateNameProperty = new Property<string>();
	public Property<string> NameProperty { get{ return this._privateNameProperty; } }
	public string Name{ get{ return this.NameProperty.GetValue(); } set{ this.NameProperty.SetValue(value); } }
	readonly private Property<int> _privateScoreProperty = new Property<int>();
	public Property<int> ScoreProperty { get{ return this._privateScoreProperty; } }
	/// <summary>
	/// The player's kills.
	/// </summary>
	public int Score{ get{ return this.ScoreProperty.GetValue(); } set{ this.ScoreProperty.SetValue(value); } }
	readonly private Property<int> _privateDeadProperty = new Property<int>();
	public Property<int> DeadProperty { get{ return this._privateDeadProperty; } }
	/// <summary>
	/// The player's deaths.
	/// </summary>
	public int Dead{ get{ return this.DeadProperty.GetValue(); } set{ this.DeadProperty.SetValue(value); } }
	readonly private Property<Color> _privateStateColorProperty = new Property<Color>();
	public Property<Color> StateColorProperty { get{ return this._privateStateColorProperty; } }
	public Color StateColor{ get{ return this.StateColorProperty.GetValue(); } set{ this.StateColorProperty.SetValue(value); } }
	readonly private Property<string> _privateBackSpriteProperty = new Property<string>();
	public Property<string> BackSpriteProperty { get{ return this._privateBackSpriteProperty; } }
	/// <summary>
	/// The name of the row's background sprite.
	/// </summary>
	public string BackSprite{ get{ return this.BackSpriteProperty.GetValue(); } set{ this.BackSpriteProperty.SetValue(value); } }
}
