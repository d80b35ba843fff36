/*
 * Abstract loader for resource exchange tables. Each subclass names a JSON file, and LoadConfig
 * parses that file into ResExchangeItem entries kept in a list sorted for display. The store and
 * lucky coin subclasses differ only in the file name they return.
 */
using System;
using System.Collections.Generic;
using XLua;


namespace Dravinix
{
    /// <summary>
    /// 数值兑换表
    /// </summary>
    [Hotfix]
    public abstract class ResExchangeCfgData : IResExchangeCfgData
    {
        private List<ResExchangeItem> dataList = new List<ResExchangeItem>();

        /// <summary>
        /// Subclasses return the config file name that LoadConfig reads.
        /// </summary>
        protected abstract string GetCfgFileName();
        
        /// <summary>
        /// Exposes the live list, in the order left by the last LoadConfig.
        /// </summary>
        public List<ResExchangeItem> DataList
        {
            get { return dataList; }
        }
        
        public void LoadConfig()
        {
            string fileName = GetCfgFileName();
            string s = ConfigDataHelper.ReadFileContent(fileName);
            var root = MiniJSON.Json.Deserialize(s) as Dictionary<string, object>;

            dataList.Clear();
            foreach (var kv in root)
            {
                // Keys must be integer text; int.Parse throws FormatException otherwise.
                int id = int.Parse(kv.Key);
                var v = kv.Value as Dictionary<string, object>;

                ResExchangeItem re = new ResExchangeItem();
                re.id = id;
                // Missing fields default to 0 or to an empty string.
                re.displayOrd = DataUtil.TryGetInt(v, "ord", 0);
                re.fromRes = DataUtil.TryGetString(v, "fromRes", string.Empty);
                re.toRes = DataUtil.TryGetString(v, "toRes", string.Empty);

                re.fromAmount = DataUtil.TryGetInt(v, "fromAmount", 0);
                re.toAmount = DataUtil.TryGetInt(v, "toAmount", 0);
                re.discount = DataUtil.TryGetFloat(v, "discount", 0);
                re.repeat = DataUtil.TryGetInt(v, "rpt", 0);
                
                dataList.Add(re);
            }
            //按顺序显示表格中的信息
            dataList.Sort((x, y) =>
            {
                // Sorts by displayOrd ascending, then by id. For example, (id 3, ord 1), (id 1,
                // ord 2) and (id 2, ord 1) end up in the order ids 2, 3, 1.
                if (x.displayOrd == y.displayOrd)
                {
                    return x.id - y.id;
                }
                else
                    return x.displayOrd - y.displayOrd;
            });
        }

        /// <summary>
        /// Scans the sorted list linearly and returns the first item with this id, or null if none
        /// matches.
        /// </summary>
        public ResExchangeItem GetResExchangeItem(int id)
        {
            ResExchangeItem res = null;
            foreach (var item in dataList)
            {
                if (item.id == id)
                {
                    res = item;
                    break;
                }
            }
            return res;
        }
    }

    [Hotfix]
    public class ResExchangeCfgData_Store : ResExchangeCfgData
    {
        protected override string GetCfgFileName()
        {
            return "storeResExchange";
        }
    }

    [Hotfix]
    public class ResExchangeCfgData_LuckyCoin : ResExchangeCfgData
    {
        protected override string GetCfgFileName()
        {
            return "luckyCoinExchange";
        }
    }
}
