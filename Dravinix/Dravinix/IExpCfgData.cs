/*
 * Experience level table up to MaxLevel that converts between levels and experience totals and
 * gives daily gold and ESE for each level.
 */
using System;

namespace Dravinix
{
    public interface IExpCfgData : ITextCfgData
    {
        Int32 MaxLevel { get; }

        Int32 GetDailyGold(Int32 level);
        Int32 GetDailyESE(Int32 level);

        Int32 GetMinExp(Int32 level);
        Int32 GetLevelUpNeedExp(Int32 level);

        Int32 GetLevel(Int32 exp);
        Single CalcLevelProgress(Int32 exp);
    }
}
