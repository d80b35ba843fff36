/*
 * Holds two exchange tables loaded from JSON config: a per-currency conversion cost from
 * "exchangeRate", and a list of named exchange offers from "exchangeRateExt". LoadConfig fills
 * both in turn, each clearing its collection first, and the getters then read them without further
 * parsing.
 */
using System;
using System.Collections.Generic;
using MyDebug;

public class ExchangeRateData
{
	public ExchangeRateID id;
	public CostType targetType;
	public int targetAmount;
	public CostType fromType;
	public int fromAmount;
	public int flag;


	public bool IsGoldToDarkCrystal
	{
		get{
			if (fromType == CostType.gold && targetType == CostType.darkCrystal) {
				return true;
			} else {
				return false;
			}
		}
	}

	public override string ToString ()
	{
		return string.Format ("[ExchangeRateData: id={0}, targetType={1}, targetAmount={2}, fromType={3}, fromAmount={4}, flag={5}]", id, targetType, targetAmount, fromType, fromAmount, flag);

	}
}

public class ExchangeRateMgr : DataMgrSingleton<ExchangeRateMgr> {

	private  Dictionary<CostType,Cost> costDic=new Dictionary<CostType, Cost> ();
	
	private  List<ExchangeRateData> dataList = new List<ExchangeRateData>(); 

	public List<ExchangeRateData> DataList {
		get {
			return dataList;
		}
	}

	protected override void LoadConfig ()
	{
		LoadExchangeRate ();
		LoadExchangeRateExt ();
	}
	private void LoadExchangeRate()
	{
		string jsonStr = ConfigDataHelper.ReadFileContent ("exchangeRate");
		Dictionary<string ,object> dic = MiniJSON.Json.Deserialize (jsonStr) as  Dictionary<string ,object>;
		costDic.Clear ();
		Type type = typeof(CostType);
		// Expects each key to be a CostType name mapping to an object of CostType names to
		// integers. costDic keeps one cost per source type, so if that object has several entries
		// the last one enumerated wins.
		foreach(KeyValuePair<string,object> entry in dic)
		{
			CostType fromType=(CostType)Enum.Parse(type,entry.Key);
			Dictionary<string ,object> toCostDic=entry.Value as Dictionary<string ,object>;
			foreach(KeyValuePair<string,object> pair in toCostDic)
			{
				
				CostType toType = (CostType)Enum.Parse(type,pair.Key);
				int val = int.Parse(pair.Value.ToString());
				Cost cost=new Cost(toType,val);
				costDic[fromType]=cost;
			}
		}

	}

	private void LoadExchangeRateExt()
	{
		string jsonStr = ConfigDataHelper.ReadFileContent ("exchangeRateExt");
		Dictionary<string, object> dic = MiniJSON.Json.Deserialize (jsonStr) as Dictionary<string, object>;
		dataList.Clear (); 
		Type idEnumType = typeof(ExchangeRateID);
		Type costEnumType = typeof(CostType);
		foreach(KeyValuePair<string ,object> entry in dic)
		{
			// Keys that are not ExchangeRateID names are skipped, but a recognised entry must have
			// all five fields or the dictionary lookup throws.
			if(!Enum.IsDefined(idEnumType,entry.Key))
				continue;
			ExchangeRateID id =  (ExchangeRateID)Enum.Parse(idEnumType,entry.Key);
			Dictionary<string ,object> tmpDic=entry.Value as Dictionary<string ,object>;
			ExchangeRateData data = new ExchangeRateData ();
			data.id=id;
			data.targetType= (CostType)Enum.Parse(costEnumType,tmpDic["targetType"].ToString());
			data.fromType = (CostType)Enum.Parse(costEnumType,tmpDic["fromType"].ToString());
			// The JSON field for the target quantity is "amount", not "targetAmount".
			data.targetAmount=int.Parse(tmpDic["amount"].ToString());
			data.fromAmount=int.Parse(tmpDic["fromAmount"].ToString());
			data.flag=int.Parse(tmpDic["flag"].ToString());
			dataList.Add(data);
		}
	}

	public Cost GetExchangeCost(CostType _cType)
	{
		Cost retVal = null;
		// A currency with no configured rate falls back to one unit of itself, so callers always
		// get a Cost.
		if (!costDic.TryGetValue (_cType, out retVal)) {
			retVal = new Cost(_cType,1);
		}
		return retVal;
	}

	public ExchangeRateData GetExchangeRateData(ExchangeRateID _id)
	{
		ExchangeRateData retData = null;
		// The first entry with the id wins; null is returned when none matches.
		foreach(ExchangeRateData data in dataList)
		{
			if(data.id == _id)
			{
				retData = data;
				break;
			}
		}
		return retData;
	}
	
}
