using System;
using System.Collections.Generic;
using Dravinix;

/// <summary>
/// A team as the team search and TeamManager know it: the team profile's data, updated from the
/// same server dictionaries, plus its status and season standing, which the server sends under
/// these property names.
/// </summary>
public class Team : TeamProfile
{
    public Team(Dictionary<string, object> dict, long updateTime)
    {
        UpdateTeam(dict, updateTime);
    }

    public TeamStatusEnum Status { get; private set; }
    public int SeasonPoint { get; private set; }
    public int SeasonTime { get; private set; }

    public bool IsFull
    {
        get { return TeamMemberCount >= TeamCount; }
    }

    public void UpdateTeam(Dictionary<string, object> dict, long updateTime)
    {
        LoadTeam(dict, updateTime);
        if (dict.ContainsKey("Status"))
            Status = (TeamStatusEnum)Convert.ToInt32(dict["Status"]);
        if (dict.ContainsKey("SeasonPoint"))
            SeasonPoint = Convert.ToInt32(dict["SeasonPoint"]);
        if (dict.ContainsKey("SeasonTime"))
            SeasonTime = Convert.ToInt32(dict["SeasonTime"]);
    }
}
