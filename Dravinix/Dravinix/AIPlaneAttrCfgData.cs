using System;
using System.Collections.Generic;
using MiniJSON;

namespace Dravinix
{
    /// <summary>
    /// AI plane setups of the "aiPlaneAttr" file, keyed by AI id. Each entry names the AIPlaneAttr
    /// fields; "Attr" maps parameter ids to values as the weapon table does.
    /// </summary>
    public class AIPlaneAttrCfgData : TextCfgData
    {
        private readonly Dictionary<int, AIPlaneAttr> attrDic = new Dictionary<int, AIPlaneAttr>();

        public override string ConfigFileName { get { return "aiPlaneAttr"; } }

        protected override void Load(string cfgDataContent)
        {
            attrDic.Clear();
            var json = Json.Deserialize(cfgDataContent) as Dictionary<string, object>;
            foreach (var pair in json)
            {
                var data = pair.Value as Dictionary<string, object>;
                var attr = new AIPlaneAttr();
                attr.MissileID = DataUtil.TryGetInt(data, "MissileID");
                attr.CannonID = DataUtil.TryGetInt(data, "CannonID");
                attr.MissileGrID = DataUtil.TryGetInt(data, "MissileGrID");
                attr.DecoyID = DataUtil.TryGetInt(data, "DecoyID");
                attr.CoatID = DataUtil.TryGetInt(data, "CoatID");
                attr.CombatPower1 = DataUtil.TryGetInt(data, "CombatPower1");
                attr.CombatPower2 = DataUtil.TryGetInt(data, "CombatPower2");
                attr.PlaneIdList = DataUtil.TryGetIntList(data, "PlaneIdList");
                attr.Attr = new Dictionary<ParameterType, float>(new ParameterTypeComparer());
                foreach (var attrPair in DataUtil.TryGetDictionary(data, "Attr") ?? new Dictionary<string, object>())
                    attr.Attr[CfgDataUtils.ParamId2Type(int.Parse(attrPair.Key))] = Convert.ToSingle(attrPair.Value);
                attrDic[int.Parse(pair.Key)] = attr;
            }
        }

        /// <summary>
        /// Null for an AI id that the file does not hold.
        /// </summary>
        public AIPlaneAttr GetAIPlaneAttr(int aiId)
        {
            AIPlaneAttr attr;
            attrDic.TryGetValue(aiId, out attr);
            return attr;
        }
    }
}
