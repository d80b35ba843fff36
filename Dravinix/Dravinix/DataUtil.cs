/*
 * Static helpers that turn delimited config strings and loosely typed Dictionary<string, object>
 * records into ints, floats, enums, vectors, lists and ActivityRes pairs. ParseIntList,
 * ParseFloatList and ParseCostTypeList split on a separator and convert every piece, so one bad
 * piece throws and no partial list comes back. TryGetInt, TryGetFloat, TryGetDouble, TryGetLong
 * and TryGetString return a value that already has the wanted boxed type as is, otherwise read its
 * ToString(). They fall back to a default on a missing key, a null value or a failed parse. The
 * vector and ActivityRes parsers catch their own errors, log them through Unity and return a zero
 * or partly filled result.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Dravinix
{
    /// <summary>
    /// Holds only static members and no state, so its methods can be called in any order.
    /// </summary>
    public class DataUtil
    {
        /// <summary>
        /// 转换 "20|200"
        /// </summary>
        public static List<int> ParseIntList(string str, char split = '|')
        {
            List<int> result = new List<int>();

            // Split keeps empty pieces, so "20||200" or an empty str yields an empty piece that
            // int.Parse rejects with an exception; "20|200" gives [20, 200].
            string[] strArray = str.Split(split);
            for (int i = 0; i < strArray.Length; i++)
            {
                int iTemp = int.Parse(strArray[i]);
                result.Add(iTemp);
            }

            return result;
        }

        /// <summary>
        /// 转换 "0.2|20"
        /// </summary>
        public static List<float> ParseFloatList(string str, char split = '|')
        {
            List<float> result = new List<float>();

            string[] strArray = str.Split(split);
            for (int i = 0; i < strArray.Length; i++)
            {
                // InvariantCulture makes '.' the decimal mark whatever the device locale, so
                // "0.2|20" gives [0.2, 20].
                float iTemp = float.Parse(strArray[i], CultureInfo.InvariantCulture);
                result.Add(iTemp);
            }

            return result;
        }

        /// <summary>
        /// Defaults to a comma rather than '|', and pieces are neither trimmed nor filtered: "a,,b"
        /// gives ["a", "", "b"].
        /// </summary>
        public static List<string> ParseStringList(string str, char split = ',')
        {
            List<string> result = new List<string>();

            string[] _str = str.Split(split);
            for (int i = 0; i < _str.Length; i++)
                result.Add(_str[i]);

            return result;
        }

        public static CostType ParseCostType(string strVal)
        {
            // Matching ignores case, so "None" and "none" give the same member; a name not in
            // CostType throws ArgumentException.
            return (CostType)Enum.Parse(typeof(CostType), strVal, true);
        }

        public static List<CostType> ParseCostTypeList(string str, char split = '|')
        {
            List<CostType> result = new List<CostType>();

            string[] _str = str.Split(split);
            for (int i = 0; i < _str.Length; i++)
                result.Add(ParseCostType(_str[i]));

            return result;
        }

        #region 以下方法供Lua调用

        public static int TryGetInt(Dictionary<string, object> dic, string key, int defaultVal = 0)
        {
            // A boxed int is unboxed directly; anything else goes through ToString() and
            // int.TryParse, so 42L or "42" gives 42, while 3.5 or a long beyond int range gives
            // defaultVal.
            var result = defaultVal;
            if (dic.ContainsKey(key))
            {
                var value = dic[key];
                if (value == null)
                    return defaultVal;

                // The reset after a failed TryParse is needed because TryParse writes 0 into
                // result, which would otherwise replace defaultVal.
                if (value is int)
                    result = (int)value;
                else if (!int.TryParse(value.ToString(), out result))
                    result = defaultVal;
            }
            return result;
        }

        public static float TryGetFloat(Dictionary<string, object> dic, string key, float defaultVal = 0f)
        {
            // Only a boxed float skips parsing; a boxed double such as 0.5 is read back from its
            // text with float.TryParse, which uses the current culture.
            var result = defaultVal;
            if (dic.ContainsKey(key))
            {
                var value = dic[key];
                if (value == null)
                    return defaultVal;

                if (value is float)
                    result = (float)value;
                else if (!float.TryParse(value.ToString(), out result))
                    result = defaultVal;
            }
            return result;
        }

        public static double TryGetDouble(Dictionary<string, object> dic, string key, double defaultVal = 0)
        {
            var result = defaultVal;
            if (dic.ContainsKey(key))
            {
                var value = dic[key];
                if (value == null)
                    return defaultVal;

                if (value is double)
                    result = (double)value;
                else if (!double.TryParse(value.ToString(), out result))
                    result = defaultVal;
            }
            return result;
        }

        public static long TryGetLong(Dictionary<string, object> dic, string key, long defaultVal = 0L)
        {
            // A boxed int such as 7 is not a long, so it takes the parse path and still returns 7.
            var result = defaultVal;
            if (dic.ContainsKey(key))
            {
                var value = dic[key];
                if (value == null)
                    return defaultVal;

                if (value is long)
                    result = (long)value;
                else if (!long.TryParse(value.ToString(), out result))
                    result = defaultVal;
            }
            return result;
        }

        public static string TryGetString(Dictionary<string, object> dic, string key, string defaultVal = "")
        {
            // Any non-null value that is not a string is turned into text with ToString(), so
            // defaultVal only comes back for a missing key or a null value.
            var result = defaultVal;
            if (dic.ContainsKey(key))
            {
                var value = dic[key];
                if (value == null)
                    return defaultVal;

                if (value is string)
                    result = (string)value;
                else
                    result = value.ToString();
            }
            return result;
        }

        public static Dictionary<string, object> TryGetDictionary(Dictionary<string, object> dic, string key)
        {
            // Gives null for a null dic, a missing key or a value of another type; a List<object>
            // or List<int> value also gives null here, so callers must check.
            Dictionary<string, object> result = null;
            if (dic != null && dic.ContainsKey(key))
            {
                result = dic[key] as Dictionary<string, object>;
            }
            return result;
        }

        public static List<object> TryGetList(Dictionary<string, object> dic, string key)
        {
            List<object> result = null;
            if (dic != null && dic.ContainsKey(key))
            {
                // The cast only succeeds for List<object>; a List<int> stored under the key gives
                // null.
                result = dic[key] as List<object>;
            }
            return result;
        }

        public static List<int> TryGetIntList(Dictionary<string, object> dic, string key)
        {
            // Never returns null: a missing key or non-list value gives an empty list.
            List<int> temp = new List<int>();
            try
            {
                List<object> list = TryGetList(dic, key);
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        // Convert.ToInt32 accepts numbers and numeric strings and rounds
                        // fractional values, so 2.7 becomes 3; the first element that fails stops
                        // the loop and the elements converted so far are returned.
                        int val = System.Convert.ToInt32(list[i]);
                        temp.Add(val);
                    }
                }

            }
            catch (Exception e)
            {
                Debug.LogError(e.StackTrace);
            }
            return temp;
        }

        public static float ParseFloat(string _value)
        {
            float result = 0f;

            // Null or empty text gives 0; other text is parsed with the current culture, and a
            // malformed value throws.
            if (!string.IsNullOrEmpty(_value))
            {
                // The '%' branch divides the parsed number by 100 so a percentage comes out as a
                // fraction.
                if (_value.Contains("%"))
                    result = float.Parse(_value.Replace('%', '\0')) / 100f;
                else
                    result = float.Parse(_value);
            }
            return result;
        }

        public static CostType TryGetCostType(Dictionary<string, object> dic, string key, CostType defaultVal = CostType.none)
        {
            CostType result = defaultVal;
            // A missing key gives defaultVal, but a present key is always parsed through
            // ParseCostType, so an unknown name throws instead of falling back.
            if (dic.ContainsKey(key))
            {
                var value = dic[key];
                result = ParseCostType(value.ToString());
            }
            return result;
        }


        /// <summary>
        /// Input:"(x,y,z)". Output: Vector3
        /// </summary>
        public static Vector3 ParseVector3(string valStr)
        {
            Vector3 result;
            try
            {
                // Parentheses are stripped only when the first character is '(', and Trim then
                // removes any '(' or ')' at both ends: "(1,2.5,3)" gives (1, 2.5, 3).
                if (valStr[0] == '(')
                    valStr = valStr.Trim(new char[] { '(', ')' });
                // Components past the third are ignored; fewer than three, a bad number, or an
                // empty string (the [0] index) lands in the catch and yields Vector3.zero.
                string[] array = valStr.Split(new char[] { ',' });
                result = new Vector3(float.Parse(array[0], CultureInfo.InvariantCulture), float.Parse(array[1], CultureInfo.InvariantCulture), float.Parse(array[2], CultureInfo.InvariantCulture));
            }
            catch
            {
                Debug.LogError("ParseVector3 error :" + valStr);
                result = Vector3.zero;
            }
            return result;
        }

        /// <summary>
        /// Input:"(x,y)". Output: Vector2
        /// </summary>
        public static Vector2 ParseVector2(string valStr)
        {
            Vector2 result;
            try
            {
                if (valStr[0] == '(')
                    valStr = valStr.Trim(new char[] { '(', ')' });
                string[] array = valStr.Split(new char[] { ',' });
                // The Vector3 is built with z 0 and converted to Vector2 by dropping z; the zero
                // fallback below is converted the same way.
                result = new Vector3(float.Parse(array[0], CultureInfo.InvariantCulture), float.Parse(array[1], CultureInfo.InvariantCulture));
            }
            catch
            {
                Debug.LogError("ParseVector2 error :" + valStr);
                result = Vector3.zero;
            }
            return result;
        }

        public static int TryParseInt(string s, int defaultValue)
        {
            int result = 0;
            // A null or malformed s makes TryParse return false, so defaultValue is returned.
            if (int.TryParse(s, out result))
                return result;
            else
                return defaultValue;
        }

        public static float TryParseFloat(string s, float defaultValue)
        {
            float result = 0f;
            // Parses with the current culture, unlike ParseFloatList, which fixes the invariant
            // culture.
            if (float.TryParse(s, out result))
                return result;
            else
                return defaultValue;
        }

        public static T TryGetEnum<T>(Dictionary<string, object> dic, string key)
        {
            try
            {
                // A missing key returns default(T), which for an enum is the member with value 0.
                if (dic.ContainsKey(key))
                {
                    var value = dic[key];
                    // Matching ignores case; a null value or a T that is not an enum throws here
                    // and is caught below, logging only the stack trace.
                    T result = (T)Enum.Parse(typeof(T), value.ToString(), true);
                    return result;
                }
                else
                {
                    return default(T);
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.StackTrace);
                return default(T);
            }
        }
        #endregion


        /// <summary>
        /// 转换ActivityRes格式
        /// </summary>
        public static List<ActivityRes> ParseActivityResList(string str, char split1 = ',', char split2 = ':')
        {
            List<ActivityRes> result = new List<ActivityRes>();

            // Null or empty input gives an empty list without logging anything.
            if (string.IsNullOrEmpty(str))
                return result;

            string[] _str = str.Split(split1);
            for (int i = 0; i < _str.Length; i++)
            {
                ActivityRes item = ParseActivityRes(_str[i], split2);
                // Pieces whose ID came out empty are dropped: "a:1,,b:2" keeps two items, while
                // the empty piece is logged as malformed.
                if (!string.IsNullOrEmpty(item.ID))
                    result.Add(item);
            }

            return result;
        }
        /// <summary>
        /// 转换ActivityRes格式
        /// </summary>
        public static ActivityRes ParseActivityRes(string str, char split = ':')
        {
            ActivityRes result = new ActivityRes();
            try
            {
                string[] _str = str.Split(split);
                // ID is set before Amount is parsed, so a piece with no ':' such as "x" keeps ID
                // "x" and Amount as constructed, and the list method still keeps it.
                result.ID = _str[0];
                result.Amount = int.Parse(_str[1]);
            }
            catch (Exception e)
            {
                Debug.LogError("数据:" + str + " 格式错误,需要处理." + e);
            }
            return result;
        }

        #region 其他辅助方法

        /// <summary>
        /// 返回类名
        /// </summary>
        public static string ToString(object instance)
        {
            // Gives the runtime type's short name without its namespace.
            return instance.GetType().Name;
        }
        #endregion

    }
}
