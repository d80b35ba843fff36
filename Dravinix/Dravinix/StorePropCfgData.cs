/*
 * Exchange table variant whose entries come from the "storeProp" config file.
 */
using XLua;

namespace Dravinix
{
    [Hotfix]
    public class StorePropCfgData : ResExchangeCfgData
    {
        protected override string GetCfgFileName()
        {
            return "storeProp";
        }
    }

}
