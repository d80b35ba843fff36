/*
 * Tracks how much paid premium time is left for each premium type, measured against server time.
 * LoadPremiumRecord rebuilds two dictionaries from a JSON record: the stored remaining amount, and
 * the server time that amount was counted from. GetTimeLeft subtracts the server time elapsed
 * since then, and IsActive, TakeSnapshoot and IsAnyActive all build on it. PurchasePremium changes
 * the same dictionaries locally before sending the request, so reads reflect the purchase at once.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

//this class is used to record and calculate finished hours and final time

public class PremiumRecordMgr 
{
	private PremiumRecordMgr()
	{
	}

	/// <summary>
	/// Created on the first read of Inst; the private constructor keeps this the only instance.
	/// </summary>
	private static PremiumRecordMgr _inst = null;
	public static PremiumRecordMgr Inst {
		get {
			if ( _inst == null )
			{
				_inst = new PremiumRecordMgr();
			}
			
			return _inst;
		}
	}
	
	
	/// <summary>
	/// Remaining amount per type as it stood at the matching startedTime entry, not the live value.
	/// </summary>
	Dictionary<PremiumType, double> timeLeft = new Dictionary<PremiumType, double>();


	Dictionary<PremiumType, double> startedTime = new Dictionary<PremiumType, double>();

	PremiumSnapshot snapshot = null;
	/// <summary>
	/// Built on first read; later reads return the stored flags until TakeSnapshoot runs again, so
	/// they can go stale as time passes.
	/// </summary>
	public PremiumSnapshot Snapshot
	{
		get
		{
			if ( snapshot == null )
			{
				TakeSnapshoot();
			}

			return snapshot;
		}
	}

	public string jsonStr;
	public void LoadPremiumRecord( string json )
	{
		jsonStr = json;
		Dictionary<string, object> data = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;

		// Both dictionaries are cleared before parsing, so a null or non-object JSON leaves no
		// premium active.
		startedTime.Clear();
		timeLeft.Clear();

		if (data != null)
		{
			foreach ( KeyValuePair<string, object> pair in data )
			{
				int premiumID = int.Parse(pair.Key);
				// Each value is "remaining@start" or just "remaining", e.g. "3600@1000" gives
				// timeLeft 3600 and startedTime 1000; InvariantCulture keeps the decimal point
				// independent of device locale.
				string[] vs = pair.Value.ToString().Split('@');

				// IDs sharing a type overwrite each other here, so the last one enumerated wins.
				PremiumType pType = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremiumType(premiumID);
				
				timeLeft[pType] = double.Parse(vs[0], System.Globalization.CultureInfo.InvariantCulture);
				
				if ( vs.Length == 2 )
				{
					startedTime[pType] = double.Parse(vs[1], System.Globalization.CultureInfo.InvariantCulture);
				}
				else
				{
					startedTime[pType] = 0;
				}
			}
		}
	}

	/// <summary>
	/// Result is stored remaining minus server time elapsed since start, clamped at 0. Example:
	/// timeLeft 3600, startedTime 1000 and ServerTime 2000 give 2600; at ServerTime 5000 it gives
	/// 0. A type with no entry returns 0.
	/// </summary>
	public float GetTimeLeft(PremiumType _pType)
	{
		double left = 0.0f;

		if ( timeLeft.ContainsKey(_pType) )
		{
			left = timeLeft[_pType];
		}

		if ( left > 0 )
		{
			double started = 0;
			if ( startedTime.ContainsKey(_pType) )
			{
				started = startedTime[_pType];
			}

			left -= (MonoBehaviourSingleton<TimeManager>.inst.ServerTime - started);
		}

		if ( left < 0 )
		{
			left = 0.0;
		}
		
		return (float)left;
	}

	public float GetTimeLeft(int _premiumID)
	{
		PremiumType pType = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremiumType(_premiumID);
		return GetTimeLeft(pType);
	}

	public bool IsActive(PremiumType _pType )
	{
		return GetTimeLeft(_pType) > 0.0f;
	}

	/// <summary>
	/// waresID indexes p.time to pick the added amount. If time still remains, extra is added to
	/// the stored amount and the start is kept: stored 3600 from 1000, now 2000, extra 1800 gives
	/// stored 5400 and 4400 left. Otherwise the timer restarts at now with only extra.
	/// </summary>
	public void PurchasePremium( int _premiumID, int waresID )
	{
		Premium p = DataMgrSingleton<PremiumDataMgr>.Inst.GetPremium(_premiumID);
		if ( p == null )
			return;

		PremiumType pType = p.type;
		float expired = GetTimeLeft(pType);
		int extra = p.time[waresID];
		double now = MonoBehaviourSingleton<TimeManager>.inst.ServerTime;


		if ( expired > 0 )
		{
			if ( timeLeft.ContainsKey(pType))
			{
				timeLeft[pType] = timeLeft[pType] + extra;
			}
			else
			{
				timeLeft[pType] = extra;
				startedTime[pType] = now;
			}
		}
		else
		{
			//expired <= 0
			timeLeft[pType] = extra;
			startedTime[pType] = now;
		}




		// The same now used locally is sent with the request, so both sides count from one start
		// time.
		MonoSingleton<Client>.inst.Request("PurchasePremium",
			_premiumID, 
			waresID,
			now
			);
	}

	/// <summary>
	/// Reuses the existing snapshot object, so a reference taken from Snapshot sees the refreshed
	/// flags.
	/// </summary>
	public void TakeSnapshoot()
	{
		if ( snapshot == null )
		{
			snapshot = new PremiumSnapshot();
		}

		snapshot.gold = IsActive(PremiumType.Gold);
		snapshot.xp = IsActive(PremiumType.Exp);
		snapshot.attack = IsActive(PremiumType.Attack);
		snapshot.armor = IsActive(PremiumType.Armor);
	}

	//判断时间是否开始
	public bool IsAnyActive()
	{
		bool anyactive = false;
		// Only types with a startedTime entry, meaning loaded or purchased ones, are checked; the
		// loop stops at the first active one.
		foreach( PremiumType pt in startedTime.Keys )
		{
			anyactive = IsActive(pt);

			if ( anyactive )
				break;
		}

		return anyactive;
	}
}

public class PremiumSnapshot
{
	public bool xp;
	public bool gold;
	public bool attack;
	public bool armor;

	public PremiumSnapshot()
	{}

	static Dictionary<string, int> pl = new Dictionary<string, int>()
	{
		{ "xp", 1},
		{"gold", 2},
		{"attack",3},
		{"armor",4}
	};

	/// <summary>
	/// Names come out in the fixed order xp, gold, attack, armor.
	/// </summary>
	public List<string> ToList()
	{
		List<string> v = new List<string>() ;
		if ( xp )
			v.Add("xp");
		if ( gold )
			v.Add("gold");
		if ( attack )
			v.Add("attack");
		if ( armor )
			v.Add("armor");
		
		return v;
	}

	/// <summary>
	/// Only ever sets flags to true and ignores unknown strings, so it copies a list exactly only
	/// onto a fresh snapshot.
	/// </summary>
	public void FromList( List<string> list )
	{
		if ( list == null )
			return;

		foreach( string str in list )
		{
			switch( str )
			{
			case "xp":
				xp = true;
				break;
			case "gold":
				gold = true;
				break;
			case "attack":
				attack = true;
				break;
			case "armor":
				armor = true;
				break;
			}
		}
	}
}
