/*
 * Level-race report that extends the base offline export with score, race type and level seed; the
 * race type is stored as the enum value itself.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public class BattleStatus_LevelRace : BattleStatus_Offline
    {
        public int score;                   //关卡分数
        public LevelRaceType raceType;      //竞技类型
        public int seed;                    //关卡种子

        public override Dictionary<string, object> ExportStatus()
        {
            var result = base.ExportStatus();

            result["score"] = score;
            result["raceType"] = raceType;
            result["seed"] = seed;

            return result;
        }
    }
}
