/*
 * Keeps the remaining rental time of each cannon and missile and which of each is active, in a
 * single object that survives scene loads. Four Load calls fill the records, and a
 * "ResetServerTime" message marks server time as valid. Once both have happened, and then every
 * second, UpdateTimeLeft replaces an expired active weapon with a paid weapon that still has time,
 * or else a free one. Time counts down only for the two active weapons, measured from
 * activeCannonTime and activeMissileTime. Purchases add time, switch to the bought weapon and send
 * a request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WeaponRecordMgr : MonoBehaviour {
	private	static WeaponRecordMgr _inst = null;
	public WeaponSnapshot Snapshot {
		get {
			if(snapshot == null) {
				TakeSnapshot();
			}
			return snapshot;
		}
	}
	// For single mission
	private WeaponSnapshot snapshot;
	
	/// <summary>
	/// Stored remaining seconds per weapon name. For the active weapon, this value is the amount
	/// left at the matching active time stamp, not the amount left now.
	/// </summary>
	private Dictionary<string, double> cannonTimeLeft = new Dictionary<string, double>();
	private Dictionary<string, double> missileTimeLeft = new Dictionary<string, double>();
	
	private string activeCannon = "AGUN";
	private string activeMissile = "STDM";
	/// <summary>
	/// Server time at which the active weapon's stored value was last valid. The countdown is
	/// ServerTime minus this value.
	/// </summary>
	private double activeCannonTime;
	private double activeMissileTime;
	
	/// <summary>
	/// Counts Load calls. The first update needs all four to have arrived.
	/// </summary>
	private int loadModel = 0;
	private bool updated = false;
	private bool resettedServerTime = false;
	
	public static WeaponRecordMgr Inst {
		get {
			if(_inst == null) {
				_inst = FindObjectOfType(typeof(WeaponRecordMgr)) as WeaponRecordMgr;
				if(_inst == null) {
					GameObject me = new GameObject("WeaponRecordMgr");
					_inst = me.AddComponent<WeaponRecordMgr>();
				}
			}
			return _inst;
		}
	}
	
	private void Awake() {
		// A second instance destroys itself, so Inst and the repeating timer stay on one object.
		if(_inst != null && _inst != this) {
			UnityEngine.Object.Destroy(gameObject);
			return;
		}
		_inst = this;
		DontDestroyOnLoad(gameObject);
		// Invoke 初始化不能放在其他event handler中，如return时的OnApplicationPause和OnApplicationQuit
		InvokeRepeating("UpdateTimeLeft", 1, 1);
		//初始化的时候需要serverTime
		Messenger.AddListener("ResetServerTime", OnResetServerTime);
	}
	
	private void OnDestroy() {
		Messenger.RemoveListener("ResetServerTime", OnResetServerTime);
	}
	
	/// <summary>
	/// {"AGUN":1464685372,"BGUN":1464685373}
	/// </summary>
	public void LoadCannonTimeLeftRecord(Dictionary<string, int> _recordData) {
		cannonTimeLeft.Clear();
		if(_recordData != null) {
			foreach (KeyValuePair<string, int> pair in _recordData) {
				if(DataMgrSingleton<WeaponAttrMgr>.Inst.IsFreeWeapon(pair.Key)) {
					//设为未购买，免费时间=0；主要是为了登录的时候，如果免费弹药拿到的免费时间不为0，造成免费弹药变为购买。
					cannonTimeLeft[pair.Key] = 0;       
				}
				else {
					cannonTimeLeft[pair.Key] = pair.Value;
				}
			}
		}
		AddLoadModel();
	}

	/// <summary>
	/// {"FBOMB":1464685372,"CBOMB":1464685373}
	/// </summary>
	public void LoadMissileTimeLeftRecord(Dictionary<string, int> _recordData) {
		missileTimeLeft.Clear();
		if(_recordData != null) {
			foreach (KeyValuePair<string, int> pair in _recordData) {
				if(DataMgrSingleton<WeaponAttrMgr>.Inst.IsFreeWeapon(pair.Key)) {
					missileTimeLeft[pair.Key] = 0;
				}
				else {
					missileTimeLeft[pair.Key] = pair.Value;
				}
			}
		}
		AddLoadModel();
	}
	
	/// <summary>
	/// AGUN:1464685372
	/// </summary>
	public void LoadActiveCannonRecord(string _recordData) {
		// A null or empty record leaves the active cannon unchanged but still counts as one load.
		if(!string.IsNullOrEmpty(_recordData)) {
			string[] weaponArray = _recordData.Split(':');
			if(weaponArray.Length == 2) {
				activeCannon = weaponArray[0];
				// The time stamp is parsed with the invariant culture. A malformed number throws
				// FormatException.
				activeCannonTime = double.Parse(weaponArray[1], System.Globalization.CultureInfo.InvariantCulture);
			}
			else {
                // Any record that does not split into exactly name and time falls back to the free
                // cannon with a time stamp of 0.
                activeCannon = DataMgrSingleton<WeaponAttrMgr>.Inst.FreeCannon;
				activeCannonTime = 0;
			}
		}
		AddLoadModel();
	}

	/// <summary>
	/// FBOMB:1464685372
	/// </summary>
	public void LoadActiveMissileRecord(string _recordData) {
		if(!string.IsNullOrEmpty(_recordData)) {
			string[] weaponArray = _recordData.Split(':');
			if(weaponArray.Length == 2) {
				activeMissile = weaponArray[0];
				activeMissileTime = double.Parse(weaponArray[1], System.Globalization.CultureInfo.InvariantCulture);
			}
			else {
				activeMissile = DataMgrSingleton<WeaponAttrMgr>.Inst.FreeMissile;
				activeMissileTime = 0;
			}
		}
		AddLoadModel();
	}

	#region time
	
	private void AddLoadModel() {
		loadModel++;
		// Whichever comes last, the fourth load or OnResetServerTime, triggers the first update.
		// The counter is reset afterwards so later loads start a new round of four.
		if(resettedServerTime && loadModel >= 4) {
			UpdateTimeLeft();
			loadModel = 0;
		}
	}
	
	/// <summary>
	/// Called every second; also called during initialization
	/// </summary>
	private void UpdateTimeLeft() {
		if (!resettedServerTime) return;
		
		updated = true;
		// A weapon is replaced only when its time has run out. FindCanEquipWeapon may return the
		// current name, and in that case nothing changes.
		double tempCannonTimeLeft = GetWeaponTimeLeft(activeCannon);
		if(tempCannonTimeLeft <= 0) {
			string newCannon = FindCanEquipWeapon(DataMgrSingleton<WeaponAttrMgr>.Inst.CannonNames);
			if(newCannon != activeCannon) {
				SwitchCannon(newCannon);
			}
		}
		double tempMissileTimeLeft = GetWeaponTimeLeft(activeMissile);
		if(tempMissileTimeLeft <= 0) {
			string newMissile = FindCanEquipWeapon(DataMgrSingleton<WeaponAttrMgr>.Inst.MissileNames);
			if(newMissile != activeMissile) {
				SwitchMissile(newMissile);
			}
		}
	}
	
	/// <summary>
	/// Switches cannon, called by UpdateTimeLeft
	/// </summary>
	private void SwitchCannon(string _newCannonName) {
		// The outgoing weapon's stored time is set to zero, and the countdown reference restarts
		// at the current server time for the new weapon.
		cannonTimeLeft[activeCannon] = 0;
		activeCannonTime = TimeManager.Inst.ServerTime;
		activeCannon = _newCannonName;
		Messenger.Broadcast("SwitchActiveWeapon");
	}
	
	/// <summary>
	/// Switches missile, called by UpdateTimeLeft
	/// </summary>
	private void SwitchMissile(string _newMissileName) {
		missileTimeLeft[activeMissile] = 0;
		activeMissileTime = TimeManager.Inst.ServerTime;
		activeMissile = _newMissileName;
		Messenger.Broadcast("SwitchActiveWeapon");
		Messenger<string>.Broadcast("SwitchMissileInMenu", _newMissileName);
	}
	
	/// <summary>
	/// Finds a weapon which is free or has time left; called by UpdateTimeLeft
	/// </summary>
	private string FindCanEquipWeapon(List<string> weaponNames) {
		// This returns the first paid weapon with time left if one exists, otherwise the first
		// free weapon, otherwise an empty string. For [free A, paid B with no time, paid C with
		// time], the result is C.
		string weaponCanSwitch = string.Empty;
		
		foreach (string weaponName in weaponNames) {
			bool canEquip = IsWeaponCanEquip(weaponName);
			if(canEquip) {
				WeaponAttr wa = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(weaponName);
				// If weapon is free, must update time left for other weapon
				if(wa.IsFree) {
					if(string.IsNullOrEmpty(weaponCanSwitch)) {
						// Save the first matching free weapon, until we find a weapon that has time left
						weaponCanSwitch = wa.Code;
					}
				}
				else {
					// If the weapon is not free then set it as the coming new weapon
					weaponCanSwitch = wa.Code;
					break;
				}
			}
		}
		return weaponCanSwitch;
	}
	
	/// <summary>
	/// This picks the equippable weapon with the highest ID and returns an empty string when none
	/// can be equipped.
	/// </summary>
	private string FindStrongestWeapon(List<string> weaponNames) {
		float maxWeaponID = int.MinValue;
		string activeWeaponName = string.Empty;
		foreach (string weaponName in weaponNames) {
			bool canEquip = IsWeaponCanEquip(weaponName);
			if(canEquip) {
				WeaponAttr wa = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(weaponName);
				if(wa.ID > maxWeaponID) {
					maxWeaponID = wa.ID;
					activeWeaponName = weaponName;
				}
			}
		}
		return activeWeaponName;
	}
	#endregion
	
	#region public interfaces
	/// <summary>
	/// Check if weapon has time left or is free
	/// </summary>
	public bool IsWeaponCanEquip(string _weaponName) {
		bool canEquip = false;
		double timeLeft = GetWeaponTimeLeft(_weaponName);
		if(timeLeft > 0) {
			canEquip = true;
		}
		else {
			WeaponAttr wa = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(_weaponName);
			if(wa.IsFree) {
				canEquip = true;
			}
		}
		return canEquip;
	}
	
	/// <summary>
	/// Check if weapon is active
	/// </summary>
	public bool IsWeaponActive(string _weaponName) {
		if(_weaponName == activeCannon || _weaponName == activeMissile) {
			return true;
		}
		return false;
	}
	
	public double GetWeaponTimeLeft(string _weaponName) {
		double tempSavedTimeLeft = 0,tempSavedTime = 0;
		// Cannon records are checked first, so a name present in both dictionaries is read as a
		// cannon. An unknown name counts as 0.
		if(cannonTimeLeft.ContainsKey(_weaponName)) {
			tempSavedTimeLeft = cannonTimeLeft[_weaponName];
			tempSavedTime = activeCannonTime;
		}else if(missileTimeLeft.ContainsKey(_weaponName)) {
			tempSavedTimeLeft = missileTimeLeft[_weaponName];
			tempSavedTime = activeMissileTime;
		}else {
			tempSavedTimeLeft = 0;
		}
		double timeLeft = 0;
		// Only subtract for active weapons since we don't want 'time left' for non-active weapons to be subtracted
		if(IsWeaponActive(_weaponName)) {
			// Example: a stored value of 3600 with activeCannonTime 1000 and ServerTime 1600
			// leaves 3000 seconds.
			double timePassed = TimeManager.Inst.ServerTime - tempSavedTime;
			timeLeft = tempSavedTimeLeft - timePassed;
		}
		else {
			timeLeft = tempSavedTimeLeft;
		}
		
		// Expired time is clamped to 0, never negative.
		if(timeLeft < 0) {
			timeLeft = 0;
		}
		return timeLeft;
	}
	
	public string GetActiveCannon() {
		return activeCannon;
	}
	
	public string GetActiveMissile() {
		return activeMissile;
	}
	
	public string GetSnapshotCannon() {
		return Snapshot.cannon;
	}
	
	public string GetSnapshotMissile() {
		return Snapshot.missile;
	}
	#endregion
	
	#region request purchase
	/// <summary>
	/// Request purchase
	/// </summary>
	public void PurchaseWeapon(string weaponName, int waresID) {
		WeaponAttr weaponAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(weaponName);
		WeaponWares waresAttr = null;
		if (waresID < weaponAttr.WaresList.Count)
		{
			waresAttr = weaponAttr.WaresList[waresID];
		}
		// Time is added locally before the server request is sent, so the countdown and the switch
		// happen at once.
		AddWeaponLeftTime(weaponName, waresAttr.Time);

		if(weaponAttr.WType == WeaponType.Cannon) {
			if(weaponName != activeCannon) {
				SwitchCannon(weaponName);
			}
			RequestPurchaseCannon(weaponName, waresID);
		}
		else if(weaponAttr.WType == WeaponType.Missile) {
			if(weaponName != activeMissile) {
				SwitchMissile(weaponName);
			}
			RequestPurchaseMissile(weaponName, waresID);
		}
	}
    public void AddWeaponLeftTime(string weaponName, int time)
    {
        WeaponAttr weaponAttr = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(weaponName);
        Dictionary<string, double> weaponTimeLeft = null;
        if (weaponAttr.WType == WeaponType.Cannon)
        {
            weaponTimeLeft = cannonTimeLeft;
        }
        else if (weaponAttr.WType == WeaponType.Missile)
        {
            weaponTimeLeft = missileTimeLeft;
        }

        if (weaponTimeLeft != null)
        {
            // GetWeaponTimeLeft already subtracts the elapsed time for an active weapon, so
            // storing the sum and resetting the time stamp to now keeps the countdown continuous.
            weaponTimeLeft[weaponName] = GetWeaponTimeLeft(weaponName) + time;
            if (weaponAttr.WType == WeaponType.Cannon)
            {
                activeCannonTime = TimeManager.Inst.ServerTime;
            }
            else if (weaponAttr.WType == WeaponType.Missile)
            {
                activeMissileTime = TimeManager.Inst.ServerTime;
            }
        }

        // Running the update at once lets an expired weapon be replaced in the same call.
        UpdateTimeLeft();
    }

	private void RequestPurchaseCannon(string weaponName, int waresID) {
		Statistics.inst.RecordBuyCannon();
        MonoSingleton<Client>.inst.Request("PurchaseCannon", new object[] { weaponName, waresID });
	}
	
	private void RequestPurchaseMissile(string weaponName, int waresID) {
		Statistics.inst.RecordBuyMissile();
        MonoSingleton<Client>.inst.Request("PurchaseMissile", new object[] { weaponName, waresID });
	}
		
	/// <summary>
	/// Get refund of weapon if time left not zero
	/// </summary>
	public Cost GetRefund(string _weaponName) {
		Cost refund = null;
		double timeLeft = GetWeaponTimeLeft(_weaponName);
		if(timeLeft > 0) {
			WeaponAttr wa = DataMgrSingleton<WeaponAttrMgr>.Inst.GetWeaponAttr(_weaponName);
			WeaponWares wr = wa.WaresList[wa.WaresList.Count - 1];
			CostType currency = wr.Cost.CostType;
			// The refund is prorated against the last wares entry and truncated. For example, a
			// cost of 100 for 3600 seconds with 1800 seconds left gives 50.
			int value = (int)(wr.Cost.CostValue * ((float)timeLeft / wr.Time));
			refund = new Cost(currency, value);
		}
		// A weapon with no time left refunds zero gold instead of returning null.
		if (refund == null) {
			refund = new Cost(CostType.gold, 0);
		}

		return refund;
	}
    #endregion

    /// <summary>
	/// Save the current equipment when the mission first start.
	/// 上一局任务开始时装备的武器
	/// </summary>
	public void TakeSnapshot() {
		// The snapshot object is reused, and only its cannon and missile fields are overwritten.
		if(snapshot == null) {
			snapshot = new WeaponSnapshot();
		}
		snapshot.cannon = activeCannon;
		snapshot.missile = activeMissile;
	}
	
	public void ClearWeapon() {
		// Passing null empties both time dictionaries and leaves the active names as they are. The
		// four calls also count as a full load round.
		LoadCannonTimeLeftRecord(null);
		LoadMissileTimeLeftRecord(null);
		LoadActiveCannonRecord(null);
		LoadActiveMissileRecord(null);
	}
	
	private void OnResetServerTime() {
		resettedServerTime = true;

		// Updates right away only if all four loads arrived before server time was valid and no
		// update has run yet.
		if(!updated && loadModel >= 4) {
			loadModel = 0;
			UpdateTimeLeft();
		}
	}

}
