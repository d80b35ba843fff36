/// <summary>
/// Shows another player's profile from a team list; the profile page and its cache are the
/// team member ones, which a GetPlayerInfo reply fills the same way.
/// </summary>
public class PlayerProfilePool : Singleton<PlayerProfilePool>
{
    public void ShowPlayerInfo(int id, string fromPage, int fromSubPage, int fromSubInnerPage)
    {
        Singleton<TeamMemberInfoPool>.inst.ShowTeamMemberInfo(id);
    }

    /// <summary>
    /// Server reply for GetPlayerInfo.
    /// </summary>
    public void UpdatePlayerInfo(object obj)
    {
        Singleton<TeamMemberInfoPool>.inst.UpdateTeamMemberInfo(obj);
    }
}
