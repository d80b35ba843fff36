/*
 * Plain data holders for activity config: a resource id with an amount, an abstract period with
 * id, tag, start and end times that concrete periods extend, and a reward id with an amount.
 */
using System;
using GameFramework;
using UnityEngine;
using XLua;

namespace Dravinix
{
    [Hotfix]
    public class ActivityRes
    {
        public string ID;
        public int Amount;

        // ToString 方便于调试
        public override string ToString()
        {
            // Prints as "id:amount", e.g. "gold:5".
            return ID + ":" + Amount;
        }

    }
    /// <summary>
    /// 基础OA活动周期
    /// </summary>
    [Hotfix]
    public abstract class BasicOACfgPeriod
    {
        public int id;
        // 任务类型
        public string tag;
        // 活动 开始时间 结束时间  
        public DateTime startTime;
        public DateTime endTime;
    }

    /// <summary>
    /// 奖励项
    /// </summary>
    [Hotfix]
    public class Reward
    {
        public string id;
        public int amt;
    }
}
