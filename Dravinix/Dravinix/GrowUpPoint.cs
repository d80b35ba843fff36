/*
 * Config entry that ties a helmet level to a list of function ids and a reward; ToString
 * serializes the list to JSON with MiniJSON.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    //配置表的数据项就是这个类的实例
    public class GrowUpPoint
    {
        //触发的头盔等级
        public int level;
        //对应的功能表
        public List<int> func;
        //奖励
        public string reward;

        public override string ToString()
        {
            return string.Format("[GrowUpPoint: level={0}, func={1}, reward={2}]", this.level, Json.Serialize(this.func), this.reward);
        }
    }
}
