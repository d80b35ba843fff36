/*
 * Loads two JSON configs into lookup tables: one maps a 1-based node position to the positions
 * listed before it, the other maps a plane name to its tech ids ordered by position. LoadConfig
 * fills both tables, and the getters then translate between position and tech id for a plane. When
 * a key is missing, they log an error and return a fallback value.
 */
using System.Collections.Generic;
using MyDebug;
using System;
//节点的id号
//和
//其对应的位置要其他节点的位置比较
public class TechnologyTreeMgr : DataMgrSingleton<TechnologyTreeMgr>{
	//固定的id数量
	int totalTechNum = 0;
	/// <summary>
	/// This is the highest position key in the fixed-position config, not a count of entries: keys
	/// 1, 2 and 5 give 5.
	/// </summary>
	public int TotalTechNum{get{ return totalTechNum;}}
	Dictionary<int,List<int>> fixedPosTree = new Dictionary<int, List<int>>();
	Dictionary<string,List<int>> techMapIdDic = new Dictionary<string, List<int>>();
	protected override void LoadConfig(){
		LoadFixedIdTree();
		LoadTechMapIdDic();

	}
	/// <summary>
	/// Each JSON entry maps a position string to a comma-separated string of integers, so "3":
	/// "1,2" stores 3 -&gt; [1,2]; a non-string value fails the cast.
	/// </summary>
	void LoadFixedIdTree(){
		fixedPosTree.Clear();
		string configStr = ConfigDataHelper.ReadFileContent("techFixedPosTree");
		Dictionary<string,object> dicDeserialize = MiniJSON.Json.Deserialize(configStr) as Dictionary<string,object>;
		totalTechNum = 0;
		foreach( KeyValuePair<string,object> j in dicDeserialize){
			int curPos = int.Parse(j.Key);
			string str = (string)j.Value;
			string[] strArray = str.Split(',');
			List<int> strList = new List<int>();
			foreach( string nameStr in strArray){
				strList.Add (int.Parse(nameStr));
			}
			fixedPosTree.Add (curPos,strList);
			if(curPos > totalTechNum){
				totalTechNum = curPos;
			}
		}
	}

	/// <summary>
	/// Same format as the fixed tree, but keyed by plane name; list index plus one is the position,
	/// so "X": "101,102" puts 101 at position 1.
	/// </summary>
	void LoadTechMapIdDic(){
		techMapIdDic.Clear();
		string configStr = ConfigDataHelper.ReadFileContent("techIdMap");
		Dictionary<string,object> dicDeserialize = MiniJSON.Json.Deserialize(configStr) as Dictionary<string,object>;
		foreach( KeyValuePair<string,object> j in dicDeserialize){
			string curPlaneName = j.Key;
			string str = (string)j.Value;
			string[] strArray = str.Split(',');
			List<int> strList = new List<int>();
			foreach( string pos in strArray){
				strList.Add (int.Parse(pos));
			}
			techMapIdDic.Add(curPlaneName,strList);
		}
	}

	//得到节点前面的点
	//_curPos is start from 1.
	public List<int> GetPrePos(int _curPos){
		List<int> posList = null;
		if(fixedPosTree.ContainsKey(_curPos))
		{
			posList = fixedPosTree[_curPos];
		}
		else {
			posList = new List<int>();
			posList.Add (_curPos);
			Debug.LogError(_curPos + " invalid");
		}
		return posList;
	}
	public int GetTechIdOnPosition(string _planeName, int _pos){
		int result = 0;
		if(techMapIdDic.ContainsKey(_planeName)){
			List<int> techList = techMapIdDic[_planeName];
			// Positions are 1-based, hence the minus one; a position past the end logs and returns
			// 0.
			if(_pos <= techList.Count){
				result = techList[_pos - 1];
			}else {
				Debug.LogError ("_pos:" + _pos + " out ");
			}
		}else {
			// An unconfigured plane falls back to treating the position as the tech id.
			result = _pos;
			Debug.LogError(_planeName + "   not config in tree");
		}
		return result;
	}

	/// <summary>
	/// Linear search for the first match, returned as a 1-based position; 0 means the plane is
	/// unknown or the id is not in its list.
	/// </summary>
	public int GetTechPosition(string _planeName, int _techId){
		int pos = 0;
		if(techMapIdDic.ContainsKey(_planeName)){
			List<int> posList = techMapIdDic[_planeName];
			for(int i=0;i < posList.Count;i ++){
				if(posList[i] == _techId){
					pos = i + 1;
					break;
				}
			}
		}
		return pos;
	}

	/// <summary>
	/// For a known plane this returns the stored list itself, so changes by the caller alter the
	/// table.
	/// </summary>
	public List<int> GetPlaneTechList(string planeName){
		List<int> result = null;
		if(techMapIdDic.ContainsKey (planeName)){
			result = techMapIdDic[planeName];
		}else {
			result = new List<int>();
			Debug.LogError(planeName + "  not confi technology list!");
		}
		return result;
	}
	

	public void Test(){
		Debug.Log(MiniJSON.Json.Serialize(fixedPosTree));
		Debug.Log(MiniJSON.Json.Serialize(techMapIdDic));
	}
}
