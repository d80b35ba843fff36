/*
 * Naval-battle report that adds a task completion mask, a player rating and two lists of time
 * points to the offline export.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public class BattleStatus_NavalBattle : BattleStatus_Offline
    {
        public int taskMask;            //完成态势掩码 bit:0~|任务1~|任务2~|任务3
        public int mLev;                //玩家评级

        public List<int> cbAtTask = new List<int>();    //战巡时间点
        public List<int> mbAtTask = new List<int>();    //超巡时间点

        public override Dictionary<string, object> ExportStatus()
        {
            var result = base.ExportStatus();

            result["taskMask"] = taskMask;
            result["mLev"] = mLev;
            result["cbAtTask"] = cbAtTask;
            result["mbAtTask"] = mbAtTask;

            return result;
        }

        public override int GetKillNpcCount()
        {
            // Each entry in either time-point list counts as one NPC kill on top of the recorded
            // NPC plane IDs, e.g. 5 IDs plus 2 and 1 points gives 8.
            return npcPlaneList.Count + cbAtTask.Count + mbAtTask.Count;
        }
    }
}
