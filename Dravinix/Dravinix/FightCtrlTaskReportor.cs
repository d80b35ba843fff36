/*
 * Static tally of control-task progress keyed by task ID. Counting tasks accumulate through
 * AddRecord, and timed tasks keep their best duration through OverrideRecordIfGreater. Report
 * sends the whole table as JSON through a client request and then empties it.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public class FightCtrlTaskReportor
    {
        private static Dictionary<int, int> taskRecord = new Dictionary<int, int>();

        public static void Reset()
        {
            taskRecord.Clear();
        }

        public static void AddRecord(int taskId, int addAmount)
        {
            int result = 0;
            if (taskRecord.TryGetValue(taskId, out result))
            {
                taskRecord[taskId] = result + addAmount;
            }
            else
            {
                taskRecord[taskId] = addAmount;
            }
        }


        //时间任务
        public static void OverrideRecordIfGreater(int taskId, int amount)
        {
            int result = 0;
            if (taskRecord.TryGetValue(taskId, out result))
            {
                taskRecord[taskId] = amount > result ? amount : result;
            }
            else
            {
                taskRecord[taskId] = amount;
            }
        }
        public static void Report()
        {
            // An empty table sends nothing, so after a send a second Report call does nothing
            // until new records arrive.
            if (taskRecord.Count > 0)
            {
                Client.Request("ReportFightCtrlTask", Json.Serialize(taskRecord));
                Reset();
            }
        }
    }
}
