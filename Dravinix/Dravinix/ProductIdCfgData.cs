/*
 * Holds a table of product IDs per channel, loaded from a ScriptableObject, and looks up the ID
 * for a key under the current channel. LoadConfig must run before FindProductID, because the
 * lookup reads the stored ProductIdData.
 */
using GameFramework;
using UnityEngine;
using XLua;

namespace Dravinix
{
    /// <summary>
    /// 根据渠道来定表的数据配置
    /// </summary>
    public class ProductIdCfgData : IScriptableCfgData
    {
        private ProductIdData _productIdData;

        /// <summary>
        /// 获取产品ID
        /// 不一定是Excel表格的ID,也有可能是SDK的某个ID
        /// 有可能是某个网站的ID
        /// 这里是游戏真正使用的那个产品ID,比如在SDK里面的ID,商城:网站,Bugly:爱吾
        /// </summary>
        /// <param name="primaryKey"></param>
        /// <returns></returns>
        public string FindProductID(string primaryKey)
        {
            string channelId = GameConfig.ChannelId;

            StringStringStringDictionary platformProductId = _productIdData.PlatformProductId;
            StringStringDictionary cfgData;
            // A channel with no entry of its own uses the "Default" table instead.
            if (!platformProductId.ContainsKey(channelId))
            {
                cfgData = platformProductId["Default"];
            }
            else
            {
                cfgData = platformProductId[channelId];
            }

            // A missing key logs an error and returns an empty string rather than throwing, so
            // callers should treat an empty result as not found.
            if (!cfgData.ContainsKey(primaryKey))
            {
                Debug.LogError("不存在该主键!");
                return string.Empty;
            }
            return cfgData[primaryKey];
        }

        /// <summary>
        /// 文件名
        /// </summary>
        public string ConfigFileName
        {
            get
            {
                return "ProductIdData";
            }
        }

        /// <summary>
        /// 加载配置表文件内容
        /// </summary>
        /// <param name="scriptableObject"></param>
        public void LoadConfig(ScriptableObject scriptableObject)
        {
            // The cast throws InvalidCastException if the asset is not a ProductIdData.
            _productIdData = (ProductIdData)scriptableObject;
        }
    }
}
