/*
 * Points the consume reward period loader at the sumConsumeRwd file; all parsing is inherited.
 */
using UnityEngine;
using MiniJSON;

namespace Dravinix
{
    public class SumConsumeRwdCfgData : OAConsumeRwdCfgData
    {
        public override string ConfigFileName
        {
            get
            {
                return "sumConsumeRwd";
            }
        }
    }
}
