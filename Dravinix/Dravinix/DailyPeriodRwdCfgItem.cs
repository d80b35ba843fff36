/*
 * Holds one daily reward period: an id and tag, a start offset and a duration in hours, and a
 * reward string. ToString prints all five fields.
 */
namespace Dravinix
{
    public class DailyPeriodRwdCfgItem
    {
        public int id;
        public string tag;
        public float startOffset;//开始点(单位小时)
        public float sustain;//持续时间(单位小时)
        public string reward;
        public override string ToString()
        {
            return string.Format("[DailyPeriodRwdCfgItem: id={0}, tag={1}, startOffset={2}, sustain={3}, reward={4}]", 
                id, tag, startOffset, sustain, reward);
        }
    }
}
