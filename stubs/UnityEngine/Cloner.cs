// Stand-in for Unity's object copying (Object.Instantiate): copies an object tree and its components' serialized fields.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Clone(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // A ScriptableObject or other asset: a copy of its fields.
                Object copy = (Object)New(original.GetType());
                CopyFields(original, copy, new Dictionary<object, object>(), 0);
                copy.name = original.name + "(Clone)";
                (copy as ScriptableObject)?.Created();
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(srcGo.transform, map);
            root.name = srcGo.name + "(Clone)";
            // Fields are copied directly by reflection, so ISerializationCallbackReceiver methods
            // are never called, unlike Unity, whose Instantiate serializes the original and
            // deserializes the copy.
            foreach (var pair in new List<KeyValuePair<object, object>>(map))
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map, 0);
            Transform rt = root.m_Transform;
            rt.SetParentRaw(parent);
            if (parent != null) root.MoveToScene(parent.gameObject.m_Scene);
            if (position.HasValue) { rt.position = position.Value; rt.rotation = rotation; }
            else if (worldStays && parent != null)
            {
                Transform st = srcGo.transform;
                rt.position = st.position;
                rt.rotation = st.rotation;
            }
            foreach (Transform t in rt.Subtree(true)) t.gameObject.m_Building = false;
            rt.RefreshTree();
            return (Object)map[original];
        }

        static GameObject CopyTree(Transform src, Dictionary<object, object> map)
        {
            GameObject s = src.gameObject, go = new GameObject(s.name);
            go.m_Building = true;
            go.m_ActiveSelf = s.m_ActiveSelf;
            go.tag = s.tag;
            go.layer = s.layer;
            go.hideFlags = s.hideFlags;
            map[s] = go;
            if (src is RectTransform) go.AddComponent<RectTransform>();
            Transform t = go.m_Transform;
            CopyFields(src, t, map, 0);
            t.m_LocalPosition = src.m_LocalPosition;
            t.m_LocalRotation = src.m_LocalRotation;
            t.m_LocalScale = src.m_LocalScale;
            map[src] = t;
            foreach (Component c in s.m_Components)
            {
                if (c is Transform || c.m_Destroyed) continue;
                Component copy = (Component)New(c.GetType());
                copy.m_GameObject = go;
                go.m_Components.Add(copy);
                if (copy is MonoBehaviour mb) EngineLoop.Register(mb);
                map[c] = copy;
            }
            foreach (Transform child in src.m_Children)
                CopyTree(child, map).m_Transform.SetParentRaw(t);
            return go;
        }

        static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException) { return RuntimeHelpers.GetUninitializedObject(t); }
        }

        // Copies the fields Unity serializes: public or [SerializeField], not static/readonly/[NonSerialized].
        static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    // A field of a class that Unity does not serialize keeps the copy's own value (its initializer's).
                    Type ft = f.FieldType;
                    if (ft.IsClass && ft != typeof(string) && !ft.IsArray && !typeof(Object).IsAssignableFrom(ft) && !ft.IsDefined(typeof(SerializableAttribute), false)
                        && !(ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
                }
        }

        static object CopyValue(object v, Dictionary<object, object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || depth > 10) return v;
            if (v is Array a)
            {
                Array r = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return r;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) r.Add(CopyValue(e, map, depth + 1));
                return r;
            }
            if (t.IsValueType || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
            object copy = New(t);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }
    }
}
