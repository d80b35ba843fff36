using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// Which building stands at each unit flag of a base defence terrain, from the
    /// "baseGuardBattleUnit" file: per terrain name, unit flags mapped to BaseGuardBattleUnitType
    /// numbers.
    /// </summary>
    public class BaseGuardBattleUnitCfgData : TextCfgData
    {
        private Dictionary<string, object> data = new Dictionary<string, object>();

        public override string ConfigFileName { get { return "baseGuardBattleUnit"; } }

        protected override void Load(string cfgDataContent)
        {
            data = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
        }

        /// <summary>
        /// -1 when the terrain or flag is not configured.
        /// </summary>
        public int GetBuildingType(TerrainName terrainName, int unitFlag)
        {
            var terrain = DataUtil.TryGetDictionary(data, terrainName.ToString());
            return terrain != null ? DataUtil.TryGetInt(terrain, unitFlag.ToString(), -1) : -1;
        }
    }
}
