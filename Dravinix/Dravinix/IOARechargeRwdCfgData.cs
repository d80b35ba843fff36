/*
 * The same three period lookups as IOAConsumeRwdCfgData, loaded from text.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface IOARechargeRwdCfgData : ITextCfgData
    {
        OARewardTaskPeriod GetActivePeriod(System.DateTime dateTime);
        OARewardTaskPeriod GetPeriod(int id);
        List<OARewardTaskPeriod> GetAllPeriod();
    }
}
