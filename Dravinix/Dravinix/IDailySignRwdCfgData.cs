/*
 * Daily sign-in rewards grouped by scheme index, with one reward string for each scheme and reward
 * index.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IDailySignRwdCfgData : ITextCfgData
    {
        List<String> GetRewardsWithScheme(Int32 schemeIdx);
        String GetDailyReward(Int32 schemeIdx, Int32 rewardIdx);
        Int32 VerifySchemeIdx(Int32 schemeIdx);
    }
}
