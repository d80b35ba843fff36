/*
 * Shows either the InTeam or the NotInTeam object, depending on TeamManager.IsInTeam. The check
 * runs when the object is enabled and again on each UpdateTeam, JoinTeam or LeftTeam message, so
 * the page switches without being reopened.
 */
using UnityEngine;

public class TeamPageToggle : MonoBehaviour
{
    public GameObject InTeam;
    public GameObject NotInTeam;
    void Awake()
    {
        Messenger.AddListener("UpdateTeam", UpdateTeamPage);
        Messenger.AddListener("JoinTeam", UpdateTeamPage);
        Messenger.AddListener("LeftTeam", UpdateTeamPage);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("UpdateTeam", UpdateTeamPage);
        Messenger.RemoveListener("JoinTeam", UpdateTeamPage);
        Messenger.RemoveListener("LeftTeam", UpdateTeamPage);
    }

    void UpdateTeamPage()
    {
        // Reuses the OnEnable check so messages and enabling follow one code path.
        OnEnable();
    }

    void OnEnable()
    {
        if (Singleton<TeamManager>.inst.IsInTeam)
        {
            NGUITools.SetActive(InTeam, true);
            NGUITools.SetActive(NotInTeam, false);
        }
        else
        {
            NGUITools.SetActive(InTeam, false);
            NGUITools.SetActive(NotInTeam, true);
        }
    }
}
