using System;

namespace Dravinix
{
    /// <summary>
    /// 金盔玩法 玩家信息
    /// </summary>
    public interface IGoldenHelmetProfile : IJsonProfile
    {
        /// <summary>
        /// 当前积分
        /// </summary>
        Int32 GetCurrentScore();

        /// <summary>
        /// 赛季票数目
        /// </summary>
        Int32 GetTicket();


        /// <summary>
        /// Buys a ticket by its config ticket id.
        /// </summary>
        void PurchaseGoldenHelmetTicket(Int32 ticketId);

        /// <summary>
        /// 领取积分，玩家完成了某个任务
        /// </summary>
        void ReceiveGoldenHelmetTaskScore(Int32 taskId);

        /// <summary>
        /// The target amount is read per task id.
        /// </summary>
        Int32 GetTaskTargetAmount(Int32 taskId);

        /// <summary>
        /// Platinum and golden rewards are each tracked per level.
        /// </summary>
        Boolean IsReceivedPlatinumReward(Int32 level);

        Boolean IsReceivedGoldenReward(Int32 level);

        /// <summary>
        /// 收钻石级奖励
        /// </summary>
        void ReceivePlatinumReward(Int32 level);

        /// <summary>
        /// 收金级奖励
        /// </summary>
        void ReceiveGoldenReward(Int32 level);

        /// <summary>
        /// 一键领取某现有等级所有未领取的奖励（除钻石外）
        /// </summary>
        void ReceiveAllLevelReward();

        /// <summary>
        /// 购买到某个级别
        /// </summary>
        void PurchaseGoldenHelmetLevel(Int32 purchaseLevel);

        /// <summary>
        /// Checks the season and refreshes it when needed.
        /// </summary>
        void TryRefreshSeason();

        /// <summary>
        /// The id of the current season.
        /// </summary>
        int GetSeasonId();
    }
}
