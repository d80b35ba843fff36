/*
 * Loads named unit positions and rotations from the "navalBattleUnitCoord" XML and looks them up
 * by id. Each root element carries an "id" attribute and "pos" and "rot" children written as
 * "x,y,z". The rot values are read as Euler angles in degrees.
 */
using System.Xml.Linq;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public class NavalBattleUnitCoord{
	public Vector3 position;
	public Quaternion rotation;

	public NavalBattleUnitCoord(Vector3 position, Quaternion rotation){
		this.position = position;
		this.rotation = rotation;
	}
}

public class NavalBattleUnitCoordMgr : DataMgrSingleton<NavalBattleUnitCoordMgr>
{
	private Dictionary<string, NavalBattleUnitCoord> dic = new Dictionary<string, NavalBattleUnitCoord>();
	
	public NavalBattleUnitCoordMgr(){
	}

	protected override void LoadConfig(){
		dic.Clear();
		string textAsset = ConfigDataHelper.ReadFileContent("navalBattleUnitCoord");
		XDocument doc = XDocument.Parse(textAsset);
		foreach (var group in doc.Root.Elements()) {
			string id = group.Attribute("id").Value;
			// A missing pos or rot child makes Element return null, so .Value throws and the load
			// ends.
			string posStr = group.Element("pos").Value;
			string [] posSplit = posStr.Split(',');
			Vector3 pos = new Vector3(float.Parse(posSplit[0], CultureInfo.InvariantCulture), float.Parse(posSplit[1], CultureInfo.InvariantCulture), float.Parse(posSplit[2], CultureInfo.InvariantCulture));
			
			string rotStr = group.Element("rot").Value;
			posSplit = rotStr.Split(',');
			Quaternion rot = Quaternion.Euler(float.Parse(posSplit[0], CultureInfo.InvariantCulture), float.Parse(posSplit[1], CultureInfo.InvariantCulture), float.Parse(posSplit[2], CultureInfo.InvariantCulture));

			NavalBattleUnitCoord unitCoord = new NavalBattleUnitCoord(pos, rot);
			// A repeated id overwrites the earlier entry.
			dic[id] = unitCoord;
		}
	}

	public NavalBattleUnitCoord GetCoord(string id){
		NavalBattleUnitCoord unitCoord = null;
		// A known id returns the stored instance itself, so changing its fields changes it for
		// every later caller. An unknown id gets a fresh coordinate at the origin with no
		// rotation.
		if(dic.ContainsKey(id)){
			unitCoord = dic[id];
		}
		else{
			unitCoord = new NavalBattleUnitCoord(Vector3.zero, Quaternion.identity);
		}
		return unitCoord;

	}
	
	public void UnitTest(){
		foreach(var kv in dic){
			Debug.Log("key:"+kv.Key+" pos:"+kv.Value.position + "  rot :" + kv.Value.rotation.eulerAngles);
		}
	}
}
