using System.Collections.Generic;
using MiniJSON;

using XLua;
namespace Dravinix{
    [Hotfix]
    public class OARewardTaskCfgItem {
        // 任务类型
        public string targetType;
        // 任务目标
        public float targetAmount;
        public float targetAmount_CNY;//解锁该任务包需要的CNY
        public float targetAmount_USD;//解锁该任务包需要的USD
        // 奖励
        public string reward;

        /// <summary>
        /// Pretty Print (Only use for testing)
        /// </summary>
        /// <returns>The custom string.</returns>
        public override string ToString(){
            // The CNY and USD targets are left out of this string.
            return string.Format("[RewardTaskCfgItem: targetType={0}, targetAmount={1}, reward={2}]", 
                                 targetType, targetAmount, reward);
        }
    }
    /// <summary>
    /// 包含多个阶段的奖励任务相关配置
    /// </summary>
    [Hotfix]
    public class OARewardTaskPeriod : BasicOACfgPeriod {

        // 任务列表
        public List<OARewardTaskCfgItem> taskList;

        public OARewardTaskPeriod(){
            // Created empty so a period with no tasks can still be enumerated without a null
            // check.
            taskList = new List<OARewardTaskCfgItem>();
        }

        /// <summary>
        /// Pretty Print (Only use for testing)
        /// </summary>
        public override string ToString(){
            return string.Format("[OARewardTaskPeriod: id={0}, tag={1}, startTime={2}, endTime={3}, taskList={4}]", 
                                 id, tag, startTime, endTime, Json.Serialize(taskList));
        }
    }
}
