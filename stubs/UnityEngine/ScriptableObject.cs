// Stand-in for Unity's UnityEngine.ScriptableObject: a data object outside the scene (Awake/OnEnable on creation).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            so.Created();
            return so;
        }

        internal void Created()
        {
            Messages.Send(this, "Awake");
            Messages.Send(this, "OnEnable");
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            Messages.Send(this, "OnDisable");
            Messages.Send(this, "OnDestroy");
            base.DestroyNow();
        }
    }
}
