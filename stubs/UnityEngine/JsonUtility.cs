// Stand-in for Unity's UnityEngine.JsonUtility: JSON of the fields Unity serializes (public or [SerializeField]), via System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            return ToNode(obj, 0).ToJsonString(new JsonSerializerOptions { WriteIndented = prettyPrint });
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            return FromNode(JsonNode.Parse(json), type, null);
        }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (!string.IsNullOrEmpty(json)) FromNode(JsonNode.Parse(json), objectToOverwrite.GetType(), objectToOverwrite);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            List<FieldInfo> all = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                all.InsertRange(0, Array.FindAll(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                    f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)))));
            if (type.Assembly == typeof(Object).Assembly && type.IsValueType)
                all.AddRange(Array.FindAll(type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic), f => f.IsPublic || f.IsDefined(typeof(SerializeField))));
            return all;
        }

        static bool Simple(Type t) { return t.IsPrimitive || t == typeof(string) || t == typeof(decimal); }

        static JsonNode ToNode(object v, int depth)
        {
            // An engine object reached through a field is written as null here, unlike Unity,
            // which writes it as its instance ID.
            if (v == null || v is Object && depth > 0 || depth > 10) return null;
            Type t = v.GetType();
            if (t.IsEnum) return JsonValue.Create(Convert.ToInt64(v));
            if (Simple(t)) return JsonSerializer.SerializeToNode(v, t);
            // A dictionary is written as a JSON object keyed by each key's ToString(), unlike
            // Unity, which does not serialize dictionaries.
            if (v is IDictionary dict)
            {
                JsonObject d = new JsonObject();
                foreach (DictionaryEntry e in dict) d[e.Key.ToString()] = ToNode(e.Value, depth + 1);
                return d;
            }
            if (v is IList list)
            {
                JsonArray a = new JsonArray();
                foreach (object e in list) a.Add(ToNode(e, depth + 1));
                return a;
            }
            JsonObject o = new JsonObject();
            foreach (FieldInfo f in Fields(t)) o[f.Name] = ToNode(f.GetValue(v), depth + 1);
            return o;
        }

        // refs gives the value of an engine object field (a prefab's path or asset name); without it, null.
        internal static object FromNode(JsonNode n, Type t, object existing, Func<JsonNode, Type, object> refs = null)
        {
            if (n == null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t.IsEnum) return n.GetValueKind() == JsonValueKind.String ? Enum.Parse(t, (string)n) : Enum.ToObject(t, n.GetValue<JsonElement>().GetInt64());
            if (Simple(t)) return n.Deserialize(t);
            if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                JsonArray a = n.AsArray();
                IList list = t.IsArray ? Array.CreateInstance(et, a.Count) : (IList)Activator.CreateInstance(t);
                for (int i = 0; i < a.Count; i++)
                    if (t.IsArray) list[i] = FromNode(a[i], et, null, refs); else list.Add(FromNode(a[i], et, null, refs));
                return list;
            }
            // A dictionary (a SerializableDictionary in an asset) is a JSON object of key name: value.
            if (typeof(IDictionary).IsAssignableFrom(t))
            {
                Type dt = t;
                while (!dt.IsGenericType || dt.GetGenericTypeDefinition() != typeof(Dictionary<,>)) dt = dt.BaseType;
                Type kt = dt.GetGenericArguments()[0], vt = dt.GetGenericArguments()[1];
                IDictionary d = (IDictionary)(existing ?? (t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t)));
                foreach (KeyValuePair<string, JsonNode> p in n.AsObject())
                    d[kt.IsEnum ? Enum.Parse(kt, p.Key) : Convert.ChangeType(p.Key, kt, System.Globalization.CultureInfo.InvariantCulture)] = FromNode(p.Value, vt, null, refs);
                return d;
            }
            if (typeof(Object).IsAssignableFrom(t) && existing == null) return refs?.Invoke(n, t);
            object obj = existing ?? (t.IsValueType ? Activator.CreateInstance(t) : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t));
            JsonObject o = n.AsObject();
            foreach (FieldInfo f in Fields(t))
                if (o.TryGetPropertyValue(f.Name, out JsonNode fn)) f.SetValue(obj, FromNode(fn, f.FieldType, null, refs));
            return obj;
        }
    }
}
