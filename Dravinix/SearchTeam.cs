/*
 * Turns one team entry from a server dictionary into a flat row for team lists. The constructor
 * reads an optional Rank and builds a Team from the same dictionary, stamped with server time in
 * milliseconds. It then copies the Team's values into public fields that list pages read. CanJoin
 * defers to TeamManager, passing this row's Team.
 */
using System.Collections.Generic;
using UnityEngine;
using Dravinix;

public class SearchTeam
{
	public int Rank;

	public Team Team;

	public int TeamId;

	public string TeamName;

	public string TeamAvatar;

	public int TeamCount;

	public string TeamMemberCount;

	public int TeamRequire;

	public string TeamTag;

	public string TeamDesc;

	public int TeamPoint;

	public int SeasonPoint;

	public TeamTypeEnum TeamType;

	private bool TeamFull;

	private TeamStatusEnum Status;

	private Dictionary<int, long> BlackList = new Dictionary<int, long>();

	public Dictionary<int, TeamMember> TeamMembers;

	public SearchTeam(Dictionary<string, object> item)
	{
		if (item.ContainsKey("Rank"))
		{
			// Rank stays 0 when the key is absent; int.Parse throws if the value's text is not an
			// integer.
			Rank = int.Parse(item["Rank"].ToString());
		}

		if (Team == null)
		{
			Team = new Team(item, (long)MonoBehaviourSingleton<TimeManager>.inst.ServerTime_MS);
		}
		else
		{
			Team.UpdateTeam(item, (long)MonoBehaviourSingleton<TimeManager>.inst.ServerTime_MS);
		}

		TeamId = Team.id;
		Status = Team.Status;
		TeamName = Team.TeamName;
		TeamTag = Team.TeamTag;
		TeamDesc = Team.TeamDesc;
		TeamAvatar = Team.TeamAvatar;
		TeamCount = Team.TeamCount;
		// Shown as members over capacity, e.g. 3 members in a 5-slot team give "3/5".
		TeamMemberCount = Team.TeamMemberCount + "/" + Team.TeamCount;
		TeamFull = Team.IsFull;
		TeamRequire = Team.TeamRequire;
		SeasonPoint = Team.SeasonPoint;
		TeamType = Team.TeamType;
		BlackList = Team.BlackList;
		TeamMembers = Team.TeamMembers;
	}

	/// <summary>
	/// TeamManager.CanJoin on this row's team.
	/// </summary>
	public bool CanJoin(int id, int vspoint, out int reason, out int days)
	{
		// The out values come straight from TeamManager.CanJoin; this row only supplies its Team.
		return TeamManager.CanJoin(id, vspoint, Team, out reason, out days);
	}
}
