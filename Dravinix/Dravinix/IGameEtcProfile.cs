using System;

namespace Dravinix
{
    /// <summary>
    /// General player statistics, stored as JSON.
    /// </summary>
    public interface IGameEtcProfile : IJsonProfile
    {
        /// <summary>
        /// The version threshold is part of the member name and is kept as it stands.
        /// </summary>
        Boolean IsBuyIAPAfterVersion160 { get; }
        /// <summary>
        /// 排位总数
        /// </summary>
        Int32 RankModeCnt { get; }
        /// <summary>
        /// 排位胜利数
        /// </summary>
        Int32 RankModeWinCnt { get; }
        /// <summary>
        /// 排位总时长
        /// </summary>
        Int32 RankModeTime { get; }
        /// <summary>
        /// 竞技总数
        /// </summary>
        Int32 ActivityModeCnt { get; }
        /// <summary>
        /// 竞技胜利数
        /// </summary>
        Int32 ActivityModeWinCnt { get; }
        /// <summary>
        /// 竞技总时长
        /// </summary>
        Int32 ActivityModeTime { get; }
        /// <summary>
        /// 战役模式时长
        /// </summary>
        Int32 YGTime { get; }

        /// <summary>
        /// 当日通关获得的结晶
        /// </summary>
        Int32 RwdCrystalValueToday { get; }
        /// <summary>
        /// 当日通关获得的金币
        /// </summary>
        Int32 RwdGoldToday { get; }

        /// <summary>
        /// 获得的总星数
        /// </summary>
        Int32 CareerTotalStar { get; }

        /// <summary>
        /// 对战玩法随机种子
        /// </summary>
        Int32 RandomSeed { get; }

        /// <summary>
        /// 1V1次数
        /// </summary>
        Int32 PVP1Count { get; }
        /// <summary>
        /// 2V2次数
        /// </summary>
        Int32 PVP2Count { get; }
        /// <summary>
        /// Win counts for 1V1 and 2V2, listed next to the play counts above.
        /// </summary>
        Int32 PVP1WinCount { get; }
        Int32 PVP2WinCount { get; }

        /// <summary>
        /// 总飞行时间（秒）
        /// </summary>
        Int32 TotleFlyTime { get; }
        /// <summary>
        /// 生涯总飞行时间（秒）
        /// </summary>
        Int32 CareerFlyTime { get; }
        /// <summary>
        /// 击中总数
        /// </summary>
        Int32 CritCount { get; }
        /// <summary>
        /// 1V1模式中击落的敌机数量
        /// </summary>
        Int32 PVP1Kill { get; }
        /// <summary>
        /// 2V2模式中击落的敌机数量
        /// </summary>
        Int32 PVP2Kill { get; }
        /// <summary>
        /// 生存模式最多击落波数
        /// </summary>
        Int32 SurvivalMaxWave { get; }
        /// <summary>
        /// 生存模式累计击落敌方飞机数量
        /// </summary>
        Int32 SurvivalKill { get; }

        /// <summary>
        /// 注册版本号
        /// </summary>
        String RegVer { get; }
        /// <summary>
        /// 是否是5.0之前注册的玩家
        /// </summary>
        Boolean RegisterBeforeVer500 { get; }
        /// <summary>
        /// 是否开启了分享体感模式
        /// </summary>
        Boolean SharedPlane { get; }
    }
}
