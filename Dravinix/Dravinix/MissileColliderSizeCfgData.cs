using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// Missile hit radius per game mode, from the "missileColliderSize" file: game mode names
    /// mapped to sizes, and "-1" the size of every other mode.
    /// </summary>
    public class MissileColliderSizeCfgData : TextCfgData
    {
        private Dictionary<string, object> sizes = new Dictionary<string, object>();

        public override string ConfigFileName { get { return "missileColliderSize"; } }

        protected override void Load(string cfgDataContent)
        {
            sizes = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
        }

        public float GetColliderSize(GameMode gameMode)
        {
            return DataUtil.TryGetFloat(sizes, gameMode.ToString(), DataUtil.TryGetFloat(sizes, "-1"));
        }
    }
}
