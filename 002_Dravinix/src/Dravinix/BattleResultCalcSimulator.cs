using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// Turns a finished battle's report into the result that the game-over pages read.
    /// </summary>
    public static class BattleResultCalcSimulator
    {
        public static Dictionary<string, object> CalcBattleResult_Offline(BattleStatus_Offline status)
        {
            return status.ExportStatus();
        }

        /// <summary>
        /// The server's JSON report fills an online status field by field.
        /// </summary>
        public static Dictionary<string, object> CalcBattleResult_Online(string jsonContent, out BattleStatus battleStatus)
        {
            var status = new BattleStatus_Online();
            status.gameMode = BattleContext.GameMode;
            var result = Json.Deserialize(jsonContent) as Dictionary<string, object>;
            if (result != null)
                global::Utils.NetStringConstruct(status, jsonContent, ' ');
            battleStatus = status;
            return result ?? new Dictionary<string, object>();
        }
    }
}
