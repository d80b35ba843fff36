/*
 * Gift code exchange period that adds a reward string to the inherited id, tag and time range, and
 * ToString prints all of them.
 */
namespace Dravinix
{
    //礼品码配置
    public class GiftCodeExchangePeriod : BasicOACfgPeriod
    {
        public string reward;

        public override string ToString()
        {
            return string.Format("[GiftCodeExchangePeriod: id={0}, tag={1}, startTime={2}, endTime={3}, reward={4}]", this.id, this.tag, this.startTime, this.endTime, this.reward);
        }
    }
}
