// Stand-in for Unity's UnityEngine.PlayerPrefs: int, float and string values kept in PlayerPrefs.json under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> s_Values;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (s_Values == null)
                {
                    string p = FilePath;
                    s_Values = File.Exists(p) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(p)) : new Dictionary<string, JsonElement>();
                }
                return s_Values;
            }
        }

        // Strings are kept as JSON strings, ints as whole numbers, floats as numbers with a decimal point.
        public static void SetInt(string key, int value) { Values[key] = JsonSerializer.SerializeToElement(value); }
        public static void SetFloat(string key, float value) { Values[key] = JsonDocument.Parse(value.ToString("0.0######", System.Globalization.CultureInfo.InvariantCulture)).RootElement; }
        public static void SetString(string key, string value) { Values[key] = JsonSerializer.SerializeToElement(value ?? ""); }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && !IsFloat(e) && e.TryGetInt32(out int v) ? v : defaultValue;
        }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && IsFloat(e) ? e.GetSingle() : defaultValue;
        }
        static bool IsFloat(JsonElement e) { return e.GetRawText().Contains('.'); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Values)); }
    }
}
