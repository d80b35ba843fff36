/*
 * On enable, selects the tab named by TempData's InitLeaderboardTab entry and, for the friends
 * tab, also starts Facebook setup. Any other value leaves the tabs as they are.
 */
using UnityEngine;

public class LeaderboardTab : MonoBehaviour
{
    public UIButtonObjects topPlayers;
    public UIButtonObjects friends;
    public LeaderboardPageLogic leaderboardPageLogic;


    void OnEnable()
    {
        if (TempData.inst.Get("InitLeaderboardTab").ToString() == "TopPlayersTab")
        {
            topPlayers.OnClick();
        }
        else if (TempData.inst.Get("InitLeaderboardTab").ToString() == "FriendsTab")
        {
            friends.OnClick();
			this.leaderboardPageLogic.InitFacebook();
        }
    }
}
