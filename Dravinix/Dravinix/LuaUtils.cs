/*
 * Static string helpers exposed to Lua through xLua that forward to .NET trimming and return a
 * string's first character.
 */
using XLua;

namespace Dravinix
{
    [LuaCallCSharp]
    public static class LuaUtils
    {
        public static string Str_Trim(string str)
        {
            return str.Trim();
        }
        public static string Str_Trim(string str, params char[] trimChar)
        {
            return str.Trim(trimChar);
        }
        public static string Str_TrimEnd(string str, params char[] trimChar)
        {
            return str.TrimEnd(trimChar);
        }
        public static string Str_TrimStart(string str, params char[] trimChar)
        {
            return str.TrimStart(trimChar);
        }
        /// <summary>
        /// Null or empty input returns '\0'; otherwise the first character is returned, so "ab"
        /// gives 'a'.
        /// </summary>
        public static char Str2Char(string str)
        {
            if (string.IsNullOrEmpty(str) || str.Length < 1) return '\0';
            return str[0];
        }
    }
}
