/*
 * Loads a table mapping each level to the minimum experience for it from the "expData" JSON
 * object, with MaxLevel the highest key loaded. It answers level, threshold, level-up cost and
 * progress queries from that table.
 */
using System.Collections.Generic;

public class ExpDataMgr:DataMgrSingleton<ExpDataMgr>{
	private int maxLevel;
	public int MaxLevel{
		get{return maxLevel;}
	}
	private Dictionary<int,int> dataDic = new Dictionary<int,int>();

	protected override void LoadConfig(){
		dataDic.Clear();
		string textAsset = ConfigDataHelper.ReadFileContent("expData");
		Dictionary<string,object> dic = MiniJSON.Json.Deserialize(textAsset) as Dictionary<string,object>;
		foreach(KeyValuePair<string,object> kv in dic){
			int level = int.Parse(kv.Key);
			// Each value must be a JSON string such as "120"; any other value makes the cast
			// throw.
			int exp = int.Parse((string)kv.Value);
			dataDic.Add(level,exp);
			if(level > maxLevel){
				maxLevel = level;
			}
			
		}
	}

	/// <summary>
	/// 最低多少经验升级
	/// </summary>
	public int GetMinExp(int _level){
		_level = UnityEngine.Mathf.Clamp(_level,1,maxLevel);
		int result = 0;
		// A level missing from the table yields int.MaxValue, so no amount of experience reaches
		// it.
		if(!dataDic.TryGetValue(_level,out result)){
			result = int.MaxValue;
		}
		return result;
	}

	/// <summary>
	/// 升级需要多少经验
	/// </summary>
	public int GetLevelUpNeedExp(int _level){
		int result = 0;
		if(_level>=MaxLevel){
			result = int.MaxValue;
		}
		else{
			result = GetMinExp(_level + 1)-GetMinExp(_level);
		}
		return result;
	}

	/// <summary>
	/// 根据经验获取等级
	/// </summary>
	public int GetLevel(int _exp){
		int level = 1;
		for(int i = 1; i <= maxLevel; i++){
			if(_exp >= GetMinExp(i)){
				level = i;
			}
		}
		return level;
	}
	
	/// <summary>
	/// 获取等级的升级进度0-1
	/// </summary>
	public float CalcLevelProgress(int _exp){
		if(_exp < 0){
			_exp = 0;
		}
		float result = 0;
		
		int level = GetLevel(_exp);
		if(level >= MaxLevel){
			return 1;
		}
		// With thresholds of 100 for level 2 and 300 for level 3, 200 exp gives level 2 and a
		// progress of (200-100)/(300-100) = 0.5.
		result = (float)(_exp - GetMinExp(level))/(float)GetLevelUpNeedExp(level);
		return result;
	}
}
