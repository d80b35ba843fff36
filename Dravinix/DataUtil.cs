/*
 * Static helpers that turn delimited config strings and loosely typed dictionaries, such as those
 * from JSON, into costs, cost types and number or string lists. The list parsers split on a
 * separator and convert each piece. Only ParseCost catches its own failures, so the other parsers
 * throw on a bad entry. The TryGet methods fall back to a default when the key is absent, and the
 * numeric ones also do so when the value will not parse.
 */
using UnityEngine;
using System;
using MiniJSON;
using MyDebug;
using System.Collections.Generic;
using System.Linq;

public class DataUtil {


	/// <summary>
	/// Splits on split1 first, then each piece on split2, so "gold|100,gold|5" with the defaults
	/// gives two costs; pieces that ParseCost turns into Cost.None are left out, so bad input
	/// shortens the list rather than throwing.
	/// </summary>
	public static List<Cost> ParseCostList(string str, char split1=',',char split2='|')
	{
		List<Cost> costList = new List<Cost>();
		string[] splitList= str.Split(split1);
		for (int i=0 ; i<splitList.Length; ++i)
		{
			Cost _c= ParseCost(splitList[i],split2);
			if (_c!=Cost.None)
				costList.Add(_c);
		}
		return costList;
	}

	public static  Cost ParseCost(string str,char split='|')
	{
		try {
			// Needs at least two parts: the type name, matched ignoring case, then an integer; a
			// missing part or bad value lands in the catch and yields Cost.None.
			string[] splitList= str.Split(split);
			CostType _cType=(CostType)Enum.Parse(typeof(CostType),splitList[0],true);
			int _value = int.Parse(splitList[1]);
			return new Cost(_cType,_value);
		} catch(Exception e){
			MyDebug.Debug.LogError("数据:"+str+" 格式错误,需要处理."+e);
			return Cost.None;
		}
	}

	public static List<int> ParseIntList(string str, char split='|')
	{
		List<int> valList = new List<int>();
		// An empty string splits into one empty piece, which int.Parse rejects, so empty input
		// throws here.
		string[] splitList= str.Split(split);
		for (int i=0 ; i<splitList.Length; ++i)
		{
			int _v=int.Parse(splitList[i]);
			valList.Add(_v);
		}
		return valList;
	}
	public static List<float> ParseFloatList(string str, char split='|')
	{
		List<float> valList = new List<float>();
		string[] splitList= str.Split(split);
		for (int i=0 ; i<splitList.Length; ++i)
		{
			float _v=float.Parse(splitList[i], System.Globalization.CultureInfo.InvariantCulture);
			valList.Add(_v);
		}
		return valList;
	}

	public static List<string> ParseStringList(string str, char split=',')
	{
		List<string> strList = new List<string>();
		string[] splitList= str.Split(split);
		for (int i=0 ; i<splitList.Length; ++i)
		{
			strList.Add(splitList[i]);
		}
		return strList;
	}

	public static CostType ParseCostType(string strVal)
	{
		CostType _cType=(CostType)Enum.Parse(typeof(CostType),strVal,true);
		return _cType;
	}
	public static List<CostType> ParseCostTypeList(string str, char split='|')
	{
		List<CostType> ctList=new List<CostType>();
		string[] splitList= str.Split(split);
		for (int i=0 ; i<splitList.Length; ++i)
		{
			ctList.Add(ParseCostType(splitList[i]));
		}
		return ctList;
	}

	public static int TryGetInt(Dictionary<string,object> dic,string key,int defaultVal=0)
	{
		int retVal = defaultVal;
		if (dic.ContainsKey (key)) {
			object val = dic[key];
			// A boxed int is used as is; any other value, including other numeric types, goes
			// through its string form, and the default is restored if that fails to parse.
			if(val is Int32){
				retVal = (int)val;
			}else if (!int.TryParse (val.ToString (), out retVal)) {
				retVal =defaultVal;
			}
		}
		return retVal;
	}
	
	public static float TryGetFloat(Dictionary<string,object> dic,string key,float defaultVal=0)
	{
		float retVal = defaultVal;
		if (dic.ContainsKey (key)) {
			object val = dic[key];
			if(val is float){
				retVal = (float)val;
			}else if (!float.TryParse (val.ToString (), out retVal)) {
				retVal =defaultVal;
			}
		}
		return retVal;
	}

	public static double TryGetDouble(Dictionary<string,object> dic,string key,double defaultVal=0)
	{
		double retVal = defaultVal;
		if (dic.ContainsKey (key)) {
			object val = dic[key];
			if(val is double){
				retVal = (double)val;
			}else if (!double.TryParse (val.ToString (), out retVal)) {
				retVal =defaultVal;
			}
		}
		return retVal;
	}
	
	public static string TryGetString(Dictionary<string,object> dic,string key,string defaultVal="")
	{
		string retVal = defaultVal;
		if (dic.ContainsKey (key)) {
			object val = dic [key];
			if (val is string) {
				retVal = (string)val;
			}else{
				retVal =val.ToString();
			}
		}
		return retVal;
	}

	//parse float from string, support "%"
	public static float ParseFloat(string _value)
	{
		float val = 0;
		// Null or empty input gives 0; a value containing % is divided by 100 after the sign is
		// replaced.
		if (!string.IsNullOrEmpty (_value)) {
			if(_value.Contains("%"))
			{
				val = float.Parse(_value.Replace('%','\0'))/100;
			}
			else{
				val = float.Parse(_value);
			}
		}
		return val;
	}
	
	//---Dictory
	public static CostType TryGetCostType(Dictionary<string,object> dic,string key,CostType defaultVal=CostType.none)
	{
		CostType retVal = defaultVal;
		if (dic.ContainsKey (key)) {
			object val=dic[key];
			// Unlike the numeric getters, a present but unrecognised name is not caught and throws
			// from Enum.Parse instead of returning the default.
			retVal = ParseCostType(val.ToString());
		}
		return retVal;
	}

}
