using MiniJSON;

using XLua;
namespace Dravinix{
    /// <summary>
    /// 回馈礼包配置项
    /// </summary>
    [Hotfix]
    public class RewardSharePeriod : BasicOACfgPeriod {
        // 目标次数
        public int targetCount;
        // 奖励
        public string reward;

        /// <summary>
        /// Pretty Print (Only use for testing)
        /// </summary>
        /// <returns>The custom string.</returns>
        public override string ToString(){
           // Reward holds the raw config string; parse it with ParseReward to get item and amount
           // pairs.
           return  DataUtil.ToString(this);
        }
    }
}
