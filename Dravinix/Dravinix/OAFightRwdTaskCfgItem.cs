/*
 * Adds a limit type and limit value, both kept as unparsed strings, to a reward task item, and
 * formats all five fields for display.
 */
using UnityEngine;
namespace Dravinix
{
    public class OAFightRwdTaskCfgItem : OARewardTaskCfgItem
    {
        public string limitType;
        public string limitValue;

        public override string ToString()
        {
            return string.Format("[FightTaskCfgItem: targetType={0}, targetAmount={1}, limitType={2}, limitValue={3}, reward={4}]", targetType, targetAmount, limitType, limitValue, reward);
        }
    }
}
