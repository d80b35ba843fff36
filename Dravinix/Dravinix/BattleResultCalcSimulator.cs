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
            var result = status.ExportStatus();
            var career = status as BattleStatus_Career;
            if (career != null)
            {
                // A career mission's stars: its subtasks met in order, and those it had before.
                result["newStar"] = CalcCareerStars(career);
                result["oldStar"] = CareerRecordMgr.Inst.GetStarNum(career.gameMode, career.missionID);
            }
            var race = status as BattleStatus_LevelRace;
            if (race != null && race.gameResult == GameResult.Win)
            {
                // A won level race stage brings the rewards of its row.
                CostType[] types = null;
                int[] values = null;
                if (race.gameMode == GameMode.LEVEL_RACE)
                {
                    var data = CfgDataCollection.GetLevelRaceCfgData().GetLevelRaceData(race.raceType, race.missionID);
                    types = new[] { CostType.diamond, CostType.gold, CostType.powerFragment, CostType.powerShard, CostType.powerCrystal };
                    values = new[] { data.Diamond, data.Gold, data.PowerFragment, data.PowerShard, data.PowerCrystal };
                }
                else
                    CfgDataCollection.GetLevelRaceX2CfgData().CalcBonus(ref types, ref values, null, race.raceType, race.missionID);
                for (int i = 0; i < types.Length; i++)
                    result[types[i].ToString()] = values[i];
            }
            var naval = status as BattleStatus_NavalBattle;
            if (naval != null)
            {
                // A naval mission level's subtasks passed: those of this battle merged with the record's,
                // and those that the record did not have yet.
                int recordMask = ProfileMgr.NavalBattleProfile.GetSubtaskMask(naval.missionID, naval.mLev);
                result["passTaskMask"] = recordMask | naval.taskMask;
                result["newPassTaskMask"] = naval.taskMask & ~recordMask;
            }
            return result;
        }

        /// <summary>
        /// The mission's subtasks met by this battle, counted from the first until one is not met.
        /// </summary>
        static int CalcCareerStars(BattleStatus_Career status)
        {
            var task = CfgDataCollection.GetCareerCfgData().GetCareerTask(status.gameMode, status.missionID);
            int stars = 0;
            if (task == null)
                return stars;
            foreach (var subtask in task.TaskList)
            {
                bool met = false;
                switch (subtask.TaskType)
                {
                    case CareerSubtaskType.Victory: met = status.gameResult == GameResult.Win; break;
                    case CareerSubtaskType.HpLimit: met = status.hpRemainRate * 100 >= subtask.TaskArg; break;
                    case CareerSubtaskType.KillNum: met = status.GetKillNpcCount() >= subtask.TaskArg; break;
                    case CareerSubtaskType.TimeLimit: met = status.gameTime <= subtask.TaskArg; break;
                    case CareerSubtaskType.HitRate: met = status.cannonHitRate * 100 >= subtask.TaskArg; break;
                    case CareerSubtaskType.Rank: met = status.rank <= subtask.TaskArg; break;
                }
                if (!met)
                    break;
                stars++;
            }
            return stars;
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
