/*
 * Survival-mode report that adds the wave reached to the base offline export under the key wave.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public class BattleStatus_Survival : BattleStatus_Offline
    {
        public int wave;        //关卡波次

        public override Dictionary<string, object> ExportStatus()
        {
            var result = base.ExportStatus();

            result["wave"] = wave;

            return result;
        }
    }
}
