// Stand-in for Unity's script messages: finds Awake, Update, SendMessage targets ... by name through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, bool), MethodInfo> s_Cache = new Dictionary<(Type, string, bool), MethodInfo>();

        // The most derived instance method of that name (one parameter wanted or not; the other arity if none).
        internal static MethodInfo Find(Type type, string name, bool withArg)
        {
            var key = (type, name, withArg);
            if (s_Cache.TryGetValue(key, out MethodInfo found)) return found;
            MethodInfo other = null;
            for (Type t = type; t != null && !Base(t) && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    int n = m.GetParameters().Length;
                    if (n == (withArg ? 1 : 0)) { found = m; break; }
                    if (n <= 1 && other == null) other = m;
                }
            return s_Cache[key] = found ?? other;
        }

        static bool Base(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour) || t == typeof(ScriptableObject);
        }

        // Calls the message on one object; a throw is logged and the caller goes on. False when it has no such method.
        internal static bool Send(Object target, string name, object arg = null, bool withArg = false)
        {
            MethodInfo m = Find(target.GetType(), name, withArg);
            if (m == null) return false;
            try
            {
                object[] args = m.GetParameters().Length == 0 ? null : new[] { arg ?? Default(m.GetParameters()[0].ParameterType) };
                object r = m.Invoke(target, args);
                if (r is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, target); }
            catch (ArgumentException e) { Debug.LogException(e, target); }
            return true;
        }

        static object Default(Type t) { return t.IsValueType ? Activator.CreateInstance(t) : null; }

        // SendMessage: every script of an active object.
        internal static bool SendToObject(GameObject go, string name, object value)
        {
            if (!go.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in go.m_Components.ToArray())
                if (c is MonoBehaviour && !c.m_Destroyed) any |= Send(c, name, value, value != null);
            return any;
        }

        internal static Component[] FilterType(this Component[] all, Type type) { return Array.FindAll(all, c => type.IsInstanceOfType(c)); }
    }
}
