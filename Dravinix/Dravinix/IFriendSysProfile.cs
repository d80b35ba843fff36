using System;
using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// 好友离线数据管理的接口IFriendSysProfile
    /// </summary>
    public interface IFriendSysProfile
    {
        /// <summary>
        /// Takes an IDictionary rather than the Dictionary used by other profiles.
        /// </summary>
        void LoadProfile(IDictionary<String, Object> dict);

        /// <summary>
        /// 申请添加好友。
        /// </summary>
        void ApplyForFriend(Int32 otherPlayerId);

        /// <summary>
        /// 批量申请加好友。
        /// </summary>
        void ApplyForFriendBatch(List<Int32> otherPlayerIdList);

        /// <summary>
        /// 处理自己的好友申请。
        /// </summary>
        void HandleFriendApply(Int32 otherPlayerId, Int32 op);

        /// <summary>
        /// 解除好友关系
        /// </summary>
        void DissolveFriend(Int32 friendId);

        /// <summary>
        /// 获取自己的好友
        /// </summary>
        List<PlayerFriendInfo> GetFriendList();

        /// <summary>
        /// 判断是否是自己的好友
        /// </summary>
        Boolean IsFriend(Int32 playerId);

        /// <summary>
        /// 是否申请了对方为好友（对方尚未通过）
        /// </summary>
        Boolean IsMeApplyFriend(Int32 otherPlayerId);

        /// <summary>
        /// 获取自己的黑名单
        /// </summary>
        List<PlayerFriendInfo> GetBlackList();

        /// <summary>
        /// 判断是否在黑名单
        /// </summary>
        Boolean IsInBlackList(Int32 playerId);

        /// <summary>
        /// 获取最近匹配到的玩家，或者我先申请但还没通过，也在列表中显示
        /// </summary>
        List<PlayerFriendInfo> GetRecentMatchList();

        /// <summary>
        /// 获取推荐玩家
        /// </summary>
        List<PlayerFriendInfo> GetRecommendList();

        /// <summary>
        /// 获取搜索玩家返回的结果
        /// </summary>
        List<PlayerFriendInfo> GetSearchResultList();

        /// <summary>
        /// 获取他人申请添加自己为好友的列表
        /// </summary>
        List<PlayerFriendInfo> GetOthersApplyList();

        /// <summary>
        /// 发送请求拉取推荐玩家
        /// </summary>
        void RequestRecommend();

        /// <summary>
        /// 请求拉取搜索玩家
        /// </summary>
        void RequestSearch(String searchCond);

        /// <summary>
        /// 我当前的好友数量
        /// </summary>
        Int32 GetFriendsCount();

        /// <summary>
        /// 拉进黑名单。由于拉黑后就解除对方的好友关系，因此不需要有申请的过程。
        /// </summary>
        void AddToBlackList(Int32 playerId);

        /// <summary>
        /// 移出黑名单
        /// </summary>
        void RemoveFromBlackList(Int32 playerId);

        /// <summary>
        /// 判断我的好友列表是否满了。
        /// </summary>
        Boolean IsFriendListFull();

        /// <summary>
        /// The TryFirst methods start the first fetch; how they differ from the plain Request
        /// methods is not defined here.
        /// </summary>
        void TryFirstRequestRecommend();

        void TryFirstRequestRecentMatchList();

        void RequestRecentMatchList();

        /// <summary>
        /// updateFlag chooses which part of the friend data is refreshed.
        /// </summary>
        void RequestUpdateFriendSys(String updateFlag);

        /// <summary>
        /// 如果玩家id的信息存储在此，则载入数据
        /// </summary>
        PlayerFriendInfo GetFriendInfo(Int32 playerId);

        /// <summary>
        /// 将刚刚搜索到的玩家昵称暂存到本地，以提供自动补全功能
        /// </summary>
        void RecordAliasForTips(String alias);
    }
}
