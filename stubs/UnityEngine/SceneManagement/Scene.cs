// Stand-in for Unity's UnityEngine.SceneManagement.Scene: a handle on a loaded (or once loaded) scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    // What the engine keeps of one scene.
    internal sealed class SceneData
    {
        internal string m_Name;
        internal int m_BuildIndex;
        internal bool m_Loaded;
    }

    public struct Scene
    {
        internal readonly SceneData m_Data;
        internal Scene(SceneData data) { m_Data = data; }

        public string name { get { return m_Data?.m_Name; } }
        /// <summary>
        /// The path is always built from the name under Assets/Scenes, whereas Unity reports the
        /// scene's real asset path.
        /// </summary>
        public string path { get { return m_Data == null ? null : "Assets/Scenes/" + m_Data.m_Name + ".unity"; } }
        public bool isLoaded { get { return m_Data != null && m_Data.m_Loaded; } }
        public int handle { get { return m_Data?.GetHashCode() ?? 0; } }
        public bool IsValid() { return m_Data != null; }

        internal GameObject[] GetRootGameObjects()
        {
            SceneData d = m_Data;
            return GameObject.s_All.FindAll(g => g.m_Scene == d && g.m_Transform.m_Parent == null).ToArray();
        }

        public static bool operator ==(Scene a, Scene b) { return a.m_Data == b.m_Data; }
        public static bool operator !=(Scene a, Scene b) { return a.m_Data != b.m_Data; }
        public override bool Equals(object o) { return o is Scene s && s == this; }
        public override int GetHashCode() { return handle; }
    }

    public enum LoadSceneMode { Single, Additive }
}
