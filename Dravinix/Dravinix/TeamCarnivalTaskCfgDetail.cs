/*
 * Config row for one team carnival task, holding the target type, extra value and amount plus a
 * reward; ToString uses DataUtil.
 */
using Dravinix;

namespace Dravinix
{
    //组队狂欢任务配置
    //组队狂欢任务配置表
    public class TeamCarnivalTaskCfgDetail
    {
        public int id;
        public int targetType;
        public int targetExtra;
        public int targetAmount;
        public string reward;

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}
