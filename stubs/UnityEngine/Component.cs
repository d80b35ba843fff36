// Stand-in for Unity's UnityEngine.Component: a part attached to a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool m_Awoken;

        public GameObject gameObject { get { return m_GameObject; } }
        public Transform transform { get { return m_GameObject?.m_Transform; } }
        public override string name { get { return m_GameObject?.name; } set { if (m_GameObject != null) m_GameObject.name = value; } }
        public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

        // Legacy shortcuts to a component of the object.
        public NetworkView networkView { get { return GetComponent<NetworkView>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

        /// <summary>
        /// This is a plain string comparison, so an undefined tag simply gives false, whereas Unity
        /// logs an error that the tag is not defined.
        /// </summary>
        public bool CompareTag(string tag) { return m_GameObject.tag == tag; }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
        public Component GetComponent(string type) { return m_GameObject.GetComponent(type); }
        public T[] GetComponents<T>() { return transform.ComponentsOf<T>(false, 0); }
        public Component[] GetComponents(Type type) { return transform.ComponentsOf<Component>(false, 0).FilterType(type); }
        public void GetComponents(Type type, List<Component> results) { results.Clear(); results.AddRange(GetComponents(type)); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return First(transform.ComponentsOf<T>(includeInactive, 1)); }
        public Component GetComponentInChildren(Type type) { return First(GetComponentsInChildren(type, false)); }
        public T[] GetComponentsInChildren<T>() { return transform.ComponentsOf<T>(false, 1); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return transform.ComponentsOf<T>(includeInactive, 1); }
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) { result.Clear(); result.AddRange(transform.ComponentsOf<T>(includeInactive, 1)); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return transform.ComponentsOf<Component>(includeInactive, 1).FilterType(type); }
        public T GetComponentInParent<T>() { return First(transform.ComponentsOf<T>(false, -1)); }
        public Component GetComponentInParent(Type type) { return First(transform.ComponentsOf<Component>(false, -1).FilterType(type)); }

        static T First<T>(T[] all) { return all.Length > 0 ? all[0] : default; }

        public void SendMessage(string methodName) { m_GameObject.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { m_GameObject.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { m_GameObject.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessageUpwards(methodName, value, options); }
        public void BroadcastMessage(string methodName) { m_GameObject.BroadcastMessage(methodName); }
        public void BroadcastMessage(string methodName, object parameter) { m_GameObject.BroadcastMessage(methodName, parameter); }
        public void BroadcastMessage(string methodName, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, options); }
        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) { m_GameObject.BroadcastMessage(methodName, parameter, options); }

        // Sends Awake (once, when the object first is active) and OnEnable/OnDisable as the state changes.
        internal virtual void Refresh()
        {
            if (!m_Awoken && !m_Destroyed && m_GameObject.activeInHierarchy)
            {
                m_Awoken = true;
                Messages.Send(this, "Awake");
            }
        }

        internal override void DestroyNow()
        {
            // A Transform whose GameObject is still alive is skipped without any message, whereas
            // Unity also refuses to destroy it but logs an error.
            if (m_Destroyed || this is Transform && !m_GameObject.m_Destroyed) return;
            m_Destroyed = true;
            Refresh();
            if (m_Awoken) Messages.Send(this, "OnDestroy");
            if (this is MonoBehaviour mb) EngineLoop.Unregister(mb);
            m_GameObject.m_Components.Remove(this);
        }
    }
}
