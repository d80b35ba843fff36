/*
 * Config row for one medal of honor task, holding a target amount and a reward string keyed by id.
 */
using Dravinix;

namespace Dravinix
{
    //用户荣誉勋章任务配置
    //战令

    public class MedalOfHonorTaskCfgDetail
    {
        public int id;
        public int targetAmount;
        public string reward;

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
    
}
