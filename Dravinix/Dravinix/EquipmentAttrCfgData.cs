/*
 * Parses equipment attribute bonuses keyed by a packed equipment, star and level number. It
 * returns either one level's bonuses or a merge over all stars and levels up to a point, which
 * keeps the highest value for each parameter.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Dravinix
{
    public class EquipmentAttrCfgData : TextCfgData
    {
		readonly Dictionary<int, Dictionary<ParameterType, float>> attrDic;

        public EquipmentAttrCfgData()
        {
			attrDic = new Dictionary<int, Dictionary<ParameterType, float>> ();
        }

        public override string ConfigFileName
        {
            get { return "equipAttr"; }
        }

        protected override void Load(string cfgDataContent)
        {
			attrDic.Clear ();

			var dict = Json.Deserialize (cfgDataContent) as Dictionary<string, object>;
			if (dict != null)
			{
				foreach (var kv in dict)
				{
					var key = int.Parse (kv.Key);
					// Each value is a string of comma-separated id:value pairs; for example
					// "1:2.5,4:10" gives two parameters, one with 2.5 and one with 10.
					var strEffect = kv.Value.ToString ();
					var arrEffect = strEffect.Split (',');

					if (arrEffect.Length <= 0)
						continue;

					var attr = new Dictionary<ParameterType, float>(new  ParameterTypeComparer());
					foreach (var item in arrEffect)
					{
						var arr = item.Split (':');
						// Pieces without exactly one colon are skipped; a repeated parameter id
						// keeps its last value.
						if (arr.Length != 2)
							continue;

						var type = int.Parse (arr [0]);
						var val = float.Parse (arr [1]);
						attr [CfgDataUtils.ParamId2Type (type)] = val;
					}

					attrDic [key] = attr;
				}
			}
        }

		public Dictionary<ParameterType, float> GetEquipmentAttr(int equipId, int star, int level)
        {
			// Star and level each take two decimal digits, so equip 3, star 2, level 5 gives
			// 30205; both must stay below 100 for keys not to collide.
			var key = equipId * 10000 + star * 100 + level;
			Dictionary<ParameterType, float> effectDic = null;
			attrDic.TryGetValue (key, out effectDic);
			if (effectDic == null)
			{
				// A missing key yields a new empty dictionary, never null, so callers can iterate
				// without checks.
				effectDic = new Dictionary<ParameterType, float> (new ParameterTypeComparer ());
			}
			return effectDic;
        }

		public Dictionary<ParameterType, float> GetEquipmentTotalAttr(int equipId, int star, int level)
        {
			Dictionary<ParameterType, float> totalAttr = new Dictionary<ParameterType, float> (new ParameterTypeComparer ());
			// Stars start at 1 and levels at 0: for equip 1, star 2 and level 1 visit keys 10100,
			// 10101, 10200 and 10201.
			for (int i = 1; i <= star; i++) 
			{
				for (int j = 0; j <= level; j++)
				{
					var starAttr = GetEquipmentAttr (equipId, i, j);
					if (starAttr == null)
						continue;
					foreach (var kv in starAttr)
					{
						float val = 0;
						if (totalAttr.TryGetValue (kv.Key, out val))
						{
							// Values are combined by taking the maximum, not by summing.
							totalAttr [kv.Key] = kv.Value > val ? kv.Value : val;
						}
						else
						{
							totalAttr [kv.Key] = kv.Value;
						}
					}
				}
			}
			return totalAttr;
        }

    }
}
