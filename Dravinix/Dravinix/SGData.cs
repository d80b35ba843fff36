/*
 * Provides a shared key-value store in two scopes for passing loosely typed data between parts of
 * the game. Scene-scope entries live in a dictionary on the singleton instance and are dropped on
 * Release; game-scope entries live in a static dictionary that outlives the instance. Put, Get and
 * Pop choose the dictionary through GetDataDic, and the typed Get and Pop variants unbox the
 * result with a fallback default.
 */
using System.Collections.Generic;

namespace Dravinix
{
    public class SGData : MonoSingletonAC<SGData>
    {
        private Dictionary<string, object> sceneScopeDataDic = new Dictionary<string, object>();
        /// <summary>
        /// Static, so game-scope values persist across scenes and do not depend on the singleton
        /// instance.
        /// </summary>
        private static Dictionary<string, object> gameScopeDataDic = new Dictionary<string, object>();

        /// <summary>
        /// Storing null removes the key instead of keeping a null entry, so HasKey stays false for
        /// values set to null.
        /// </summary>
        private static void PutVal(Dictionary<string, object> dic, string key, object value)
        {
            if (value == null)
            {
                if (dic.ContainsKey(key))
                {
                    dic.Remove(key);
                }
            }
            else
            {
                dic[key] = value;
            }
        }

        private static object GetVal(Dictionary<string, object> dic, string key)
        {
            if (dic.ContainsKey(key))
            {
                return dic[key];
            }
            return null;
        }

        /// <summary>
        /// Reads and removes in one call, for values meant to be consumed once.
        /// </summary>
        private static object PopVal(Dictionary<string, object> dic, string key)
        {
            if (dic.ContainsKey(key))
            {
                object obj = dic[key];
                dic.Remove(key);
                return obj;
            }
            return null;
        }

        /// <summary>
        /// Any scope other than Scene resolves to the game dictionary. Scene scope goes through
        /// Inst.
        /// </summary>
        private static Dictionary<string, object> GetDataDic(DataScope scope)
        {
            if (scope == DataScope.Scene)
            {
                return Inst.sceneScopeDataDic;
            }
            return gameScopeDataDic;
        }

        public static void Put(string key, object value, DataScope scope = DataScope.Scene)
        {
            PutVal(GetDataDic(scope), key, value);
        }

        public static object Get(string key, DataScope scope = DataScope.Scene)
        {
            return GetVal(GetDataDic(scope), key);
        }

        public static object Pop(string key, DataScope scope = DataScope.Scene)
        {
            return PopVal(GetDataDic(scope), key);
        }

        /// <summary>
        /// An empty or null key gives false before any lookup. A null dictionary, which is the
        /// scene state after Release, also gives false.
        /// </summary>
        public static bool HasKey(string key, DataScope scope = DataScope.Scene)
        {
            if (string.IsNullOrEmpty(key))
            {
                return false;
            }
            Dictionary<string, object> dataDic = GetDataDic(scope);
            if (dataDic == null)
            {
                return false;
            }
            return dataDic.ContainsKey(key);
        }

        public static bool GetBool(string key, bool defaultValue = false, DataScope scope = DataScope.Scene)
        {
            return Cast2Bool(Get(key, scope), defaultValue);
        }

        public static int GetInt(string key, int defaultValue = 0, DataScope scope = DataScope.Scene)
        {
            return Cast2Int(Get(key, scope), defaultValue);
        }

        public static float GetFloat(string key, float defaultValue = 0f, DataScope scope = DataScope.Scene)
        {
            return Cast2Float(Get(key, scope), defaultValue);
        }

        public static string GetString(string key, string defaultValue = null, DataScope scope = DataScope.Scene)
        {
            return Cast2String(Get(key, scope), defaultValue);
        }

        public static bool PopBool(string key, bool defaultValue = false, DataScope scope = DataScope.Scene)
        {
            return Cast2Bool(Pop(key, scope), defaultValue);
        }

        public static int PopInt(string key, int defaultValue = 0, DataScope scope = DataScope.Scene)
        {
            return Cast2Int(Pop(key, scope), defaultValue);
        }

        public static float PopFloat(string key, float defaultValue = 0f, DataScope scope = DataScope.Scene)
        {
            return Cast2Float(Pop(key, scope), defaultValue);
        }

        public static string PopString(string key, string defaultValue = null, DataScope scope = DataScope.Scene)
        {
            return Cast2String(Pop(key, scope), defaultValue);
        }

        /// <summary>
        /// Matches the exact boxed type only. A stored int 3 read through GetFloat returns the
        /// default, not 3.0.
        /// </summary>
        private static bool Cast2Bool(object val, bool defaultValue = false)
        {
            if ((val != null) && (val is bool))
            {
                return (bool) val;
            }
            return defaultValue;
        }

        private static int Cast2Int(object val, int defaultValue = 0)
        {
            if ((val != null) && (val is int))
            {
                return (int) val;
            }
            return defaultValue;
        }

        private static float Cast2Float(object val, float defaultValue = 0f)
        {
            if ((val != null) && (val is float))
            {
                return (float) val;
            }
            return defaultValue;
        }

        private static string Cast2String(object val, string defaultValue = null)
        {
            if ((val != null) && (val is string))
            {
                return (string) val;
            }
            return defaultValue;
        }

        protected override void Construct()
        {
        }

        /// <summary>
        /// Drops every scene-scope entry. Game-scope data in the static dictionary is untouched.
        /// </summary>
        public override void Release()
        {
            sceneScopeDataDic = null;
        }

        public enum DataScope
        {
            Scene,
            Game
        }
    }
}
