/*
 * Golden helmet config: a score-based level table up to MaxLevel, platinum and golden rewards per
 * level, tickets, seasons, and weekly task lists.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IGoldenHelmetCfgData : ICfgData
    {
        Int32 MaxLevel { get; }
        Int32 DiamondPerLev { get; }
        Int32 MaxWeekIndex { get; }

        Int32 GetMinScore(Int32 level);

        Int32 GetLevelUpNeedScore(Int32 level);

        Int32 GetLevel(Int32 score);

        Single CalcLevelProgress(Int32 score);

        String GetPlatinumRwd(Int32 level);

        String GetGoldenRwd(Int32 level);

        GoldenHelmetCfgTicket GetTicket(Int32 ticketId);

        /// <summary>
        /// Seasons and week indexes are both resolved from a Double timestamp; the week index is
        /// the key GetTaskListWithWeekIdx takes.
        /// </summary>
        GoldenHelmetSeason GetSeasonAtGivenTime(Double timestamp);

        /// <summary>
        /// 获取第几周
        /// </summary>
        Int32 GetWeekIdxAtGivenTime(Double timestamp);

        List<GoldenHelmetTaskCfgDetail> GetTaskListWithWeekIdx(Int32 weekIdx);

        GoldenHelmetTaskCfgDetail GetTask(Int32 taskId);
    }
}
