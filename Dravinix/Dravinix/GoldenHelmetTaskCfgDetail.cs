/*
 * Config row for one golden helmet task, holding its condition, target type, extra value and
 * amount, score, open time and UI id; ToString hands formatting to DataUtil.
 */
using Dravinix;

namespace Dravinix
{
    //用户金头盔任务配置
    public class GoldenHelmetTaskCfgDetail
    {
        public int id;
        public int cond;
        public int targetType;
        public int targetExtra;
        public int targetAmount;
        public int score;
        public int openTime;
        public int uiId;

        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}
