/*
 * Thin wrappers over Unity PlayerPrefs. PlayerPrefsVL passes calls straight through and adds bool
 * access stored as int 1 or 0. PlayerPrefsWithKeyWrapper runs each key through a caller-supplied
 * delegate before delegating to PlayerPrefsVL, so one set of logical key names can map to
 * different stored keys.
 */
using UnityEngine;

namespace Dravinix
{
    public static class PlayerPrefsVL
    {
        public static bool GetBool(string key)
        {
            // Only a stored 1 reads as true. Any other int reads false, and so does a missing key,
            // which PlayerPrefs returns as 0.
            return PlayerPrefs.GetInt(key) == 1;
        }

        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }

        public static float GetFloat(string key)
        {
            return PlayerPrefs.GetFloat(key);
        }

        public static string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public static bool GetBool(string key, bool defaultValue)
        {
            int intDefaultValue = defaultValue ? 1 : 0;
            // The default is passed as 1 or 0, so a missing key yields defaultValue while a stored
            // value still reads true only when it equals 1.
            return PlayerPrefs.GetInt(key, intDefaultValue) == 1;
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }

        public static string GetString(string key, string defaultValue)
        {
            return PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }

        public static bool HasKey(string key)
        {
            return PlayerPrefs.HasKey(key);
        }

        public static void DeleteKey(string key)
        {
            PlayerPrefs.DeleteKey(key);
        }

        public static void DeleteAll()
        {
            PlayerPrefs.DeleteAll();
        }
    }

    public class PlayerPrefsWithKeyWrapper
    {
        public delegate string KeyWrapper(string srcKey);

        private readonly KeyWrapper _keyWrapper;

        public PlayerPrefsWithKeyWrapper(KeyWrapper keyWrapper)
        {
            // A null wrapper becomes the identity function, so keys pass through unchanged.
            _keyWrapper = keyWrapper ?? (v => v);
        }
        
        /// <summary>
        /// Applied on every get, set, HasKey and DeleteKey. The delegate must return the same key
        /// for the same input, or reads will not find earlier writes.
        /// </summary>
        string MakeKey(string key)
        {
            return _keyWrapper(key);
        }

        public bool GetBool(string key)
        {
            return PlayerPrefsVL.GetBool(MakeKey(key));
        }

        public int GetInt(string key)
        {
            return PlayerPrefsVL.GetInt(MakeKey(key));
        }

        public float GetFloat(string key)
        {
            return PlayerPrefsVL.GetFloat(MakeKey(key));
        }

        public string GetString(string key)
        {
            return PlayerPrefsVL.GetString(MakeKey(key));
        }

        public bool GetBool(string key, bool defaultValue)
        {
            int intDefaultValue = defaultValue ? 1 : 0;
            // Same 1-or-0 rule as PlayerPrefsVL.GetBool, applied to the wrapped key.
            return PlayerPrefsVL.GetInt(MakeKey(key), intDefaultValue) == 1;
        }

        public int GetInt(string key, int defaultValue)
        {
            return PlayerPrefsVL.GetInt(MakeKey(key), defaultValue);
        }

        public float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefsVL.GetFloat(MakeKey(key), defaultValue);
        }

        public string GetString(string key, string defaultValue)
        {
            return PlayerPrefsVL.GetString(MakeKey(key), defaultValue);
        }

        public void SetBool(string key, bool value)
        {
            PlayerPrefsVL.SetInt(MakeKey(key), value ? 1 : 0);
        }

        public void SetInt(string key, int value)
        {
            PlayerPrefsVL.SetInt(MakeKey(key), value);
        }

        public void SetFloat(string key, float value)
        {
            PlayerPrefsVL.SetFloat(MakeKey(key), value);
        }

        public void SetString(string key, string value)
        {
            PlayerPrefsVL.SetString(MakeKey(key), value);
        }

        public bool HasKey(string key)
        {
            return PlayerPrefsVL.HasKey(MakeKey(key));
        }

        public void DeleteKey(string key)
        {
            PlayerPrefsVL.DeleteKey(MakeKey(key));
        }
        
        public void Save()
        {
            // Save is global and writes every pref, not only wrapped keys.
            PlayerPrefsVL.Save();
        }

        public void DeleteAll()
        {
            // Not scoped by the wrapper: this clears all prefs, including keys outside this
            // wrapper's mapping.
            PlayerPrefsVL.DeleteAll();
        }
    }
}
