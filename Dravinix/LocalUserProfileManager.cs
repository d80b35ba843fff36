/*
 * Keeps per-user local settings and progress flags in PlayerPrefs, and prefixes every key with the
 * current user id. ImportLocalUserData loads plane choices, control settings and the list of newly
 * unlocked planes into other managers and cached fields. It also flags game modes whose unlock
 * level was crossed since the last recorded level. Typed getters write the default back when a key
 * is missing, while the NotSet variants leave storage untouched; the mode flags rely on this to
 * tell "never stored" apart from "stored false". Changes are flushed to disk on pause and on quit.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;
using Debug = MyDebug.Debug;

public class LocalUserProfileManager : MonoSingleton<LocalUserProfileManager>
{
    /// <summary>
    /// Player level saved by the last RecordPlayerLevel run; it is compared with the current level
    /// to find which unlock thresholds were just crossed.
    /// </summary>
    private const string KEY_RecordedLev = "RecordedLev";
    private const string KEY_CareerModeNew = "NewModeCareer";
    private const string KEY_NavalBattleModeNew = "NewModeNavalBattle";
    private const string KEY_Pvp2ModeNew = "NewModePvp2";
    private const string KEY_LevelRaceModeNew = "NewModeLevelRace";
    private const string KEY_ChatRoomNew = "NewChatRoom";
    private const string KEY_PvpRoomNew = "NewPvpRoom";

    /// <summary>
    /// In-memory copy of the "NewUnlockPlane" JSON array; each change to it is written back as
    /// serialized JSON.
    /// </summary>
    private List<string> newUnlockPlane = new List<string>();

    private void Awake()
    {
        // Survives scene loads, so the pause and quit handlers below can still save.
        DontDestroyOnLoad(gameObject);
    }

    void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            Save();
        }
    }

    void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// Must run after UserProfile.inst.id is set, since every key read here is prefixed by that id
    /// in MakeKey.
    /// </summary>
    public void ImportLocalUserData()
    {
        // 检查新解锁的飞机
        LoadNewUnlockPlane();

        // 读档
        PlaneRecordMgr.inst.CurrentPlane = GetString("CurrentPlane", "J7");
        PlaneRecordMgr.inst.Plane1 = GetString("Plane1", string.Empty);
        PlaneRecordMgr.inst.Plane2 = GetString("Plane2", string.Empty);
        PlaneRecordMgr.inst.Plane3 = GetString("Plane3", string.Empty);

        LevelRaceRecordMgr.Inst.LoadChoosePlane();
        NavalBattlePlaneRecordMgr.Inst.LoadNavalBattleChoosePlane();
        NavalBattleRewardTimeMgr.Inst.LoadRewardResetTime();
        WeaponRecordHelper.LoadLocalActiveWeapon();

        // New Mode
        RecordPlayerLevel();

        // Setting
        isControlPad = GetBool("IsControlPad", false);
        // Besides caching values for the IsControlPad, IsRevertY and IsOpenDFM properties, these
        // GetBool calls store false for any missing key.
        isRevertY = GetBool("IsRevertY", false);
        isOpenDFM = GetBool("OpenDFM", false);
    }

    public bool CareereModeNew
    {
        // GetBoolNotSet leaves a missing key missing, so RecordPlayerLevel's HasKey check can
        // still tell that the flag was never stored.
        get { return GetBoolNotSet(KEY_CareerModeNew, false); }
        set { SetBool(KEY_CareerModeNew, value); }
    }
    public bool NavalBattleModeNew
    {
        get { return GetBoolNotSet(KEY_NavalBattleModeNew, false); }
        set { SetBool(KEY_NavalBattleModeNew, value); }
    }
    public bool Pvp2ModeNew
    {
        get { return GetBoolNotSet(KEY_Pvp2ModeNew, false); }
        set { SetBool(KEY_Pvp2ModeNew, value); }
    }
    public bool LevelRaceModeNew
    {
        get { return GetBoolNotSet(KEY_LevelRaceModeNew, false); }
        set { SetBool(KEY_LevelRaceModeNew, value); }
    }
    public bool ChatRoomNew
    {
        get { return GetBoolNotSet(KEY_ChatRoomNew, false); }
        set { SetBool(KEY_ChatRoomNew, value); }
    }
    public bool PvpRoomNew
    {
        get { return GetBoolNotSet(KEY_PvpRoomNew, false); }
        set { SetBool(KEY_PvpRoomNew, value); }
    }

    /// <summary>
    /// Career, naval battle and Pvp2 count directly; level race counts only when CalcOpenTimeOffset
    /// also returns true, and the day offset is discarded. The chat room and PvP room flags are not
    /// part of this result.
    /// </summary>
    public bool AnyNewMode
    {
        get
        {
            bool result = CareereModeNew || NavalBattleModeNew || Pvp2ModeNew;
            if (!result && LevelRaceModeNew)
            {
                int dayOffset = 0;
                result = LevelRaceRecordMgr.Inst.CalcOpenTimeOffset(out dayOffset);
            }
            return result;
        }
    }

    private void RecordPlayerLevel()
    {
        int currentLev = UserProfile.inst.Level;
        // On the first run the default is the current level, so lastLev equals currentLev, no
        // threshold counts as crossed, and no mode is flagged.
        int lastLev = GetInt(KEY_RecordedLev, currentLev);

        string[] keyList = new string[] {KEY_CareerModeNew, KEY_NavalBattleModeNew, 
            KEY_Pvp2ModeNew, KEY_LevelRaceModeNew, KEY_ChatRoomNew, KEY_PvpRoomNew};
        // Unlock levels, paired by index with keyList. For example, going from level 5 to 7 flags
        // naval battle (7) and both rooms (6), but not Pvp2 (5), because 5 < 5 fails.
        int[] levList = new int[] {4, 7, 5, 15, 6, 6};

        for (int i = 0; i < levList.Length; ++i)
        {
            bool record = false;
            if (lastLev < levList[i] && currentLev >= levList[i])
                record = true;
            // A flag is set only if its key was never stored, so a flag the game has since set to
            // false is not switched back on.
            if (record && !HasKey(keyList[i]))
                SetBool(keyList[i], true);
        }

        // Saved so the next import compares against this level and does not flag the same
        // thresholds twice.
        SetInt(KEY_RecordedLev, currentLev);
    }

    private void LoadNewUnlockPlane()
    {
        // Cleared first, so a failed or empty parse leaves an empty list instead of stale entries.
        newUnlockPlane.Clear();

        string jsonString = GetString("NewUnlockPlane", "[]");
        List<object> jsonList = null;
        try
        {
            jsonList = (List<object>)Json.Deserialize(jsonString);
        }
        catch
        {

        }
        if (jsonList != null)
        {
            foreach (object item in jsonList)
            {
                newUnlockPlane.Add(item.ToString());
            }
        }
    }

    public int GetNewUnclockPlaneCnt()
    {
        return newUnlockPlane.Count;
    }
    public bool IsNewUnlockPlane(string planeCode)
    {
        return newUnlockPlane.Contains(planeCode);
    }
    /// <summary>
    /// Marks a plane as seen by removing it and persisting the shortened list; if the plane is not
    /// in the list, nothing happens.
    /// </summary>
    public void ShowPlane(string planeCode)
    {
        if (newUnlockPlane.Contains(planeCode))
        {
            newUnlockPlane.Remove(planeCode);
            SetString("NewUnlockPlane", Json.Serialize(newUnlockPlane));
        }
    }
    public void AddNewUnlockPlane(string planeCode)
    {
        AddNewUnlockPlane(new List<string> { planeCode });
    }
    /// <summary>
    /// Codes already in the list are skipped, and storage is written only when at least one new
    /// code was added.
    /// </summary>
    public void AddNewUnlockPlane(List<string> newPlaneList)
    {
        bool save = false;

        // 添加新的飞机
        if (newPlaneList.Count > 0)
        {
            foreach (string planeCode in newPlaneList)
            {
                if (!newUnlockPlane.Contains(planeCode))
                {
                    newUnlockPlane.Add(planeCode);
                    save = true;
                }
            }
        }

        // 保存修改
        if (save)
        {
            SetString("NewUnlockPlane", Json.Serialize(newUnlockPlane));
        }
    }
    public void SetNewPlaneForPvp(bool value)
    {
        SetBool("newPlaneForPvp", value);
    }
    public bool GetNewPlaneForPvp()
    {
        return GetBool("newPlaneForPvp", false);
    }
    public void SetCurrentCannon(string value)
    {
        SetString("CurrentCannon", value);
    }
    public void SetCurrentMissile(string value)
    {
        SetString("CurrentMissile", value);
    }
    public void SetCurrentPlane(string value)
    {
        SetString("CurrentPlane", value);
    }

    public void SetPlane1(string value)
    {
        SetString("Plane1", value);
    }
    public void SetPlane2(string value)
    {
        SetString("Plane2", value);
    }
    public void SetPlane3(string value)
    {
        SetString("Plane3", value);
    }

    /// <summary>
    /// The getter returns the value cached by ImportLocalUserData, so a read before the import
    /// gives false; the setter writes through to PlayerPrefs.
    /// </summary>
    public bool IsRevertY
    {
        get
        {
            return isRevertY;
        }
        set
        {
            isRevertY = value;
            SetBool("IsRevertY", isRevertY);
        }
    }
    bool isRevertY = false;

    public bool IsControlPad
    {
        get
        {
            return isControlPad;
        }
        set
        {
            isControlPad = value;
            SetBool("IsControlPad", isControlPad);
        }
    }
    bool isControlPad = false;

    public string Token
    {
        get
        {
            return GetString("Token", string.Empty);
        }
        set
        {
            SetString("Token", value);
        }
    }

    public bool FBConnected
    {
        get
        {
            return GetBool("FBConnected", false);
        }
        set
        {
            SetBool("FBConnected", value);
        }
    }
    public bool IsOpenDFM
    {
        get
        {
            return isOpenDFM;
        }
        set
        {
            isOpenDFM = value;
            SetBool("OpenDFM", isOpenDFM);
        }
    }
    bool isOpenDFM = false;

    /// <summary>
    /// If the key is missing, the default is stored and then returned, so later HasKey calls for
    /// this key return true.
    /// </summary>
    public int GetInt(string key, int defaultValue = 0)
    {
        key = MakeKey(key);
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }
        else
        {
            PlayerPrefs.SetInt(key, defaultValue);
            return defaultValue;
        }
    }

    public string GetString(string key, string defaultValue = "")
    {
        key = MakeKey(key);
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }
        else
        {
            PlayerPrefs.SetString(key, defaultValue);
            return defaultValue;
        }
    }
    /// <summary>
    /// Same as GetString, except that a missing key is not created.
    /// </summary>
    public string GetStringNotSet(string key, string defaultValue)
    {
        key = MakeKey(key);
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }
        else
        {
            return defaultValue;
        }
    }
    public void SetString(string key, string value)
    {
        key = MakeKey(key);
        PlayerPrefs.SetString(key, value);
    }

    public float GetFloat(string key, float defaultValue)
    {
        key = MakeKey(key);
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }
        else
        {
            PlayerPrefs.SetFloat(key, defaultValue);
            return defaultValue;
        }
    }
    public void SetFloat(string key, float value)
    {
        key = MakeKey(key);
        PlayerPrefs.SetFloat(key, value);
    }

    public bool GetBool(string key, bool defaultValue)
    {
        key = MakeKey(key);
        if (PlayerPrefs.HasKey(key))
        {
            // Any non-zero stored int reads as true.
            return PlayerPrefs.GetInt(key, 1) == 0 ? false : true;
        }
        else
        {
            PlayerPrefs.SetInt(key, defaultValue ? 1 : 0);
            return defaultValue;
        }
    }
    public bool GetBoolNotSet(string key, bool defaultValue)
    {
        key = MakeKey(key);
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key, 1) == 0 ? false : true;
        }
        else
        {
            return defaultValue;
        }
    }
    public void SetBool(string key, bool value)
    {
        key = MakeKey(key);
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }

    public void SetInt(string key, int value)
    {
        key = MakeKey(key);
        PlayerPrefs.SetInt(key, value);
    }

    public bool HasKey(string key)
    {
        key = MakeKey(key);
        return PlayerPrefs.HasKey(key);
    }

    public void DeleteKey(string key)
    {
        key = MakeKey(key);
        PlayerPrefs.DeleteKey(key);
    }

    /// <summary>
    /// With id 42, "Token" becomes "42_Token". When id is 0, the error is logged and the bare key
    /// is used, so such values are kept apart from every user's prefixed data.
    /// </summary>
    string MakeKey(string key)
    {
        if (UserProfile.inst.id != 0)
        {
            return UserProfile.inst.id + "_" + key;
        }
        else
        {
            Debug.LogError("Id is not set");
            return key;
        }
    }

    public void Save()
    {
        // Flushes pending PlayerPrefs changes to disk.
        PlayerPrefs.Save();
    }

    public override void Release()
    {
    }
}
