/*
 * ResExchangeItem entries, as a list or by int id.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public interface IResExchangeCfgData : ICfgData
    {
        List<ResExchangeItem> DataList { get; }
        ResExchangeItem GetResExchangeItem(int id);
    }
}
