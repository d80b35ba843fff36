// Stand-in for Unity's UnityEngine.Object: base of engine objects; a destroyed object compares equal to null.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        /// <summary>
        /// Ids here count up from 1 for every object, whereas Unity gives objects created at
        /// runtime negative ids.
        /// </summary>
        readonly int m_InstanceID = ++s_NextId;
        internal bool m_Destroyed;
        string m_Name;

        public virtual string name { get { return m_Name; } set { m_Name = value; } }
        public HideFlags hideFlags { get; set; }
        public int GetInstanceID() { return m_InstanceID; }

        static bool Alive(Object o) { return (object)o != null && !o.m_Destroyed; }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = !Alive(x), yn = !Alive(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }
        public static bool operator !=(Object x, Object y) { return !(x == y); }
        public static implicit operator bool(Object exists) { return Alive(exists); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && !Alive(this); }
        public override int GetHashCode() { return m_InstanceID; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent, false); }
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }
        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, false, null, default); }
        public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent, false, null, default); }
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) { return Cloner.Clone(original, parent, instantiateInWorldSpace, null, default); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Clone(original, parent, true, position, rotation); }

        // Destroy takes effect at the end of the current frame step (at once outside a frame).
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (Alive(obj)) EngineLoop.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { if (Alive(obj)) obj.DestroyNow(); }
        /// <summary>
        /// allowDestroyingAssets is ignored here, whereas Unity refuses to destroy assets unless it
        /// is true.
        /// </summary>
        public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // An object under a parent takes its whole root along here, with no warning, whereas
            // Unity warns that DontDestroyOnLoad only works for root objects.
            if (go != null) go.transform.root.gameObject.MoveToScene(SceneManagement.SceneManager.DontDestroyScene);
        }

        internal virtual void DestroyNow() { m_Destroyed = true; }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in FindAll(type, false)) return o;
            return null;
        }
        internal static T[] FindObjectsOfTypeAll<T>() where T : Object { return FindAll(typeof(T), true).ConvertAll(o => (T)o).ToArray(); }

        public static T[] FindObjectsOfType<T>() where T : Object { return FindAll(typeof(T), false).ConvertAll(o => (T)o).ToArray(); }

        // Active objects (or every live one) of the loaded scenes that are of the given type.
        static List<Object> FindAll(Type type, bool includeInactive)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.s_All.ToArray())
            {
                if (!Alive(go) || !includeInactive && !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.m_Components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found;
        }
    }

    [Flags]
    public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSaveInEditor = 4, NotEditable = 8, DontSaveInBuild = 16, DontUnloadUnusedAsset = 32, DontSave = 52, HideAndDontSave = 61 }
}
