/*
 * Supplies dailyRechargeRwd as the file name; parsing and period lookups come from
 * OARechargeRwdCfgData.
 */
using UnityEngine;
using MiniJSON;

namespace Dravinix
{
    public class DailyRechargeRwdCfgData : OARechargeRwdCfgData
    {
        public override string ConfigFileName
        {
            get
            {
                return "dailyRechargeRwd";
            }
        }
    }
}
