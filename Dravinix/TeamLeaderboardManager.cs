/*
 * Caches the top team leaderboard as SearchTeam rows and broadcasts it as "UpdateTeamLeaderboard".
 * GetTopTeamsLeaderboard asks the server at most once per 60 seconds of real time and otherwise
 * re-broadcasts the cache. UpdateLeaderboard rebuilds the cache from a "TopTeams" list and orders
 * it with CompareRank.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamLeaderboardManager : Singleton<TeamLeaderboardManager>
{
	public List<SearchTeam> topTeams = new List<SearchTeam>(50);

	/// <summary>
	/// Starting at -120 makes the first call always send: -120 + 60 = -60 is below any
	/// realtimeSinceStartup.
	/// </summary>
	private float lastGetTopTeamsLeaderboardTime = -120f;
	private float getTopTeamsLeaderboardInterval = 60f;

	public void UpdateLeaderboard(Dictionary<string, object> dict)
	{
		if (dict.ContainsKey("TopTeams"))
		{
			topTeams.Clear();
			List<object> list = dict["TopTeams"] as List<object>;

			for (int i = 0; i < list.Count; i++)
			{
				Dictionary<string, object> teamDict = list[i] as Dictionary<string, object>;
				SearchTeam team = new SearchTeam(teamDict);
				topTeams.Add(team);

				Utils.BubbleSort<SearchTeam>(topTeams, CompareRank);
			}
		}	

		// Broadcast even when "TopTeams" is absent, in which case listeners get the previous list
		// unchanged.
		Messenger<List<SearchTeam>>.Broadcast("UpdateTeamLeaderboard", topTeams);
	}

	bool CompareRank(SearchTeam l1, SearchTeam l2)
	{
		// True when l1.Rank >= l2.Rank: ranks 3 and 1 give true, 1 and 3 give false, equal ranks
		// give true.
		if (l1.Rank < l2.Rank)
		{
			return false;
		}

		return true;
	}

	public void GetTopTeamsLeaderboard()
	{
		if (lastGetTopTeamsLeaderboardTime + getTopTeamsLeaderboardInterval < Time.realtimeSinceStartup)
		{
			lastGetTopTeamsLeaderboardTime = Time.realtimeSinceStartup;
			MonoSingleton<Client>.inst.RequestWithoutMask("GetTopTeamsLeaderboard");
		}
		else
		{
			Messenger<List<SearchTeam>>.Broadcast("UpdateTeamLeaderboard", topTeams);
		}
	}
}
