/*
 * Static audio lookup and playback. LoadAudioConfigData fills a name table and a volume table from
 * a JSON config whose values read "name" or "name,volume". The getters look keys up either as a
 * plain id or as id, underscore and SoundType. The play methods check the local sound setting,
 * resolve name and volume, and hand them to AudioManager or UGUITools. They return a play id, -1
 * when nothing plays, or an AudioSource. Before loading, names resolve to null and volumes to 1.
 */
using UnityEngine;
using XLua;
using System.Collections;
using System.Collections.Generic;
using System;

namespace Dravinix
{
    //音频播放的帮助方法
    [Hotfix]
    public class UnitsAudioHelper
    {
        /// <summary>
        /// Ids of interface clips that play without echo.
        /// </summary>
        public static class GuiClipNoEcho
        {
            public const string SwitchFocusPlane = "SwitchFocusPlane";
            public const string OpenLuckyChest = "OpenLuckyChest";
            public const string LuckyChestDown = "LuckyChestDown";
        }

        //音频配置文件数据
        /// <summary>
        /// 音效资源数据表
        /// </summary>
        private static Dictionary<string, string> audioNameDic = new Dictionary<string, string>();
        /// <summary>
        /// 音效音量数据表
        /// </summary>
        private static Dictionary<string, float> audioVolumeDic = new Dictionary<string, float>();

        /// <summary>
        /// 加载audio配置数据
        /// </summary>
        [DoNotToLua]
        public static void LoadAudioConfigData()
        {
            // Both tables are cleared, so a reload drops keys absent from the new config.
            audioNameDic.Clear();
            audioVolumeDic.Clear();
            string jsonString = Loader.AudioConfigLoader().text;
            var dict = MiniJSON.Json.Deserialize(jsonString) as IDictionary;
            foreach (DictionaryEntry kv in dict)
            {
                string key = kv.Key.ToString();
                // Keys starting with // serve as comment entries and are skipped.
                if (key.StartsWith("//"))
                {
                    continue;
                }
                var value = kv.Value.ToString();
                // For example, "boom,0.5" stores the name boom and volume 0.5, while "boom" alone
                // stores volume 1. Text after a second comma is ignored. A volume that is not a
                // number makes float.Parse throw, ending the load partway.
                var nameAndVolume = value.Split(',');
                audioNameDic[key] = nameAndVolume[0];
                if (nameAndVolume.Length > 1)
                {
                    // The invariant culture makes a dot the decimal mark whatever the device
                    // locale.
                    audioVolumeDic[key] = float.Parse(nameAndVolume[1], System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    audioVolumeDic[key] = 1f;
                }
            }
        }

        /// <summary>
        /// 获取音频的资源路径
        /// </summary>
        [DoNotToLua]
        public static string GetAudioPath(string _id)
        {
            return GetAudioName(_id);
        }

        /// <summary>
        /// 获取音频的资源路径
        /// </summary>
        [DoNotToLua]
        public static string GetAudioPath(string _id, SoundType _soundType)
        {
            return GetAudioName(_id, _soundType);
        }

        /// <summary>
        /// 得到音频文件的名称
        /// </summary>
        public static string GetAudioName(string _id, SoundType _soundType)
        {
            // The enum adds its member name through string concatenation; for example, id plane01
            // with a member named Shoot gives key plane01_Shoot.
            string key = _id + "_" + _soundType;
            string valueStr = null;
            // A missing key leaves valueStr null, and null is returned.
            audioNameDic.TryGetValue(key, out valueStr);
            return valueStr;
        }

        /// <summary>
        /// 得到音频文件的名称
        /// </summary>
        public static string GetAudioName(string _id)
        {
            string valueStr = null;
            audioNameDic.TryGetValue(_id, out valueStr);
            return valueStr;
        }

        /// <summary>
        /// 得到音频文件的音量
        /// </summary>
        public static float GetAudioVolume(string _id, SoundType _soundType)
        {
            string key = _id + "_" + _soundType;
            float value = 0;
            // A missing volume defaults to 1, the same value stored for entries loaded without a
            // volume.
            if (!audioVolumeDic.TryGetValue(key, out value))
            {
                value = 1f;
            }
            return value;
        }

        /// <summary>
        /// 得到音频文件的音量
        /// </summary>
        [DoNotToLua]
        public static float GetAudioVolume(string _id)
        {
            float value = 0;
            if (!audioVolumeDic.TryGetValue(_id, out value))
            {
                value = 1f;
            }
            return value;
        }

        /// <summary>
        /// 播放某个音效
        /// </summary>
        public static int PlayClip(string _unitCode, Vector3 _pos, SoundType _soundType)
        {
            // With sound off, -1 is returned before any lookup.
            if (!ProfileMgr.LocalSettings.SoundOn)
            {
                return -1;
            }
            string audioFile = GetAudioName(_unitCode, _soundType);
            // A configured name of "none" lets an entry exist yet play nothing; both it and a
            // missing key return -1.
            if (audioFile == null || audioFile == "none")
            {
                return -1;
            }
            float volume = GetAudioVolume(_unitCode, _soundType);
            return AudioManager.Inst.PlayClip(audioFile, _pos, volume);
        }

        /// <summary>
        /// GetButtonAudioClip caches the clip here on its first request.
        /// </summary>
        private static AudioClip buttonClickAudioClip;

        public static AudioClip GetAudioClip(string _clipId)
        {
            string assetPath = GetAudioPath(_clipId);
            var clip = Loader.AudioClipLoader(assetPath);
            return clip;
        }
        
        public static AudioSource PlayeUIClip(string _clipId)
        {
            if (!ProfileMgr.LocalSettings.SoundOn)
            {
                return null;
            }
            // Volume and clip both come from the plain id, and the clip is loaded through
            // GetAudioClip on every call rather than cached.
            float volume = GetAudioVolume(_clipId);
            var clip = GetAudioClip(_clipId);
            var audioSource = Dravinix.UGUITools.PlaySound(clip, volume);
            return audioSource;
        }


        /// <summary>
        /// 播放某个音效
        /// </summary>
        public static int PlayClip(string _clipId, Vector3 _pos)
        {
            if (!ProfileMgr.LocalSettings.SoundOn)
            {
                return -1;
            }
            float volume = GetAudioVolume(_clipId);
            string assetPath = GetAudioPath(_clipId);
            // The looked-up path goes straight to AudioManager; the null and "none" checks of the
            // SoundType overload are not made here.
            return AudioManager.Inst.PlayClip(assetPath, _pos, volume);
        }

        /// <summary>
        /// 播放某个音效
        /// </summary>
        [DoNotToLua]
        public static int PlayClip(string _clipId, Transform target)
        {
            if (!ProfileMgr.LocalSettings.SoundOn)
            {
                return -1;
            }
            float volume = GetAudioVolume(_clipId);
            string assetPath = GetAudioPath(_clipId);
            int playID = AudioManager.Inst.PlayClip(assetPath, target, volume);
            return playID;
        }

        /// <summary>
        /// 停止播放某个音效
        /// </summary>
        [DoNotToLua]
        public static void StopClip(int playID)
        {
            // With sound off, stop requests are dropped; play ids come from the PlayClip
            // overloads, which return -1 when nothing played.
            if (ProfileMgr.LocalSettings.SoundOn)
            {
                AudioManager.Inst.StopClip(playID);
            }
        }

        /// <summary>
        /// 获取UI按键点击的声音
        /// </summary>
        public static AudioClip GetButtonAudioClip(string clipId)
        {
            // Only the first clipId that loads is kept, and later calls with other ids get that
            // same clip. If loading gives null, the next call tries again.
            if (buttonClickAudioClip == null)
            {
                buttonClickAudioClip = GetAudioClip(clipId);
            }
            return buttonClickAudioClip;
        }

        /// <summary>
        /// 根据播放ID得到播放队列
        /// </summary>
        public static List<MyBaseAudioSource> GetAudioSourceList(List<int> playIDList)
        {
            // The lookup of each play id is left entirely to AudioManager.
            return AudioManager.Inst.GetAudioSourceList(playIDList);
        }
    }
}
