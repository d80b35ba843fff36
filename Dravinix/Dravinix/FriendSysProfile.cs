/*
 * Keeps the client's copy of the friend system's lists: friends, sent and received applications,
 * blacklist, recommendations, search results and recent matches. Server data reaches it through
 * LoadProfile or through RPC replies, and each list is cleared and refilled in place before a
 * Messenger event is broadcast. The request methods check the local lists first, then call
 * Client.Request. Some of them attach continuations that run on the caller's synchronization
 * context, so they can show tips or refill lists from UI code. aliasForTips is shared state:
 * RecordAliasForTips must set it before a blacklist add or remove, and the reply uses it up.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using VelviVo;

namespace Dravinix
{
    public class FriendSysProfile : IFriendSysProfile
    {
        /// <summary>
        /// Codes carried in the "#friendOpError" entry; HandleOpResponseError shows a warning tip
        /// for code 2 and takes no action for code 1.
        /// </summary>
        private const int OpErrorCode_MaxFriendCnt = 1;
        private const int OpErrorCode_OtherMaxFriendCnt = 2;

        /// <summary>
        /// Set once and never reset, so TryFirstRequestRecommend requests recommendations at most
        /// once per instance.
        /// </summary>
        private bool triedFirstRequestRecommend = false;
        /// <summary>
        /// After a blacklist reply shows a tip, the field is reset to empty, so each recorded alias
        /// produces at most one tip.
        /// </summary>
        private string aliasForTips;// 这个字段用于在返回的时候 弹出tips 给用户一个操作成功的提示 至于为什么不能用传递参数 主要是改当前代码的时候 不想动过多的成熟代码        

        /// <summary>
        /// Each list is created once in the constructor and is only cleared and refilled
        /// afterwards, so references handed out by the getters stay current.
        /// </summary>
        private List<PlayerFriendInfo> othersApplyList;
        private List<PlayerFriendInfo> myApplyList;
        private List<PlayerFriendInfo> friendList;
        private List<PlayerFriendInfo> blackList;
        private List<PlayerFriendInfo> recommendList;
        private List<PlayerFriendInfo> searchResultList;
        private List<PlayerFriendInfo> recentMatchList;
        /// <summary>
        /// Works like triedFirstRequestRecommend, but this file never reads the recent-match reply;
        /// recentMatchList changes only when LoadProfile receives "#recentMatchList".
        /// </summary>
        private bool triedFirstRequestRecentMatchList;

        /// <summary>
        /// Allocating every list up front lets the getters and lookups work, returning empty
        /// results, before any server data has arrived.
        /// </summary>
        public FriendSysProfile()
        {
            othersApplyList = new List<PlayerFriendInfo>();
            myApplyList = new List<PlayerFriendInfo>();
            friendList = new List<PlayerFriendInfo>();
            blackList = new List<PlayerFriendInfo>();
            recommendList = new List<PlayerFriendInfo>();
            searchResultList = new List<PlayerFriendInfo>();
            recentMatchList = new List<PlayerFriendInfo>();
        }

        /// <summary>
        /// Every key is optional, and only the lists that are present get replaced. For example, a
        /// dict holding only "#blackList" refills blackList, broadcasts "FriendBlackUpdate" and
        /// leaves the other lists as they were. The lists are loaded before any op error is
        /// handled.
        /// </summary>
        public void LoadProfile(IDictionary<string,object> dict)
        {
            try
            {
                if(dict.ContainsKey("#friendList"))
                {
                    LoadDataFromList(friendList, dict["#friendList"]);
                    Messenger.Broadcast("FriendMyListUpdate");
                }

                if (dict.ContainsKey("#myApplyList"))
                {
                    LoadDataFromList(myApplyList, dict["#myApplyList"]);
                    Messenger.Broadcast("FriendMyApplyListUpdate");
                }

                if (dict.ContainsKey("#othersApplyList"))
                {
                    LoadDataFromList(othersApplyList, dict["#othersApplyList"]);
                    Messenger.Broadcast("FriendOthersApplyListUpdate");
                }

                if (dict.ContainsKey("#blackList"))
                {
                    LoadDataFromList(blackList, dict["#blackList"]);
                    Messenger.Broadcast("FriendBlackUpdate");
                }

                if (dict.ContainsKey("#recentMatchList"))
                {
                    LoadDataFromList(recentMatchList, dict["#recentMatchList"]);
                    Messenger.Broadcast("FriendMatchUpdate");
                }

                // The value goes through ToString and int.TryParse, so both a boxed number and a
                // numeric string such as "2" reach HandleOpResponseError. Text that does not parse
                // is ignored without any message.
                if (dict.ContainsKey("#friendOpError"))
                {
                    int errorCode = 0;
                    string errorText = dict["#friendOpError"].ToString();
                    if (int.TryParse(errorText, out errorCode))
                    {
                        HandleOpResponseError(errorCode);
                    }
                }
                
            }
            catch(System.Exception e)
            {
                // Any exception ends the load at that point, so lists handled earlier keep their
                // new contents and later keys are skipped.
                UnityEngine.Debug.LogError("好友系统数据导入错误!");
                UnityEngine.Debug.LogError(e.StackTrace);
            }
        }

        /// <summary>
        /// Codes other than the two constants do nothing.
        /// </summary>
        private void HandleOpResponseError(int errorCode)
        {
            switch (errorCode)
            {
                case OpErrorCode_MaxFriendCnt:
                    {
                        break;                        
                    }
                case OpErrorCode_OtherMaxFriendCnt:
                    {
                        MonoSingleton<TipsMar>.Inst.Create("OtherFriendsListAlreadyFull", TipsType.Warning);
                        break;
                    }
            }
        }

        /// <summary>
        /// 请求好友
        /// </summary>
        /// <param name="otherPlayerId"></param>
        public void ApplyForFriend(int otherPlayerId)
        {
            // Unlocking is checked before anything else, so a locked player gets the warning even
            // for someone who is already a friend.
            if(!GameFuncMgr.IsFriendUnlocked)
            {
                MonoSingleton<TipsMar>.Inst.Create("FriendLocked", TipsType.Warning);
                return;
            }
            // Applying to an existing friend returns without a tip or a request.
            if(IsFriend(otherPlayerId))
            {
                return;
            }
            // An application that is already pending shows the same tip as a successful send, and
            // no second request goes out.
            if(IsMeApplyFriend(otherPlayerId))
            {                
                MonoSingleton<TipsMar>.Inst.Create("ApplicationAlreadySent", TipsType.Common);
                return ;
            }            
            // FromCurrentSynchronizationContext makes the continuation run on the calling context,
            // so the tip is created there. The caller must have a current synchronization context,
            // or the scheduler cannot be built.
            Client.Request("ApplyForFriend", otherPlayerId).ContinueWith((Task<JsonRPCResult> task) =>
            {
                if (task.Result.Success)
                {                    
                    MonoSingleton<TipsMar>.Inst.Create("ApplicationAlreadySent", TipsType.Common);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// 请求批量添加好友
        /// </summary>
        /// <param name="otherPlayerIdList"></param>
        public void ApplyForFriendBatch(List<int> otherPlayerIdList)
        {
            if (!GameFuncMgr.IsFriendUnlocked)
            {
                MonoSingleton<TipsMar>.Inst.Create("FriendLocked", TipsType.Warning);
                return;
            }
            // Ids that are already friends or already applied to are dropped. For example, with
            // input [3, 7, 9], where 3 is a friend and 7 has a pending application, only [9] is
            // sent. Repeated ids in the input are not collapsed.
            List<int> otherTobeSendFriendReqList = new List<int>();
            foreach (int otherPlayerId in otherPlayerIdList)
            {
                if (IsFriend(otherPlayerId))
                {
                    continue;
                }
                if (IsMeApplyFriend(otherPlayerId))
                {
                    continue;
                }
                otherTobeSendFriendReqList.Add(otherPlayerId);
            }

            // If every id was filtered out, no request is sent and no tip is shown.
            if(otherTobeSendFriendReqList.Count > 0)
            {
                // The id list is sent as one JSON text argument, for example "[9]", not as
                // separate parameters.
                Client.Request("ApplyForFriendBatch", MiniJSON.Json.Serialize(otherTobeSendFriendReqList)).ContinueWith((Task<JsonRPCResult> task) =>
                {
                    if (task.Result.Success)
                    {
                        MonoSingleton<TipsMar>.Inst.Create("ApplicationAlreadySent", TipsType.Common);
                        // The page may not be open, so the callback runs only when GetPage returns
                        // a Friend_Add.
                        var addFriendPage = PageMgr.GetPage("Friend_Add") as Friend_Add;
                        if (addFriendPage != null)
                        {
                            addFriendPage.OnAddBatchSuccess();
                        }
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            
        }


        /// <summary>
        /// 同意/拒绝 某人的好友请求
        /// </summary>
        /// <param name="otherPlayerId"></param>
        /// <param name="op">处理好友请求 1:接受 2:拒绝</param>
        public void HandleFriendApply(int otherPlayerId, int op)
        {
            // Only accepting (op 1) is blocked, and only when the local friend list has 20 or more
            // entries. Rejecting, or any other op value, is sent without a check. The reply is not
            // awaited here.
            if(op == 1 && GetFriendList().Count >= 20)
            {            
                MonoSingleton<TipsMar>.Inst.Create("YourFriendsListAlreadyFull", TipsType.Warning);
                return;
            }
            Client.Request("HandleFriendApply", otherPlayerId, op);
        }

        /// <summary>
        /// 解除好友关系
        /// </summary>
        /// <param name="friendId"></param>
        public void DissolveFriend(int friendId)
        {
            // The request is sent only when the local friend list contains this id.
            if(IsFriend(friendId))
            {
                Client.Request("DissolveFriend", friendId);
            }
        }

        /// <summary>
        /// 获得好友列表
        /// </summary>
        /// <returns></returns>
        public List<PlayerFriendInfo> GetFriendList()
        {
            return friendList;
        }

        /// <summary>
        /// This is a linear scan by id over the cached friend list, so the result is only as
        /// current as the last LoadProfile.
        /// </summary>
        public bool IsFriend(int playerId)
        {
            for(int i=0; i< friendList.Count;i++)
            {
                if(friendList[i].id == playerId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the first entry whose id matches, or null when the player is not in the cached
        /// list.
        /// </summary>
        public PlayerFriendInfo GetFriendInfo(int playerId)
        {
            for (int i = 0; i < friendList.Count; i++)
            {
                if (friendList[i].id == playerId)
                {
                    return friendList[i];
                }
            }
            return null;
        }
        /// <summary>
        /// 是否是我请求了对方的申请
        /// </summary>
        /// <param name="otherPlayerId"></param>
        /// <returns></returns>
        public bool IsMeApplyFriend(int otherPlayerId)
        {
            // Scans myApplyList, the applications this player has sent, to find the target id.
            for (int i = 0; i < myApplyList.Count; i++)
            {
                if (myApplyList[i].id == otherPlayerId)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 获得黑名单列表
        /// </summary>
        /// <returns></returns>
        public List<PlayerFriendInfo> GetBlackList()
        {
            return blackList;
        }
        
        public bool IsInBlackList(int playerId)
        {
            // This is a linear scan by id over the cached blacklist.
            for (int i = 0; i < blackList.Count; i++)
            {
                if (blackList[i].id == playerId)
                {
                    return true;
                }
            }
            return false;
        }
                
        public List<PlayerFriendInfo> GetOthersApplyList()
        {
            return othersApplyList;
        }
        
        /// <summary>
        /// The flag is set before the request goes out, so a failed first request is not retried
        /// here. Calling RequestRecommend refreshes the list at any time.
        /// </summary>
        public void TryFirstRequestRecommend()
        {
            if(!triedFirstRequestRecommend)
            {
                triedFirstRequestRecommend = true;
                RequestRecommend();
            }
        }

        public void RequestRecommend()
        {
            // On success, "#recommendFriends" replaces recommendList in place. On failure, the
            // previous recommendations stay.
            Task<JsonRPCResult> ret = Client.Request("GetRecommendFriends");
            ret.ContinueWith((Task<JsonRPCResult> task) =>
            {
                if (task.Result.Success)
                {
                    LoadDataFromList(recommendList, task.Result["#recommendFriends"]);
                    Messenger.Broadcast("FriendRecommendUpdate");
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public void RequestSearch(string searchCond)
        {            
            // Works like RequestRecommend: searchResultList is replaced only when the reply
            // succeeds, so a failed search leaves the old results visible.
            Task<JsonRPCResult> ret = Client.Request("SearchFriends", searchCond);
            ret.ContinueWith((Task<JsonRPCResult> task) =>
            {
                if (task.Result.Success)
                {
                    LoadDataFromList(searchResultList, task.Result["#searchFriends"]);
                    Messenger.Broadcast("FriendSearchResultUpdate");
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public List<PlayerFriendInfo> GetRecommendList()
        {
            return recommendList;
        }

        public List<PlayerFriendInfo> GetSearchResultList()
        {
            return searchResultList;
        }   

        public int GetFriendsCount()
        {
            return friendList.Count;
        }

        /// <summary>
        /// 加入黑名单
        /// </summary>
        /// <param name="playerId"></param>
        public void AddToBlackList(int playerId)
        {
            // The local blackList is not changed here. The reply only shows the tip, if an alias
            // was recorded, and broadcasts refreshes to the world, team and friend message views.
            Client.Request("AddToBlackList", playerId).ContinueWith((Task<JsonRPCResult> task) =>
            {
                if(task.Result.Success)
                {
                    if (!string.IsNullOrEmpty(aliasForTips))
                    {
                        // The recorded alias fills the "AddBlacklistSuc" text and is then cleared,
                        // so a later reply with no new alias shows no tip.
                        MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("AddBlacklistSuc", aliasForTips), TipsType.Common);
                        aliasForTips = string.Empty;
                    }
                    Messenger.Broadcast("UpdateWorldMsg");
                    Messenger.Broadcast("UpdateTeamMsg");
                    Messenger.Broadcast("UpdateFriendMsg");
                    
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// 移出黑名单
        /// </summary>
        /// <param name="playerId"></param>
        public void RemoveFromBlackList(int playerId)
        {              
            // Same flow as AddToBlackList, using the "RemoveBlacklistSuc" text. Here too the local
            // blackList is left unchanged.
            Client.Request("RemoveFromBlackList", playerId).ContinueWith((Task<JsonRPCResult> task) =>
            {
                if (task.Result.Success)
                {
                    if (!string.IsNullOrEmpty(aliasForTips))
                    {
                        MonoSingleton<TipsMar>.Inst.Create(LanguageManager.GetValue("RemoveBlacklistSuc", aliasForTips), TipsType.Common);
                        aliasForTips = string.Empty;
                    }
                    Messenger.Broadcast("UpdateWorldMsg");
                    Messenger.Broadcast("UpdateTeamMsg");
                    Messenger.Broadcast("UpdateFriendMsg");
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public bool IsFriendListFull()
        {
            // The limit comes from the misc config rather than a fixed number. For example, with
            // MaxFriendCount 20 and 20 cached friends, the list counts as full.
            return GetFriendsCount() >= CfgDataCollection.GetMiscCfgData(true).MaxFriendCount;
        }

        /// <summary>
        /// 第一次请求最近匹配
        /// </summary>
        public void TryFirstRequestRecentMatchList()
        {
            // Set before the request, so later calls do nothing even if the first request got no
            // data.
            if (!triedFirstRequestRecentMatchList)
            {
                triedFirstRequestRecentMatchList = true;
                RequestRecentMatchList();
            }
        }

        /// <summary>
        /// 请求最近匹配列表
        /// </summary>
        public void RequestRecentMatchList()
        {
            // The returned task is not observed, so nothing in this method updates
            // recentMatchList.
            Client.Request("GetRecentMatchList");
        }

        /// <summary>
        /// 获得最近匹配列表
        /// </summary>
        /// <returns></returns>
        public List<PlayerFriendInfo> GetRecentMatchList()
        {
            return recentMatchList;
        }

        public void RequestUpdateFriendSys(string updateFlag)
        {
            Client.Request("RequestUpdateFriendSys");
        }

        #region private

        private PlayerFriendInfo ExtractInfo(object obj)
        {
            // Anything that is not a Dictionary<string, object> gives null, which LoadDataFromList
            // skips.
            var objDict = obj as Dictionary<string, object>;
            PlayerFriendInfo info = null;
            if (objDict != null)
            {
                info = new PlayerFriendInfo();
                // Missing keys fall back to 0 or an empty string. Several server keys differ from
                // the field names: "UserAvatar" goes to Avatar, "SeasonVSPoint" to Medal, "#tm" to
                // timestamp, "#c" to commonFriendCount, "#cid" to convId and "#lt" to
                // lastLoginTime.
                info.id = DataUtil.TryGetInt(objDict, "id", 0);
                info.UserAlias = DataUtil.TryGetString(objDict, "UserAlias", string.Empty);
                info.Avatar = DataUtil.TryGetString(objDict, "UserAvatar", string.Empty);
                info.TeamName = DataUtil.TryGetString(objDict, "TeamName", string.Empty);
                info.Exp = DataUtil.TryGetInt(objDict, "Exp", 0);
                info.Medal = DataUtil.TryGetInt(objDict, "SeasonVSPoint", 0);
                info.TeamId = DataUtil.TryGetInt(objDict, "TeamId", 0);
                info.TeamAvatar = DataUtil.TryGetString(objDict, "TeamAvatar", string.Empty);
                info.timestamp = DataUtil.TryGetInt(objDict, "#tm", 0);
                info.commonFriendCount = DataUtil.TryGetInt(objDict, "#c", 0);
                info.convId = DataUtil.TryGetString(objDict, "#cid", string.Empty);
                info.lastLoginTime = DataUtil.TryGetDouble(objDict, "#lt", 0);
            }
            return info;
        }
        

        private void LoadDataFromList(List<PlayerFriendInfo> dataList, object argList)
        {            
            // The list is cleared before the type check, so a null or non-list argument empties
            // it. LoadProfile still broadcasts its update event in that case.
            dataList.Clear();
            var arrayList = argList as List<object>;
            if (arrayList != null)
            {
                foreach (var obj in arrayList)
                {
                    PlayerFriendInfo ins = ExtractInfo(obj);
                    if (ins != null)
                    {
                        dataList.Add(ins);
                    }
                }
            }
        }        
        #endregion

        #region public 其他 不是通过服务器返回的
        public void RecordAliasForTips(string alias)
        {
            // Must be called before AddToBlackList or RemoveFromBlackList for their success reply
            // to show a named tip. The value stays until one of those replies succeeds, or until
            // it is overwritten.
            aliasForTips = alias;
        }

        #endregion
    }
}
