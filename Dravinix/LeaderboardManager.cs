/*
 * Caches leaderboard lists received as parsed dictionaries and republishes them through Messenger
 * broadcasts. The Get methods either send a request through Client or, while the last request is
 * still inside its 60-second interval, rebroadcast the cached data at once. The Update methods are
 * the receiving side: they parse replies into Leaderboard items, sort them through CompareRank and
 * broadcast under the same event names the Get methods use. Listeners therefore get the same event
 * whether data came from the cache or the server.
 */
using System.Collections.Generic;

public class LeaderboardManager : Singleton<LeaderboardManager>
{
    int myRank;
    List<Leaderboard> cachedTopPlayers = new List<Leaderboard>();
    
    List<Leaderboard> cachedSeasonTopPlayers = new List<Leaderboard>();
    List<Leaderboard> cachedSeasonRelatePlayers = new List<Leaderboard>();

    /// <summary>
    /// Unlike the other caches this one is appended to rather than replaced, and any entry in it
    /// counts as loaded for GetLastTopSeasonPlayersLeaderbaord.
    /// </summary>
    List<Leaderboard> cachedLastSeasonRelatePlayers = new List<Leaderboard>(3);
    /// <summary>
    /// Starting at -120 lets the first call pass the throttle even at startup: -120 + 60 = -60,
    /// below any realtimeSinceStartup.
    /// </summary>
    float lastGetTopPlayersLeaderboardTime = -120;
    float getTopPlayersLeaderboardInterval = 60f;

    float lastGetTopSeaonPlayersLeaderboardTime = -120f;
    float getTopSeasonPlayersLeaderboardInterval = 60f;


    List<Leaderboard> friendPlayers = new List<Leaderboard>(10);
    float lastGetFriendsLeaderboardTime = -120f;
    float getFriendsLeaderboardInterval = 60f;

    /// <summary>
    /// Id, UserAlias, VSPoint, Exp and Rank are required: a missing key or a non-numeric value
    /// throws. TeamId is optional and left unchanged when absent. The ref parameter writes straight
    /// into the caller's variable.
    /// </summary>
    void ParseLeaderboardItemData(ref Leaderboard item, Dictionary<string, object> tempDict)
    {
        item.id = int.Parse(tempDict["id"].ToString());
        item.userAlias = tempDict["UserAlias"].ToString();
        item.vspoint = int.Parse(tempDict["VSPoint"].ToString());
        item.exp = int.Parse(tempDict["Exp"].ToString());
        item.rank = int.Parse(tempDict["Rank"].ToString());
        if(tempDict.ContainsKey("TeamId"))
        {
            item.teamId = int.Parse(   tempDict["TeamId"].ToString());
        }
    }

    public void UpdateLeaderboard(Dictionary<string, object> dict)
    {
        if(dict.ContainsKey("TopPlayers"))
        {
            // A new list is filled and only then swapped in, so a parse failure part way leaves
            // the previous cache in place.
            List<Leaderboard> tempTopPlayers = new List<Leaderboard>(100);
            List<object> arrayList = dict["TopPlayers"] as List<object>;
            for (int i=0;i<arrayList.Count;i++)
            {
                Dictionary<string, object> tempDict = arrayList[i] as Dictionary<string, object>;
                Leaderboard item = new Leaderboard();
                ParseLeaderboardItemData(ref item, tempDict);
                tempTopPlayers.Add(item);
                // Sorting runs after every add, so the list is re-sorted as it grows.
                Sort.QuikSort(tempTopPlayers, CompareRank);
            }
            cachedTopPlayers = tempTopPlayers;
        }
        // MyRank is read independently of TopPlayers; without it the previous rank is broadcast.
        if(dict.ContainsKey("MyRank"))
        {
            myRank = int.Parse(dict["MyRank"].ToString());
        }
		// Broadcast happens even when neither key was present, carrying the previous cache.
		Messenger<List<Leaderboard>, int>.Broadcast("UpdateLeaderboard", cachedTopPlayers, myRank);
    }

    /// <summary>
    /// Each call appends, so a second reply would add its players to those already held and re-sort
    /// them together.
    /// </summary>
    public void UpdateLastSeasonLeaderboard(List<object> list)
    {
        for(int i=0;i<list.Count;i++)
        {
            Dictionary<string, object> tempDict = list[i] as Dictionary<string, object>;
             Leaderboard item = new Leaderboard();
            ParseLeaderboardItemData(ref item, tempDict);
            cachedLastSeasonRelatePlayers.Add(item);
            Sort.QuikSort(cachedLastSeasonRelatePlayers, CompareRank);
        }
		Messenger<List<Leaderboard>>.Broadcast("UpdateLastSeasonLeaderboard", cachedLastSeasonRelatePlayers);
    }

    public void UpdateSeasonLeaderboard(Dictionary<string, object> dict)
    {
       if(dict.ContainsKey("TopPlayers"))
        {
            List<Leaderboard> tempTopPlayers = new List<Leaderboard>(200);
            List<object> arrayList = dict["TopPlayers"] as List<object>;
            for (int i=0;i<arrayList.Count;i++)
            {
                Dictionary<string, object> tempDict = arrayList[i] as Dictionary<string, object>;
                Leaderboard item = new Leaderboard();
                ParseLeaderboardItemData(ref item, tempDict);
                tempTopPlayers.Add(item);
                Sort.QuikSort(tempTopPlayers, CompareRank);
            }
            cachedSeasonTopPlayers = tempTopPlayers;
        }
        if(dict.ContainsKey("RelatePlayers"))
        {
            // Players near the user's own season position, replaced as a whole like the top list.
            List<Leaderboard> tempRelatePlayers = new List<Leaderboard>(5);
            List<object> arrayList = dict["RelatePlayers"] as List<object>;
            for(int i=0;i<arrayList.Count;i++)
            {
                Dictionary<string, object> tempDict = arrayList[i] as Dictionary<string, object>;
                Leaderboard item = new Leaderboard();
                ParseLeaderboardItemData(ref item, tempDict);
                tempRelatePlayers.Add(item);
                Sort.QuikSort(tempRelatePlayers, CompareRank);
            }
            cachedSeasonRelatePlayers = tempRelatePlayers;
        }
		// Sent on every call, with whichever of the two lists were not in the reply left as they
		// were.
		Messenger<List<Leaderboard>, List<Leaderboard>>.Broadcast("UpdateSeasonLeaderboard", cachedSeasonTopPlayers, cachedSeasonRelatePlayers);
        
    }

    public void UpdateLeaderboardFriend(Dictionary<string, object> dict)
    {
        // Without FriendPlayers nothing is cleared and nothing is broadcast.
        if(dict.ContainsKey("FriendPlayers"))
        {
            friendPlayers.Clear();
            List<object> arrayList = dict["FriendPlayers"] as List<object>;
            for(int i=0;i<arrayList.Count;i++)
            {
                Dictionary<string, object> tempDict = arrayList[i] as Dictionary<string, object>;
                Leaderboard item = new Leaderboard();
                ParseLeaderboardItemData(ref item, tempDict);
                friendPlayers.Add(item);
            }
            // Sorted once after all friends are added, unlike the other lists.
            Sort.QuikSort(friendPlayers, CompareRank);
            // Server ranks are replaced by 1-based positions in the sorted list, so with three
            // friends the entries get ranks 1, 2 and 3 regardless of their global ranks.
            for(int i=0;i<friendPlayers.Count;i++)
            {
                Leaderboard item = friendPlayers[i];
                item.rank = i+1;
                friendPlayers[i] = item;
            }
			Messenger<List<Leaderboard>>.Broadcast("UpdateLeaderboardFriend", friendPlayers);
        }
        
    }

    /// <summary>
    /// True only when l1's rank is numerically greater than l2's; equal ranks give false.
    /// </summary>
    bool CompareRank(Leaderboard l1, Leaderboard l2)
    {
        if (l2.rank < l1.rank)
            return true;
        return false;
    }

    public void GetTopPlayersLeaderboard()
    {
        // With a 60-second interval, a call at 30 s after a request at 10 s fails the test (10 +
        // 60 = 70 is not below 30) and rebroadcasts the cache instead.
        if(lastGetTopPlayersLeaderboardTime + getTopPlayersLeaderboardInterval < UnityEngine.Time.realtimeSinceStartup)
        {
            lastGetTopPlayersLeaderboardTime = UnityEngine.Time.realtimeSinceStartup;
            MonoSingleton<Client>.inst.RequestWithoutMask("GetTopPlayersLeaderboard");
        }
        else
        {
			Messenger<List<Leaderboard>, int>.Broadcast("UpdateLeaderboard", cachedTopPlayers, myRank);
        }
    }

    public void GetTopSeasonPlayersLeaderboard()
    {
        if (lastGetTopSeaonPlayersLeaderboardTime + getTopSeasonPlayersLeaderboardInterval < UnityEngine.Time.realtimeSinceStartup)
        {
            lastGetTopSeaonPlayersLeaderboardTime = UnityEngine.Time.realtimeSinceStartup;
            MonoSingleton<Client>.inst.RequestWithoutMask("GetTopSeasonPlayersLeaderboard");
        }
        else
        {
			Messenger<List<Leaderboard>, List<Leaderboard>>.Broadcast("UpdateSeasonLeaderboard", cachedSeasonTopPlayers, cachedSeasonRelatePlayers);
        }
    }

    /// <summary>
    /// No time throttle here: a request is sent on every call until a reply has put at least one
    /// entry in the cache.
    /// </summary>
    public void GetLastTopSeasonPlayersLeaderbaord()
    {
        if (cachedLastSeasonRelatePlayers.Count > 0)
        {
			Messenger<List<Leaderboard>>.Broadcast("UpdateLastSeasonLeaderboard", cachedLastSeasonRelatePlayers);
        }
        else
        {
            MonoSingleton<Client>.inst.RequestWithoutMask("GetLastTopSeasonPlayersLeaderboard");
        }
    }

    public void GetFriendsLeaderboard(List<string> ids)
    {
        // An empty id list does nothing, not even a cached broadcast.
        if (ids.Count > 0 && lastGetFriendsLeaderboardTime + getFriendsLeaderboardInterval < UnityEngine.Time.realtimeSinceStartup)
        {
            lastGetFriendsLeaderboardTime = UnityEngine.Time.realtimeSinceStartup;
            MonoSingleton<Client>.inst.RequestWithoutMask("GetFriendsLeaderboard", ids);
        }
        else if (ids.Count > 0)
        {
			Messenger<List<Leaderboard>>.Broadcast("UpdateLeaderboardFriend", friendPlayers);
        }
    }

    /// <summary>
    /// Facebook sign-in and sign-out of the older leaderboard page, through the friend leaderboard's
    /// connect (which also asks for the friends' ranks).
    /// </summary>
    public void FaceBookLogin()
    {
        new FriendLeaderboardModel().ConnectFB();
    }

    public void FaceBookLogout()
    {
        new FriendLeaderboardModel().DisconnectFB();
    }
}
