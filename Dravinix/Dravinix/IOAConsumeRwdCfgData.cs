/*
 * ITextCfgData listing OARewardTaskPeriod entries by id, in full, or as the one active at a given
 * DateTime.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IOAConsumeRwdCfgData : ITextCfgData
    {
        OARewardTaskPeriod GetActivePeriod(System.DateTime dateTime);
        OARewardTaskPeriod GetPeriod(int id);
        List<OARewardTaskPeriod> GetAllPeriod();
    }
}
