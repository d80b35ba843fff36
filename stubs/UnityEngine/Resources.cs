// Stand-in for Unity's UnityEngine.Resources: loads from the Resources folder under Application.dataPath where there is one.
// A file "<path>.<ext>" loads as a TextAsset; "<path>.asset.json" as a ScriptableObject filled by JsonUtility (its class
// named by an "m_Script" key or the type asked for); "<path>.prefab.json" as a prefab (see Prefab), loaded once.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static string Folder { get { return Path.Combine(Application.dataPath, "Resources"); } }
        static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(Folder, path), dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (string f in Directory.GetFiles(dir, Path.GetFileName(full) + ".*"))
            {
                Object o = f.EndsWith(".prefab.json") ? Prefab.As(Prefab.Load(s_Prefabs, f, File.ReadAllBytes(f), Load), systemTypeInstance)
                    : FromBytes(Path.GetFileName(f), File.ReadAllBytes(f), systemTypeInstance);
                if (o != null) return o;
            }
            return null;
        }

        // An asset of the type asked for from a file's bytes: a ScriptableObject from "x.asset.json", else a TextAsset.
        internal static Object FromBytes(string fileName, byte[] bytes, Type type)
        {
            if (fileName.EndsWith(".asset.json"))
            {
                string json = System.Text.Encoding.UTF8.GetString(bytes);
                // "m_Script" names the class, as the script reference does in a Unity asset.
                string script = (string)System.Text.Json.Nodes.JsonNode.Parse(json)["m_Script"];
                Type t = script == null ? type : Array.Find(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetType(script) != null)?.GetType(script);
                if (t == null || t.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(t) || !type.IsAssignableFrom(t)) return null;
                ScriptableObject so = ScriptableObject.CreateInstance(t);
                JsonUtility.FromJsonOverwrite(json, so);
                so.name = fileName.Substring(0, fileName.Length - 11);
                return so;
            }
            return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(Path.GetFileNameWithoutExtension(fileName), bytes) : null;
        }

        // An asset's path or file name less ".asset.json", ".prefab.json" or its extension.
        internal static string Bare(string file)
        {
            foreach (string x in new[] { ".asset.json", ".prefab.json" }) if (file.EndsWith(x)) return file.Substring(0, file.Length - x.Length);
            return Path.ChangeExtension(file, null);
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object { return Array.ConvertAll(LoadAll(path, typeof(T)), o => (T)o); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string dir = Path.Combine(Folder, path);
            List<Object> all = new List<Object>();
            if (Directory.Exists(dir))
                foreach (string f in Directory.GetFiles(dir))
                {
                    Object o = Load(Path.Combine(path, Bare(Path.GetFileName(f))), systemTypeInstance);
                    if (o != null) all.Add(o);
                }
            return all.ToArray();
        }

        public static T[] FindObjectsOfTypeAll<T>() where T : Object { return Object.FindObjectsOfTypeAll<T>(); }
        public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Complete(); return op; }
    }
}
