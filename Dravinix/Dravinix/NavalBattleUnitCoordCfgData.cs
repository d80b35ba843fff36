/*
 * Loads unit positions and rotations from the navalBattleUnitCoord XML into a map keyed by each
 * element's id attribute. GetCoord returns the origin with no rotation for an unknown ID,
 * including any lookup made before LoadConfig.
 */
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;
using System.Xml.Linq;
using UnityEngine;

namespace Dravinix
{
	public class NavalBattleUnitCoordCfgData : INavalBattleUnitCoordCfgData
	{
		/// <summary>
		/// <id,coord>
		/// </summary>
		Dictionary<string,NavalBattleUnitCoord> dic;

		public NavalBattleUnitCoordCfgData(){
			dic = new Dictionary<string, NavalBattleUnitCoord> ();
		}

		public void LoadConfig(){
			dic.Clear ();

			string content = ConfigDataHelper.ReadFileContent ("navalBattleUnitCoord");
			var xml = XDocument.Parse (content);

			foreach(var xmlData in xml.Root.Elements()){
				var id = xmlData.Attribute ("id").Value;
				var posStr = xmlData.Element ("pos").Value;
				// Both pos and rot hold three comma-separated numbers, such as "1.5,0,-2". They
				// are parsed with InvariantCulture, so the decimal separator is a dot whatever the
				// device locale. rot values are Euler angles in degrees.
				var posStrArr = posStr.Split (',');
				var pos = new Vector3 (float.Parse (posStrArr [0], CultureInfo.InvariantCulture), float.Parse (posStrArr [1], CultureInfo.InvariantCulture), float.Parse (posStrArr [2], CultureInfo.InvariantCulture));

				var rotStr = xmlData.Element ("rot").Value;
				rotStr.Split (',');
				var rotStrArr = rotStr.Split (',');

				var rotQuat = Quaternion.Euler (float.Parse(rotStrArr[0], CultureInfo.InvariantCulture),float.Parse(rotStrArr[1], CultureInfo.InvariantCulture),float.Parse(rotStrArr[2], CultureInfo.InvariantCulture));

				var data = new NavalBattleUnitCoord (pos, rotQuat);
				// A repeated id keeps the last element.
				dic [id] = data;
			}


		}

		public NavalBattleUnitCoord GetCoord(string id){
			NavalBattleUnitCoord result = null;
			if (dic.ContainsKey (id)) {
				result = dic [id];
			} else {
				result = new NavalBattleUnitCoord (Vector3.zero, Quaternion.identity); //考虑任意配置没有填写的情况
			}
			return result;
		}
	}
}
