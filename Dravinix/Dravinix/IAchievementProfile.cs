/*
 * Player achievement profile loaded from and saved to JSON. It gives the active achievement for a
 * tag, star counts, detailed progress per config id, and how many achievements are waiting to be
 * received.
 */
using System;

namespace Dravinix
{
    public interface IAchievementProfile : IJsonProfile
    {
        Int32 GetActiveAchievementId(String achievementTag);

        /// <param name="id">id对应成就配置表主键 id</param>
        /// <param name="state">成就达到状态 AchievementState.Working、AchievementState.WaitReceive、AchievementState.Received</param>
        /// <param name="targetValue">目标值</param>
        /// <param name="currentValue">当前值</param>
        void CalcAchievementDetail(Int32 id, out Int32 state, out Int32 targetValue, out Int32 currentValue, out Single progress);

        void RefreshAchievement();

        Int32 GetStarNum(String achievementTag);


        /// <summary>
        /// 各成就中状态为AchievementState.WaitReceive的数量
        /// </summary>
        Int32 GetWaitReceiveAchiCnt();
    }
}
