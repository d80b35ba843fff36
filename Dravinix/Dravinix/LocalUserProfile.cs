/*
 * Keeps per-account settings and progress flags on the device, on top of a prefs wrapper that is
 * built with MakeKey, which turns each key into "<user id>_<key>". ImportLocalUserData reads
 * stored plane slots, the new-unlock plane list, active weapons, control options and level-based
 * "new mode" flags into ProfileMgr and local fields. After that, setters and properties write
 * straight back through Prefs, and Save hands off to Prefs.Save. The new-unlock plane list lives
 * in memory and is written back as a JSON array string whenever it changes. Active weapons are
 * cached per WeaponType and fall back to the configured free weapon.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public class LocalUserProfile : ILocalUserProfile
    {
        public LocalUserProfile()
        {
            _keyCaches = new Dictionary<string, string>();
            newUnlockPlane = new List<string>();
            // Starts true, but ImportLocalUserData reads "OpenDFM" with a default of false, so
            // after an import with no stored value it becomes false.
            isOpenDFM = true;
            activeWeaponDic = new Dictionary<WeaponType, int>(new WeaponTypeComparer());
            // Prefs is created last because MakeKey reads _keyCaches, which must already exist
            // when the wrapper first builds a key.
            Prefs = new PlayerPrefsWithKeyWrapper(MakeKey);
        }

        public PlayerPrefsWithKeyWrapper Prefs { get; private set; }
        /// <summary>
        /// Maps a raw key to its composed key. A cached entry keeps the user id it was built with
        /// until ClearKeyCaches runs, so switching accounts without clearing would keep using the
        /// old id.
        /// </summary>
        private Dictionary<string, string> _keyCaches;

        /// <summary>
        /// Example: with id 1234, "Plane1" becomes "1234_Plane1" and is cached. If the id is still
        /// 0, it logs and returns the bare key without caching it, so a later call made after the
        /// id is set builds the prefixed key.
        /// </summary>
        private string MakeKey(string key)
        {
            if (_keyCaches.ContainsKey(key))
                return _keyCaches[key];
            if (Singleton<UserProfile>.Inst.id != 0)
            {
                _keyCaches[key] = string.Format("{0}_{1}", Singleton<UserProfile>.Inst.id, key);
                return _keyCaches[key];
            }

            UnityEngine.Debug.LogError("Id is not set " + key);
            return key;
        }

        public void ClearKeyCaches()
        {
            _keyCaches.Clear();
        }

        public void Save()
        {
            Prefs.Save();
        }

        /// <summary>
        /// The steps run in a fixed order. An exception anywhere stops the remaining steps, leaves
        /// their fields at earlier values, and is logged with its stack trace rather than rethrown.
        /// </summary>
        public void ImportLocalUserData()
        {
            try
            {
                LoadNewUnlockPlane();
                ProfileMgr.PlaneProfile.CurrentPlane = Prefs.GetInt("CurrentPlane", PlaneProfile.BASE_PLANE);
                ProfileMgr.PlaneProfile.Plane1 = Prefs.GetInt("Plane1", 0);
                ProfileMgr.PlaneProfile.Plane2 = Prefs.GetInt("Plane2", 0);
                ProfileMgr.PlaneProfile.Plane3 = Prefs.GetInt("Plane3", 0);

                // The stored keys are spelled "PractivePlane"; the SetPracticePlane setters use
                // the same spelling, so renaming one side alone would lose saved values.
                ProfileMgr.PlaneProfile.PracticePlane1 = Prefs.GetInt("PractivePlane1", 0);
                ProfileMgr.PlaneProfile.PracticePlane2 = Prefs.GetInt("PractivePlane2", 0);
                ProfileMgr.PlaneProfile.PracticePlane3 = Prefs.GetInt("PractivePlane3", 0);

                // The exercise slot is read from the "ExercisePlane1" key, which SetExercisePlane1
                // writes.
                ProfileMgr.PlaneProfile.ExercisePlane = Prefs.GetInt("ExercisePlane1", 0);

                ProfileMgr.PlaneProfile.FreeFlyPlane = Prefs.GetInt("FreeFlyPlane", 0);

                ProfileMgr.LevelRacePlaneProfile.LoadProfile();

                ProfileMgr.NavalBattlePlaneProfile.LoadProfile();

                LoadLocalActiveWeapon();

                // This runs on every import so that level thresholds crossed since the last
                // recorded level can raise their "new" flags.
                RecordPlayerLevel();
                isControlPad = Prefs.GetBool("IsControlPad", false);
                isRevertY = Prefs.GetBool("IsRevertY", false);
                isOpenDFM = Prefs.GetBool("OpenDFM", false);
            }
            catch (System.Exception e)
            {
                Debugger.LogError("客户端本地存档载入出错 !!!");
                Debugger.LogError(e.StackTrace);
            }
        }

        private const string KEY_RecordedLev = "RecordedLev";
        private const string KEY_CareerModeNew = "NewModeCareer";
        private const string KEY_NavalBattleModeNew = "NewModeNavalBattle";
        private const string KEY_Pvp4New = "NewPvp4New";
        private const string KEY_LevelRaceModeNew = "NewModeLevelRace";

        /// <summary>
        /// Reports true only while the mode is unlocked and its flag has not been stored as false.
        /// A missing key counts as new, and assigning false clears the badge.
        /// </summary>
        public bool CareereModeNew
        {
            get
            {
                return GameFuncMgr.IsCareerUnlocked && GetBoolNotSet(KEY_CareerModeNew, true);
            }
            set
            {
                Prefs.SetBool(KEY_CareerModeNew, value);
            }
        }

        public bool NavalBattleModeNew
        {
            get
            {
                return GameFuncMgr.IsNavalBattleUnlocked && GetBoolNotSet(KEY_NavalBattleModeNew, true);
            }
            set
            {
                Prefs.SetBool(KEY_NavalBattleModeNew, value);
            }
        }

        public bool LevelRaceModeNew
        {
            get
            {
                return GameFuncMgr.IsLevelRaceUnlocked && GetBoolNotSet(KEY_LevelRaceModeNew, true);
            }
            set
            {
                Prefs.SetBool(KEY_LevelRaceModeNew, value);
            }
        }

        /// <summary>
        /// Career and naval flags are checked first. The level-race flag is consulted only when
        /// neither is new, and even then it counts only if CalcOpenTimeOffset returns true; the
        /// offset value is discarded.
        /// </summary>
        public bool AnyNewMode
        {
            get
            {
                bool isNew = CareereModeNew || NavalBattleModeNew;
                if (!isNew && LevelRaceModeNew)
                {
                    int offset;
                    isNew = ProfileMgr.LevelRaceProfile.CalcOpenTimeOffset(out offset);
                }
                return isNew;
            }
        }

        /// <summary>
        /// Example: recorded level 9, current level 12, threshold 10. Since 9 &lt; 10 and 12 &gt;=
        /// 10, the matching key is set to true. On the first run the recorded level defaults to the
        /// current level, so no flag is set; GetBoolNotSet's default of true covers missing keys
        /// instead.
        /// </summary>
        private void RecordPlayerLevel()
        {
            int lev = Singleton<UserProfile>.Inst.Level;
            int recordedLev = Prefs.GetInt(KEY_RecordedLev, lev);
            // keys and tips are paired by index, so both arrays must keep the same order and
            // length.
            string[] keys = new string[] { KEY_CareerModeNew, KEY_NavalBattleModeNew, KEY_Pvp4New, KEY_LevelRaceModeNew };
            int[] tips = new int[] { GameFuncMgr.CrtstalLimitLev, GameFuncMgr.NavalBattleLimitLev, GameFuncMgr.Pvp4LimitLev, GameFuncMgr.LevelRaceLimitLev };
            for (int i = 0; i < tips.Length; i++)
            {
                bool newTip = false;
                if (recordedLev < tips[i] && lev >= tips[i])
                {
                    newTip = true;
                }
                // The HasKey check stops a flag the player already cleared from being set again.
                if (newTip && !Prefs.HasKey(keys[i]))
                {
                    Prefs.SetBool(keys[i], true);
                }
            }
            // Stores the current level so the next import compares against it.
            Prefs.SetInt(KEY_RecordedLev, lev);
        }

        private List<string> newUnlockPlane;
        /// <summary>
        /// The stored value defaults to "[]". Malformed JSON or a non-array value leaves the list
        /// empty, and items are stored through ToString, so numeric entries become strings.
        /// </summary>
        private void LoadNewUnlockPlane()
        {
            newUnlockPlane.Clear();
            var planes = Prefs.GetString("NewUnlockPlane", "[]");
            List<object> list = null;
            try
            {
                list = MiniJSON.Json.Deserialize(planes) as List<object>;
            }
            catch { }
            if (null != list)
            {
                foreach (var item in list)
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
        /// Writes back only when the code was present. Since AddNewUnlockPlane skips duplicates,
        /// one Remove clears the entry.
        /// </summary>
        public void ShowPlane(string planeCode)
        {
            if (newUnlockPlane.Contains(planeCode))
            {
                newUnlockPlane.Remove(planeCode);
                Prefs.SetString("NewUnlockPlane", MiniJSON.Json.Serialize(newUnlockPlane));
            }
        }

        public void AddNewUnlockPlane(int planeCode)
        {
            AddNewUnlockPlane(new List<int>() { planeCode });
        }

        /// <summary>
        /// Plane ids are turned into prefab names from config, so IsNewUnlockPlane and ShowPlane
        /// must be given those names. An empty list, or one with only known planes, writes nothing.
        /// </summary>
        public void AddNewUnlockPlane(List<int> newPlaneList)
        {
            bool anyAdd = false;
            if (newPlaneList.Count > 0)
            {
                foreach (var plane in newPlaneList)
                {
                    string planecode = CfgDataCollection.GetPlaneMiscCfgData().GetPlanePrefabName(plane);
                    if (!newUnlockPlane.Contains(planecode))
                    {
                        newUnlockPlane.Add(planecode);
                        anyAdd = true;
                    }
                }
            }
            if(anyAdd)
            {
                Prefs.SetString("NewUnlockPlane", MiniJSON.Json.Serialize(newUnlockPlane));
            }
        }

        public void SetNewPlaneForPvp(bool value)
        {
            Prefs.SetBool("newPlaneForPvp", value);
        }

        public bool GetNewPlaneForPvp()
        {
            return Prefs.GetBool("newPlaneForPvp", false);
        }

        public void SetCurrentCannon(string value)
        {
            Prefs.SetString("CurrentCannon", value);
        }

        public void SetCurrentMissile(string value)
        {
            Prefs.SetString("CurrentMissile", value);
        }

        public void SetCurrentPlane(int value)
        {
            Prefs.SetInt("CurrentPlane", value);
        }

        public void SetPlane1(int value)
        {
            Prefs.SetInt("Plane1", value);
        }

        public void SetPracticePlane2(int value)
        {
            Prefs.SetInt("PractivePlane2", value);
        }

        public void SetPracticePlane3(int value)
        {
            Prefs.SetInt("PractivePlane3", value);
        }

        public void SetPracticePlane1(int value)
        {
            Prefs.SetInt("PractivePlane1", value);
        }
        public void SetExercisePlane1(int value)
        {
            Prefs.SetInt("ExercisePlane1", value);
        }

        public void SetExercisePlane2(int value)
        {
            Prefs.SetInt("ExercisePlane2", value);
        }

        public void SetExercisePlane3(int value)
        {
            Prefs.SetInt("ExercisePlane3", value);
        }

        public void SetFreeFlyPlane(int value)
        {
            Prefs.SetInt("FreeFlyPlane", value);
        }

        public void SetPlane2(int value)
        {
            Prefs.SetInt("Plane2", value);
        }

        public void SetPlane3(int value)
        {
            Prefs.SetInt("Plane3", value);
        }

        /// <summary>
        /// Backing field filled by ImportLocalUserData. The setter updates both the field and the
        /// stored value.
        /// </summary>
        private bool isRevertY;
        public bool IsRevertY
        {
            get
            {
                return isRevertY;
            }

            set
            {
                isRevertY = value;
                Prefs.SetBool("IsRevertY", isRevertY);
            }
        }

        private bool isControlPad;
        public bool IsControlPad
        {
            get
            {
                return isControlPad;
            }

            set
            {
                isControlPad = value;
                Prefs.SetBool("IsControlPad", isControlPad);
            }
        }

        /// <summary>
        /// Read from prefs on each access, with no cached field.
        /// </summary>
        public string Token
        {
            get
            {
                return Prefs.GetString("Token", string.Empty);
            }
            set
            {
                Prefs.SetString("Token", value);
            }
        }

        public bool FBConnected
        {
            get
            {
                return Prefs.GetBool("FBConnected", false);
            }
            set
            {
                Prefs.SetBool("FBConnected", value);
            }
        }

        /// <summary>
        /// Has no setter here; it changes only through the constructor and ImportLocalUserData.
        /// </summary>
        private bool isOpenDFM;

        public bool IsOpenDFM
        {
            get
            {
                return isOpenDFM;
            }
        }

        protected Dictionary<WeaponType, int> activeWeaponDic;
        /// <summary>
        /// For each weapon type that has a free weapon, it reads the stored id under the enum name,
        /// defaulting to the free id. If the player holds none of that weapon, it reverts to the
        /// free weapon through SwitchWeapon, which saves it and broadcasts. Because the dictionary
        /// was just cleared, GetActiveWeapon returns the free id, lastValue equals weaponId, and no
        /// sound plays.
        /// </summary>
        void LoadLocalActiveWeapon()
        {
            activeWeaponDic.Clear();
            foreach (var item in CfgDataCollection.GetWeaponPriceCfgData().FreeWeaponDic)
            {        
                WeaponType wType = item.Key;
                int freeId = CfgDataCollection.GetWeaponPriceCfgData().GetFreeWeapon(wType);
                int activedFreeId = GetInt(wType.ToString(), freeId);
                if(ProfileMgr.WeaponProfile.GetAmount(activedFreeId) <= 0)
                {
                    activedFreeId = freeId;
                    SwitchWeapon(activedFreeId, true);
                }
                activeWeaponDic[wType] = activedFreeId;
            }
        }

        /// <summary>
        /// Does nothing for an id with no WeaponAttr. The previous active id is captured before
        /// overwriting so the sound plays only on a real change.
        /// </summary>
        public void SwitchWeapon(int weaponId, bool playAudio = true)
        {
            WeaponAttr weaponAttr = CfgDataCollection.GetWeaponAttrCfgData().GetWeaponAttr(weaponId);
            if (weaponAttr != null)
            {
                WeaponType wType = weaponAttr.WType;
                int lastValue = GetActiveWeapon(wType);
                activeWeaponDic[wType] = weaponId;
                SetInt(wType.ToString(), weaponId);
                if (playAudio && lastValue != weaponId)
                {
                    UnitsAudioHelper.PlayeUIClip("ActiveWeapon");
                }
                BroadcastMsgAfterSwitch(weaponId);
            }
        }

        /// <summary>
        /// A missing entry leaves ret at 0, and any value of 0 or below falls back to the
        /// configured free weapon for that type.
        /// </summary>
        public int GetActiveWeapon(WeaponType weaponType)
        {
            int ret = 0;
            activeWeaponDic.TryGetValue(weaponType, out ret);
            if (ret <= 0)
            {
                ret = CfgDataCollection.GetWeaponPriceCfgData().GetFreeWeapon(weaponType);
            }
            return ret;
        }

        /// <summary>
        /// The generic switch message always goes out. Missile and MissileGr switches also send the
        /// id on the menu missile message.
        /// </summary>
        void BroadcastMsgAfterSwitch(int weaponId)
        {
            Messenger.Broadcast(MessengerName.MSG_SwitchActiveWeapon);
            var weaponAttr = CfgDataCollection.GetWeaponAttrCfgData().GetWeaponAttr(weaponId);
            if (weaponAttr != null)
            {
                if (weaponAttr.WType == WeaponType.Missile || weaponAttr.WType == WeaponType.MissileGr)
                {
                    Messenger<int>.Broadcast(MessengerName.MSG_SwitchMissileInMenu, weaponId);
                }
            }
        }

        public string VungleShowRecord
        {
            get
            {
                return Prefs.GetString("VungleShowRecord", string.Empty);
            }
            set
            {
                Prefs.SetString("VungleShowRecord", value);
            }
        }

        /// <summary>
        /// Returns defaultValue when the key is absent. Otherwise it reads the value as an int,
        /// where 0 means false and anything else means true.
        /// </summary>
        bool GetBoolNotSet(string key, bool defaultValue)
        {
            if (Prefs.HasKey(key))
            {
                return Prefs.GetInt(key, 1) == 0 ? false : true;
            }
            return defaultValue;
        }

        #region ILocalUserSetting

        /// <summary>
        /// These pass straight to Prefs, so their keys are still composed by MakeKey with the user
        /// id.
        /// </summary>
        public void SetString(string key, string val)
        {
            Prefs.SetString(key, val);
        }

        public void SetInt(string key, int val)
        {
            Prefs.SetInt(key, val);
        }

        public void SetBool(string key, bool val)
        {
            Prefs.SetBool(key, val);
        }

        public void SetFloat(string key, float val)
        {
            Prefs.SetFloat(key, val);
        }

        public string GetString(string key, string defaultVal = null)
        {
            return Prefs.GetString(key, defaultVal);
        }

        public int GetInt(string key, int defaultVal = 0)
        {
            return Prefs.GetInt(key, defaultVal);
        }

        public float GetFloat(string key, float defaultVal = 0f)
        {
            return Prefs.GetFloat(key, defaultVal);
        }

        public bool GetBool(string key, bool defaultVal = false)
        {
            return Prefs.GetBool(key, defaultVal);
        }
        #endregion ILocalUserSetting
    }
}
