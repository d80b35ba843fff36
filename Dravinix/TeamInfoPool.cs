using System.Collections.Generic;

/// <summary>
/// Caches other teams by id for the team page; a team seen in the last few minutes is shown
/// without asking the server again.
/// </summary>
public class TeamInfoPool : Singleton<TeamInfoPool>
{
    /// <summary>
    /// Cache lifetime in server-time units, as TeamMemberInfoPool keeps its profiles.
    /// </summary>
    public const int updateInterval = TeamMemberInfoPool.updateInterval;

    private readonly Dictionary<int, Team> teams = new Dictionary<int, Team>();
    private readonly Dictionary<int, double> updateTimes = new Dictionary<int, double>();
    private string fromPage;

    /// <summary>
    /// fromPage names the page that asked, so the team page knows whether to offer a way back.
    /// </summary>
    public void ShowTeamInfo(int teamId, string fromPage, int fromSubPage, int fromSubInnerPage)
    {
        this.fromPage = fromPage;
        double updateTime;
        if (teams.ContainsKey(teamId) && updateTimes.TryGetValue(teamId, out updateTime) && updateTime + updateInterval > TimeManager.Inst.ServerTime)
        {
            ShowTeam(teams[teamId]);
            return;
        }
        MonoSingleton<Client>.inst.Request("GetTeamInfo", new object[] { teamId });
    }

    /// <summary>
    /// Server reply for GetTeamInfo; ignored unless it is a dictionary carrying "id".
    /// </summary>
    public void UpdateTeamInfo(object obj)
    {
        var resp = obj as Dictionary<string, object>;
        if (resp == null || !resp.ContainsKey("id"))
            return;
        int id = int.Parse(resp["id"].ToString());
        long now = (long)MonoBehaviourSingleton<TimeManager>.inst.ServerTime_MS;
        Team team;
        if (teams.TryGetValue(id, out team))
            team.UpdateTeam(resp, now);
        else
            teams[id] = team = new Team(resp, now);
        updateTimes[id] = TimeManager.Inst.ServerTime;
        ShowTeam(team);
    }

    private void ShowTeam(Team team)
    {
        MonoSingleton<PageController>.inst.ShowPopPage("RoomListAndChatPage",
            iTween.Hash("SubPage", (int)SubPageEnum.Team, "Team", team, "FromPage", fromPage));
    }
}
