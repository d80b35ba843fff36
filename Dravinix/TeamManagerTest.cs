/*
 * Provides Unity editor context-menu entries that call TeamManager request methods using values
 * set in the inspector, so the team flow can be exercised by hand.
 */
using UnityEngine;
using Dravinix;

public class TeamManagerTest : MonoBehaviour {
    /// <summary>
    /// Title passed to ChangeTitle through the enum overload.
    /// </summary>
    public TeamTitleEnum teamTitle;
    
    /// <summary>
    /// Target team for JoinTeam. The receivedId below is the member targeted by the title change,
    /// kick and join-approval entries.
    /// </summary>
    public int teamId = 8;
    public int receivedId = 3;

    [ContextMenu("CreateTeam")]
    void CreateTeam()
    {
        Singleton<TeamManager>.inst.CreateTeam("ABC", "1", TeamTypeEnum.TeamType_Allow, 0, "ABCDEFG");
    }

    [ContextMenu("JoinTeam")]
    void JoinTeam()
    {
        Singleton<TeamManager>.inst.RequestJoinTeam(teamId, "request join team");
    }

    [ContextMenu("ChangeTitle")]
    void ChangeTitle()
    {
        Singleton<TeamManager>.inst.ChangeTitle(receivedId, teamTitle);
    }

    [ContextMenu("KickOutPlay")]
    void KickOutPlay()
    {
        // Sends an empty alias.
        Singleton<TeamManager>.inst.KickoutPlayer(receivedId, string.Empty);
    }

    [ContextMenu("LeftTeam")]
    void LeftTeam()
    {
        Singleton<TeamManager>.inst.LeftTeam();
    }

    [ContextMenu("HandleRequestJoinTeam")]
    void HandleRequestJoinTeam()
    {
        Singleton<TeamManager>.inst.HandleRequestJoinTeam(true, receivedId, string.Empty);
    }

    [ContextMenu("UpgradeTeam")]
    void UpgradeTeam()
    {
        Singleton<TeamManager>.inst.UpdateTeamScale();
    }

    /// <summary>
    /// Logs the current state. When not in a team these read false, empty strings and TITLE_NULL.
    /// </summary>
    [ContextMenu("GetTeamInfo")]
    void GetTeamInfo()
    {
        Debug.Log(Singleton<TeamManager>.inst.IsInTeam);
        Debug.Log(Singleton<TeamManager>.inst.TeamName);
        Debug.Log(Singleton<TeamManager>.inst.TeamTag);
        Debug.Log(Singleton<TeamManager>.inst.TeamTitle);
    }
}
