/*
 * Extends BasicOACfgPeriod with the list of reward strings for a festival login period. The
 * constructor starts the list empty, and ToString serializes it as JSON.
 */
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    public class FestivalLoginCfgItem : BasicOACfgPeriod
    {
        public List<string> rewardList;

        public FestivalLoginCfgItem():base()
        {
            rewardList = new List<string>();
        }

        public override string ToString()
        {
            return string.Format("[FestivalLoginCfgItem: id={0}, tag={1}, startTime={2}, endTime={3}, rewardList={4}]",
                id, tag, startTime, endTime, Json.Serialize(rewardList));
        }
    }
}
