/*
 * Career-mode report that adds remaining HP rate, cannon hit rate and rank to the base offline
 * export under keys of the same names.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public class BattleStatus_Career : BattleStatus_Offline
    {
        public float hpRemainRate;      //剩余血量比例
        public float cannonHitRate;     //炮弹命中比例
        public int rank;                //评分

        public override Dictionary<string, object> ExportStatus()
        {
            var result = base.ExportStatus();
            result["hpRemainRate"] = hpRemainRate;
            result["cannonHitRate"] = cannonHitRate;
            result["rank"] = rank;
            return result;
        }
    }
}
