/*
 * Career rewards computed from game mode, mission id and star count. All three getters take the
 * same three arguments, so one result is priced by passing the same values to each.
 */
using System;

namespace Dravinix
{
    public interface ICareerRewardCfgData 
    {
        /// <summary>
        /// 所得幸运结晶数量 
        /// </summary>
        Int32 GetRewardCrystal(GameMode gameMode, Int32 missionID, Int32 starNum);

        /// <summary>
        /// 所得金币数量
        /// </summary>
        Int32 GetRewardGold(GameMode gameMode, Int32 missionID, Int32 starNum);

        /// <summary>
        /// 所得带计算的经验
        /// </summary>
        Int32 GetRewardExp(GameMode gameMode, Int32 missionID, Int32 starNum);
    }
}
