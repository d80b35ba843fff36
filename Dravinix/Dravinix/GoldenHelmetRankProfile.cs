/*
 * Keeps three Golden Helmet ranking lists (top players, teammates and friends), each fetched from
 * the server for the season id given by ProfileMgr.GoldenHelmetProfile. Each Request method sets
 * an in-flight flag, sends one RPC and continues on the caller's synchronization context. There
 * the matching handler clears and refills its list from the response's list of dictionaries
 * through FillPlayerInfo, then pushes the list to Helmet_RankPage if that page is shown. Top
 * players keep the server's rank order, while teammates and friends are re-sorted by rank score
 * and numbered locally. SetRankScore splits each player's rank score into helmet level and ticket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VelviVo;

namespace Dravinix
{
    public class GoldenHelmetRankProfile : IGoldenHelmetRankProfile
    {
        /// <summary>
        /// The same list instance is cleared and refilled on each successful response, so a
        /// reference returned by GetTopPlayers sees later updates.
        /// </summary>
        List<GoldenHelmetRankPlayerInfo> topPlayers;
        /// <summary>
        /// Set before the RPC is sent and cleared in its continuation, so a second call made while
        /// a request is pending returns at once.
        /// </summary>
        bool isRequestingTopPlayers = false;
        /// <summary>
        /// Becomes true once the first response has been handled, whether or not it succeeded.
        /// </summary>
        bool isInitedTopPlayer = false;
        //=========================================
        List<GoldenHelmetRankPlayerInfo> teammates;
        bool isRequestingTeammates = false;
        bool isInitedTeammates = false;
        //=========================================
        List<GoldenHelmetRankPlayerInfo> friends;
        bool isRequestingFriends = false;
        bool isInitedFriends = false;

        /// <summary>
        /// The lists start empty, so the getters return an empty list rather than null before any
        /// response arrives.
        /// </summary>
        public GoldenHelmetRankProfile()
        {
            topPlayers = new List<GoldenHelmetRankPlayerInfo>();
            teammates = new List<GoldenHelmetRankPlayerInfo>();
            friends = new List<GoldenHelmetRankPlayerInfo>();
        }

        /// <summary>
        /// Does nothing while a request is pending or when the season id is zero or negative; in
        /// that case the inited flag stays false.
        /// </summary>
        public void RequestGetTopPlayers()
        {
            try
            {
                if (isRequestingTopPlayers)
                {
                    return;
                }
                int seasonId = ProfileMgr.GoldenHelmetProfile.GetSeasonId();
                if (seasonId > 0)
                {
                    isRequestingTopPlayers = true;
                    Task<JsonRPCResult> task = Client.Request("GetGoldenHelmetTopPlayers", seasonId);
                    // FromCurrentSynchronizationContext captures the caller's context, so the
                    // handler, the page refresh and the flag updates all run on that thread rather
                    // than on a pool thread.
                    task.ContinueWith((t) =>
                    {
                        // On a failed response the list keeps its previous contents, but the flags
                        // below are still updated.
                        if (t.Result.Success)
                        {
                            HandleAfter_GetGoldenHelmetTopPlayers(t.Result["#topPlayers"] as List<object>);
                        }
                        isRequestingTopPlayers = false;
                        isInitedTopPlayer = true;
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
            catch (System.Exception ex)
            {
                // Only exceptions thrown while starting the request reach here; exceptions inside
                // the continuation stay on the task that ContinueWith returns.
                Debugger.LogError(ex.StackTrace);
            }
        }

        /// <summary>
        /// A null list still clears topPlayers and refreshes the page, which then shows an empty
        /// ranking.
        /// </summary>
        void HandleAfter_GetGoldenHelmetTopPlayers(List<object> rawDataList)
        {
            topPlayers.Clear();
            if (rawDataList != null)
            {
                foreach (object rawData in rawDataList)
                {
                    // An entry that is not a dictionary gives null here, FillPlayerInfo then
                    // leaves every field at its default, and that blank entry is still added.
                    var tmpDic = rawData as Dictionary<string, object>;
                    var playerInfo = new GoldenHelmetRankPlayerInfo();
                    FillPlayerInfo(playerInfo, tmpDic);
                    topPlayers.Add(playerInfo);
                }
                // Orders by the server's "#rank" ascending: for ranks 3 and 1 the comparer returns
                // 2, so rank 1 comes first. List.Sort is not stable, so entries with equal ranks
                // may swap.
                topPlayers.Sort((x, y) => { return x.Rank - y.Rank;});
            }

            // When the page is missing or hidden, nothing is pushed and the data waits in
            // topPlayers for GetTopPlayers.
            var page = PageMgr.GetPage("Helmet_RankPage") as Helmet_RankPage;
            if (page != null && page.Shown)
            {
                page.RefreshGlobalList(topPlayers);
            }
        }

        public bool IsInitedTopPlayer
        {
            get
            {
                return isInitedTopPlayer;
            }
        }

        public List<GoldenHelmetRankPlayerInfo> GetTopPlayers()
        {
            return topPlayers;
        }

        // 东密组玩家排行数据
        public void RequestGetTeammates()
        {
            // Same guard, season check and continuation pattern as RequestGetTopPlayers, using the
            // "GetGoldenHelmetTeammates" RPC and its "#teammates" list.
            try
            {
                if (isRequestingTeammates)
                {
                    return;
                }
                int seasonId = ProfileMgr.GoldenHelmetProfile.GetSeasonId();
                if (seasonId > 0)
                {
                    isRequestingTeammates = true;
                    Task<JsonRPCResult> task = Client.Request("GetGoldenHelmetTeammates", seasonId);
                    task.ContinueWith((t) =>
                    {
                        if (t.Result.Success)
                        {
                            HandleAfter_GetGoldenHelmetTeammates(t.Result["#teammates"] as List<object>);
                        }
                        isRequestingTeammates = false;
                        isInitedTeammates = true;
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
            catch (System.Exception ex)
            {
                Debugger.LogError(ex.StackTrace);
            }
        }

        /// <summary>
        /// Unlike top players, the server's "#rank" is discarded: the list is sorted by rank score
        /// and renumbered from its position.
        /// </summary>
        void HandleAfter_GetGoldenHelmetTeammates(List<object> tmpList)
        {
            teammates.Clear();
            if (tmpList != null)
            {
                foreach (object rawData in tmpList)
                {
                    var tmpDic = rawData as Dictionary<string, object>;
                    var playerInfo = new GoldenHelmetRankPlayerInfo();
                    FillPlayerInfo(playerInfo, tmpDic);
                    teammates.Add(playerInfo);
                }
                // Sorts by score descending, and scores less than 0.1 apart count as equal and are
                // ordered by ascending id. Example: C (30, id 9), B (20.05, id 3), A (20, id 7)
                // sort as C, B, A, with B before A because id 3 is below 7.
                teammates.Sort((x, y) =>
                {
                    if (Math.Abs(x.RankScore - y.RankScore) < 0.1)
                    {
                        return x.id - y.id;
                    }
                    return y.RankScore > x.RankScore ? 1 : -1;
                });
                // Gives the sorted positions ranks 1 to n, so the earlier example becomes C = 1, B
                // = 2, A = 3.
                for (int i = 0; i < teammates.Count; ++i)
                {
                    teammates[i].Rank = i + 1;
                }
            }

            var page = PageMgr.GetPage("Helmet_RankPage") as Helmet_RankPage;
            if (page != null && page.Shown)
            {
                page.RefreshTeamList(teammates);
            }
        }

        public bool IsInitedTeammates
        {
            get
            {
                return isInitedTeammates;
            }
        }

        /// <summary>
        /// Returns the live list, which each later teammates response clears and refills.
        /// </summary>
        public List<GoldenHelmetRankPlayerInfo> GetTeamates()
        {
            return teammates;
        }

        // 好友排行数据
        public void RequestGetFriends()
        {
            // Same pattern again, with the "GetGoldenHelmetFriends" RPC and its "#friends" list.
            try
            {
                if (isRequestingFriends)
                {
                    return;
                }
                int seasonId = ProfileMgr.GoldenHelmetProfile.GetSeasonId();
                if (seasonId > 0)
                {
                    isRequestingFriends = true;
                    Task<JsonRPCResult> task = Client.Request("GetGoldenHelmetFriends", seasonId);
                    task.ContinueWith((t) =>
                    {
                        if (t.Result.Success)
                        {
                            HandleAfter_GetGoldenHelmetFriends(t.Result["#friends"] as List<object>);
                        }
                        isRequestingFriends = false;
                        isInitedFriends = true;
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                }
            }
            catch (System.Exception ex)
            {
                Debugger.LogError(ex.StackTrace);
            }
        }

        void HandleAfter_GetGoldenHelmetFriends(List<object> tmpList)
        {
            friends.Clear();
            if (tmpList != null)
            {
                foreach (object rawData in tmpList)
                {
                    var tmpDic = rawData as Dictionary<string, object>;
                    var playerInfo = new GoldenHelmetRankPlayerInfo();
                    FillPlayerInfo(playerInfo, tmpDic);
                    friends.Add(playerInfo);
                }
            }
            // Sits outside the null check, so with a null response it runs on the empty list and
            // changes nothing.
            friends.Sort((x, y) =>
            {
                if (Math.Abs(x.RankScore - y.RankScore) < 0.1)
                {
                    return x.id - y.id;
                }
                return y.RankScore > x.RankScore ? 1 : -1;
            });
            for (int i = 0; i < friends.Count; ++i)
            {
                friends[i].Rank = i + 1;
            }

            var page = PageMgr.GetPage("Helmet_RankPage") as Helmet_RankPage;
            if (page != null && page.Shown)
            {
                page.RefreshFriendList(friends);
            }
        }
        /// <summary>
        /// A null dictionary leaves playerInfo untouched. Otherwise each missing key falls back to
        /// 0 or an empty string, the avatar is read from the "UserAvatar" key, and "#rkSc" is
        /// passed through SetRankScore.
        /// </summary>
        void FillPlayerInfo(GoldenHelmetRankPlayerInfo playerInfo, Dictionary<string, object> tmpDic)
        {
            if (tmpDic != null)
            {
                playerInfo.id = DataUtil.TryGetInt(tmpDic, "id", 0);
                playerInfo.UserAlias = DataUtil.TryGetString(tmpDic, "UserAlias", string.Empty);
                playerInfo.Avatar = DataUtil.TryGetString(tmpDic, "UserAvatar", string.Empty);
                playerInfo.Rank = DataUtil.TryGetInt(tmpDic, "#rank", 0);
                playerInfo.Exp = DataUtil.TryGetInt(tmpDic, "Exp", 0);
                playerInfo.SetRankScore(DataUtil.TryGetDouble(tmpDic, "#rkSc", 0));
            }
        }

        public bool IsInitedFriends
        {
            get
            {
                return isInitedFriends;
            }
        }

        public List<GoldenHelmetRankPlayerInfo> GetFriends()
        {
            return friends;
        }
    }

    public class GoldenHelmetRankPlayerInfo : PlayerBriefInfo
    {
        /// <summary>
        /// For top players this holds the server's "#rank"; for teammates and friends the handlers
        /// overwrite it with the local sort position.
        /// </summary>
        public int Rank;

        public double RankScore;

        int _helmetLevel;
        public int HelmetLevel
        {
            get
            {
                return _helmetLevel;
            }
            set
            {
                _helmetLevel = value;
            }
        }

        int _ticket;
        public int Ticket
        {
            get
            {
                return _ticket;
            }
            set
            {
                _ticket = value;
            }
        }

        /// <summary>
        /// Keeps the full score for sorting and reads level and ticket only from the part at or
        /// above 1e10. Example: 345e10 gives tmp 345, so HelmetLevel is 34 and Ticket is 5. A score
        /// of 5e10 gives tmp 5, so HelmetLevel is Max(1, 0) = 1 and Ticket is 5.
        /// </summary>
        public void SetRankScore(double rankScore)
        {
            RankScore = rankScore;
            var tmp = (int)(rankScore / 10000000000);
            HelmetLevel = UnityEngine.Mathf.Max(1, (int)(tmp / 10f));
            Ticket = tmp % 10;
        }
    }
}
