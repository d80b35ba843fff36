/*
 * Carries one team member's profile data, mostly as plain auto-properties. Exp is write-only and
 * turns raw experience into Level and ExpProgress through ExpDataMgr. The four Task setters pass
 * their string straight to TeamMemberCareerRecordMgr under the matching game mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamMemberProfile
{
	private int level;
	private float expProgress;

	public int id { get; set; }
	public string UserAlias { get; set; }
	public string UserAvatar { get; set; }
	public string PlayerTag { get; set; }
	/// <summary>
	/// Level and ExpProgress have private setters, so assigning Exp is the only outside way to
	/// change them. The raw experience value itself is not kept.
	/// </summary>
	public int Exp
	{
		set
		{
			level = DataMgrSingleton<ExpDataMgr>.Inst.GetLevel(value);
			expProgress = DataMgrSingleton<ExpDataMgr>.Inst.CalcLevelProgress(value);
		}
	}
	public int Level
	{
		get { return level; }
		private set { level = value; }
	}
	public float ExpProgress
	{
		get { return expProgress; }
		private set { expProgress = value; }
	}
	public int VSPoint { get; set; }
	public List<string> OwnerPlanes { get; set; }
	public List<string> TestPlanes { get; set; }
	/// <summary>
	/// May be null; the page logic replaces null with an empty dictionary before counting hires.
	/// </summary>
	public Dictionary<string, int> HirePlanes { get; set; }
	public int PVP1Count { get; set; }
	public int PVP1WinCount { get; set; }
	public int PVP2Count { get; set; }
	public int PVP2WinCount { get; set; }
	public int TotleFlyTime { get; set; }
	public int PVPFlyTime { get; set; }
	public int CareerFlyTime { get; set; }
	public int CritCount { get; set; }
	public int PVP1Kill { get; set; }
	public int PVP2Kill { get; set; }
	public int BossKill { get; set; }
	public int SurvivalKill { get; set; }
	public int SurvivalMaxWave { get; set; }
	/// <summary>
	/// Write-only; each value goes straight to the record manager and is not kept in the profile.
	/// </summary>
	public string TaskBoss { set { TeamMemberCareerRecordMgr.Inst.LoadRecord (GameModes.BOSS, value); } }
	/// <summary>
	/// Like TaskBoss, these three are write-only and each loads the record for its own mode.
	/// </summary>
	public string TaskCannonOnly { set { TeamMemberCareerRecordMgr.Inst.LoadRecord (GameModes.CANNON_ONLY, value); } }
	public string TaskDuel { set { TeamMemberCareerRecordMgr.Inst.LoadRecord (GameModes.DUEL, value); } }
	public string TaskScuffle { set { TeamMemberCareerRecordMgr.Inst.LoadRecord (GameModes.SCUFFLE, value); } }
	public int TeamId { get; set; }
	public double UpdateTime { get; set; }
}
