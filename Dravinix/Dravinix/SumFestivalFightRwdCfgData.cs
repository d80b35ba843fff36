/*
 * Names sumFFRwd as the fight reward file; OAFightRwdCfgData does the parsing and lookups.
 */
using UnityEngine;
using MiniJSON;
namespace Dravinix
{
    public class SumFestivalFightRwdCfgData : OAFightRwdCfgData
    {
        public override string ConfigFileName
        {
            get
            {
                return "sumFFRwd";
            }
        }
    }
}
