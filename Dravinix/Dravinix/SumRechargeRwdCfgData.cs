/*
 * Points the recharge reward loader at sumRechargeRwd; the base class does all loading and lookup.
 */
using UnityEngine;
using MiniJSON;

namespace Dravinix
{
    public class SumRechargeRwdCfgData : OARechargeRwdCfgData
    {
        public override string ConfigFileName
        {
            get
            {
                return "sumRechargeRwd";
            }
        }
    }
}
