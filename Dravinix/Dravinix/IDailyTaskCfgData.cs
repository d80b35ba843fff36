/*
 * Text config that holds daily task details by id.
 */
using System;

namespace Dravinix
{
    /// <summary>
    /// 每日任务
    /// </summary>
    public interface IDailyTaskCfgData : ITextCfgData
    {
        DailyTaskCfgDetail GetDailyTaskCfgDetail(Int32 id);
    }
}
