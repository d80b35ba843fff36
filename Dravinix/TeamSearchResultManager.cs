/*
 * Turns server team lists into SearchTeam rows for two screens. UpdateSearchTeamResult keeps every
 * dictionary entry of "Teams", while UpdateCanJoinedTeamsResult keeps only teams that
 * TeamManager.CanJoin accepts for the local player. Each then broadcasts its list.
 * GetCanJoinedTeams sends its request at most once per 60 seconds of real time, and the first call
 * always goes out.
 */
using System.Collections.Generic;
using UnityEngine;

public class TeamSearchResultManager : Singleton<TeamSearchResultManager>
{
	public List<SearchTeam> CanJoinedTeamList = new List<SearchTeam>();

	public List<SearchTeam> SearchTeamList = new List<SearchTeam>();

	private float lastGetCanJoinedTeamsTime = -120f;
	private float getCanJoinedTeamsInterval = 60f;

	public void UpdateSearchTeamResult(object obj)
	{
		Dictionary<string, object> dict = obj as Dictionary<string, object>;

		// Input without a "Teams" key leaves the list as it was and broadcasts nothing;
		// non-dictionary entries are skipped.
		if (dict != null && dict.ContainsKey("Teams"))
		{
			List<object> list = dict["Teams"] as List<object>;
			SearchTeamList.Clear();

			for (int i = 0; i < list.Count; i++)
			{
				Dictionary<string, object> teamDict = list[i] as Dictionary<string, object>;

				if (teamDict != null)
				{
					SearchTeam team = new SearchTeam(teamDict);
					SearchTeamList.Add(team);
				}
			}
			Messenger<List<SearchTeam>>.Broadcast("UpdateSearchTeamResult", SearchTeamList);
		}
	}

	public void UpdateCanJoinedTeamsResult(object obj)
	{
		Dictionary<string, object> dict = obj as Dictionary<string, object>;

		if (dict != null && dict.ContainsKey("Teams"))
		{
			List<object> list = dict["Teams"] as List<object>;
			CanJoinedTeamList.Clear();

			for (int i = 0; i < list.Count; i++)
			{
				Dictionary<string, object> teamDict = list[i] as Dictionary<string, object>;

				if (teamDict != null)
				{
					SearchTeam team = new SearchTeam(teamDict);
					// CanJoin's out values are not used here; only its result decides membership.
					// The points passed are SeasonVSPoint, or VSPoint when SeasonVSPoint is
					// negative, e.g. -1 and 1200 give 1200.
					int teamPower, vipLevel;

					//如果队伍最低加入积分比自己低，并且自己没有被踢，那么自己可以加入。
					if (TeamManager.CanJoin(UserProfile.inst.id,
						(UserProfile.inst.SeasonVSPoint < 0 ? UserProfile.inst.VSPoint : UserProfile.inst.SeasonVSPoint),
						team.Team, out teamPower, out vipLevel))
					{
						CanJoinedTeamList.Add(team);
					}
				}
			}
			Messenger<List<SearchTeam>>.Broadcast("UpdateCanJoinedTeamsResult", CanJoinedTeamList);
		}
	}

	public void GetCanJoinedTeams()
	{
		// Inside the interval nothing is sent or broadcast, so listeners keep the last
		// CanJoinedTeamList.
		if (lastGetCanJoinedTeamsTime + getCanJoinedTeamsInterval < Time.realtimeSinceStartup)
		{
			lastGetCanJoinedTeamsTime = Time.realtimeSinceStartup;
			MonoSingleton<Client>.inst.RequestWithoutMask("GetCanJoinedTeams");
		}
	}
}
