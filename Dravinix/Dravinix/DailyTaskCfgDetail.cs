/*
 * Holds one daily task's score, type, target amount, reward string, redirect and icon id, with
 * ToString delegated to DataUtil.
 */
namespace Dravinix
{
    public class DailyTaskCfgDetail
    {
        public int score;
        public int taskType;
        public int targetAmount;
        public string reward;
        public int redirect;
        public int iconId;
        public override string ToString()
        {
            return DataUtil.ToString(this);
        }
    }
}
