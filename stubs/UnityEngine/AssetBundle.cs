// Stand-in for Unity's UnityEngine.AssetBundle: here a bundle is a zip file whose entries are assets, read the way
// Resources reads files ("<name>.<ext>" a TextAsset, "<name>.asset.json" a ScriptableObject, "<name>.prefab.json" a prefab).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class AssetBundle : Object
    {
        readonly Dictionary<string, byte[]> m_Entries = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
        // The prefabs loaded, by entry: loaded once, as long as the bundle is.
        readonly Dictionary<string, GameObject> m_Prefabs = new Dictionary<string, GameObject>();
        string m_First;

        public static AssetBundle LoadFromFile(string path) { return File.Exists(path) ? LoadFromMemory(File.ReadAllBytes(path)) : null; }
        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            AssetBundle ab = new AssetBundle();
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        if (e.FullName.EndsWith("/")) continue;
                        MemoryStream ms = new MemoryStream();
                        using (Stream s = e.Open()) s.CopyTo(ms);
                        ab.m_Entries[e.FullName] = ms.ToArray();
                        ab.m_First = ab.m_First ?? e.FullName;
                    }
            }
            catch (InvalidDataException) { Debug.LogError("Failed to read data for the AssetBundle."); return null; }
            return ab;
        }
        public static AssetBundleCreateRequest LoadFromMemoryAsync(byte[] binary) { return new AssetBundleCreateRequest(LoadFromMemory(binary)); }
        [Obsolete] public static AssetBundleCreateRequest CreateFromMemory(byte[] binary) { return LoadFromMemoryAsync(binary); }

        public Object mainAsset { get { return m_First == null ? null : Asset(m_First, typeof(Object)); } }
        public bool Contains(string name) { return Find(name) != null; }

        public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }
        public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }
        public Object LoadAsset(string name, Type type)
        {
            string entry = Find(name, type);
            return entry == null ? null : Asset(entry, type);
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            // Only prefabs taken from the bundle are destroyed; text assets and ScriptableObjects
            // already handed out stay alive, whereas Unity's Unload(true) destroys every object
            // loaded from the bundle.
            if (unloadAllLoadedObjects) foreach (GameObject go in m_Prefabs.Values) DestroyImmediate(go);
            m_Prefabs.Clear();
            m_Entries.Clear();
            m_Destroyed = true;
        }

        // The entry whose path, or file name, without extension is the name asked for.
        string Find(string name, Type type = null)
        {
            foreach (string e in m_Entries.Keys)
            {
                string bare = Resources.Bare(e);
                if ((string.Equals(bare, name, StringComparison.OrdinalIgnoreCase) || string.Equals(Path.GetFileName(bare), name, StringComparison.OrdinalIgnoreCase))
                    && (type == null || Asset(e, type) != null)) return e;
            }
            return null;
        }

        Object Asset(string entry, Type type)
        {
            if (entry.EndsWith(".prefab.json")) return Prefab.As(Prefab.Load(m_Prefabs, entry, m_Entries[entry], LoadAsset), type);
            return Resources.FromBytes(Path.GetFileName(entry), m_Entries[entry], type);
        }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        /// <summary>
        /// The request is finished as soon as it is made because the bundle is read synchronously,
        /// unlike Unity, whose request completes on a later frame.
        /// </summary>
        internal AssetBundleCreateRequest(AssetBundle bundle) { assetBundle = bundle; Complete(); }
        public AssetBundle assetBundle { get; }
    }

    // There is no download cache here: nothing is ever cached.
    public static class Caching
    {
        public static bool IsVersionCached(string url, int version) { return false; }
        public static bool CleanCache() { return true; }
    }
}
