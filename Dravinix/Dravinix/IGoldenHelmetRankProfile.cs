using System;
using System.Collections.Generic;

namespace Dravinix
{
    /// <summary>
    /// 金盔玩法 排行
    /// </summary>
    public interface IGoldenHelmetRankProfile
    {
        /// <summary>
        /// 请求更新 [最高层玩家]
        /// </summary>
        void RequestGetTopPlayers();

        /// <summary>
        /// 内存中存在【最高层玩家】的数据
        /// </summary>
        Boolean IsInitedTopPlayer { get; }

        /// <summary>
        /// Read IsInitedTopPlayer before using this list.
        /// </summary>
        List<GoldenHelmetRankPlayerInfo> GetTopPlayers();

        /// <summary>
        /// 请求更新[队友]
        /// </summary>
        void RequestGetTeammates();

        /// <summary>
        /// 内存中存在【队友】的数据
        /// </summary>
        Boolean IsInitedTeammates { get; }

        /// <summary>
        /// GetTeamates is kept with its existing spelling.
        /// </summary>
        List<GoldenHelmetRankPlayerInfo> GetTeamates();

        /// <summary>
        /// 请求更新 [好友]
        /// </summary>
        void RequestGetFriends();

        /// <summary>
        /// 内存中存在【好友】的数据
        /// </summary>
        Boolean IsInitedFriends { get; }

        /// <summary>
        /// Read IsInitedFriends before using this list.
        /// </summary>
        List<GoldenHelmetRankPlayerInfo> GetFriends();
    }
}
