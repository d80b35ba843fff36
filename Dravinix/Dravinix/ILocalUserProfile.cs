/*
 * Per-user local profile exposed through a PlayerPrefsWithKeyWrapper. It covers new-mode and
 * new-plane markers, chosen weapons and planes for each lineup, control preferences, login token,
 * and typed key-value preferences with caller-supplied defaults.
 */
using System;
using System.Collections.Generic;

namespace Dravinix
{
    public interface ILocalUserProfile
    {
        PlayerPrefsWithKeyWrapper Prefs { get; }
        void Save();
        void ClearKeyCaches();
        void ImportLocalUserData();

        Boolean CareereModeNew { get; set; }
        Boolean NavalBattleModeNew { get; set; }
        Boolean LevelRaceModeNew { get; set; }
        /// <summary>
        /// AnyNewMode has no setter, unlike the three mode flags above it.
        /// </summary>
        Boolean AnyNewMode { get; }

        /// <summary>
        /// Planes are added by Int32 id, but IsNewUnlockPlane and ShowPlane take a plane code
        /// string.
        /// </summary>
        Int32 GetNewUnclockPlaneCnt();

        Boolean IsNewUnlockPlane(String planeCode);

        void ShowPlane(String planeCode);

        /// <summary>
        /// Overloaded to add either one plane id or a list of ids.
        /// </summary>
        void AddNewUnlockPlane(Int32 planeId);

        void AddNewUnlockPlane(List<Int32> newPlaneList);

        void SetNewPlaneForPvp(Boolean value);

        Boolean GetNewPlaneForPvp();

        /// <summary>
        /// The cannon and missile are set by string, while planes are set by Int32 id.
        /// </summary>
        void SetCurrentCannon(String value);

        void SetCurrentMissile(String value);

        void SetCurrentPlane(Int32 value);

        /// <summary>
        /// Lineup setters: main, practice and exercise each have slots 1 to 3, plus one free-flight
        /// plane, all set by plane id.
        /// </summary>
        void SetPlane1(Int32 value);

        void SetPlane2(Int32 value);

        void SetPlane3(Int32 value);

        void SetPracticePlane1(Int32 value);

        void SetPracticePlane2(Int32 value);

        void SetPracticePlane3(Int32 value);

        void SetExercisePlane1(Int32 value);

        void SetExercisePlane2(Int32 value);

        void SetExercisePlane3(Int32 value);

        void SetFreeFlyPlane(Int32 value);

        Boolean IsRevertY { get; set; }

        Boolean IsControlPad { get; set; }

        String Token { get; set; }
        Boolean FBConnected { get; set; }

        /// <summary>
        /// IsOpenDFM has no setter here, unlike the other control flags.
        /// </summary>
        Boolean IsOpenDFM { get; }

        /// <summary>
        /// playAudio defaults to true, so a caller that wants a silent switch must pass false.
        /// </summary>
        void SwitchWeapon(Int32 weaponId, Boolean playAudio = true);

        /// <summary>
        /// 获取装备库中激活的武器
        /// </summary>
        Int32 GetActiveWeapon(WeaponType weaponType);

        /// <summary>
        /// vungle的广告记录
        /// </summary>
        string VungleShowRecord { get; set; }

        /// <summary>
        /// 设置玩家偏好（小数据用PlayerPrefs存储）
        /// </summary>
        void SetString(String key, String val);
        /// <summary>
        /// 设置玩家偏好（小数据用PlayerPrefs存储）
        /// </summary>
        void SetInt(String key, Int32 val);
        /// <summary>
        /// 设置玩家偏好（小数据用PlayerPrefs存储）
        /// </summary>
        void SetBool(String key, Boolean val);
        /// <summary>
        /// 设置玩家偏好（小数据用PlayerPrefs存储）
        /// </summary>
        void SetFloat(String key, Single val);

        /// <summary>
        /// 获取玩家偏好（小数据用PlayerPrefs存储）
        /// </summary>
        String GetString(String key, String defaultVal = null);
        /// <summary>
        /// 获取玩家偏好（小数据用PlayerPrefs存储）
        /// </summary>
        Int32 GetInt(String key, Int32 defaultVal = 0);
        /// <summary>
        /// 获取玩家偏好（小数据用PlayerPrefs存储）
        /// </summary>
        Single GetFloat(String key, Single defaultVal = 0);
        /// <summary>
        /// 获取玩家偏好（小数据用PlayerPrefs存储）
        /// </summary>
        Boolean GetBool(String key, Boolean defaultVal = false);
    }
}
