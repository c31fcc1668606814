// Stand-in for Unity's Object.Instantiate: clones a GameObject hierarchy with copies of its components' serializable
// fields, references among the clone's objects pointing into the clone; then the clone wakes (Awake, OnEnable).
#pragma warning disable SYSLIB0050 // IsSerializable/IsNotSerialized: the marks Unity's serializer reads
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation, Transform parent)
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                // An object outside any hierarchy gets a shallow field copy here, so its reference
                // fields stay shared with the original; Unity copies such an object through its
                // serializer.
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = Build(source, map);
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyComponent(c, (Component)pair.Value, map);
            root.name = source.name + "(Clone)";
            if (parent != null) root.transform.SetParent(parent, false);
            if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
            GameObject.Walk(root, o => { o.isTemplate = false; EngineHost.Register(o); return true; });
            if (root.activeInHierarchy) EngineHost.ActivationChanged(root, true);
            return map[original];
        }

        static GameObject Build(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, true) { layer = src.layer, tag = src.tag };
            go.m_Active = src.m_Active;
            Transform st = src.transform, t = go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            map[src] = go;
            map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in st.children) Build(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static void CopyComponent(Component src, Component dst, Dictionary<Object, Object> map)
        {
            if (src is Behaviour b) ((Behaviour)dst).m_Enabled = b.m_Enabled;
            for (Type t = src.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                if (t != typeof(MonoBehaviour)) CopyFields(t, src, dst, map, 0);
        }

        static void CopyFields(Type t, object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in t.GetFields(Fields))
                if (!f.IsInitOnly && !f.IsNotSerialized && Copy(f.GetValue(src), map, depth, out object v)) f.SetValue(dst, v);
        }

        // Copies what Unity would serialize: plain values, structs, object references (remapped into the clone),
        // arrays and lists of these, and [Serializable] classes of the game; false for anything else (left as constructed).
        static bool Copy(object value, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = value;
            if (value == null || value is string || value.GetType().IsValueType) return true;
            if (value is Object o) { if (map.TryGetValue(o, out Object m)) result = m; return true; }
            Type type = value.GetType();
            if (value is Array arr && type.GetArrayRank() == 1)
            {
                Array copy = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) { if (!Copy(arr.GetValue(i), map, depth, out object e)) return false; copy.SetValue(e, i); }
                result = copy;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)value) { if (!Copy(item, map, depth, out object e)) return false; copy.Add(e); }
                result = copy;
                return true;
            }
            if (depth < 8 && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly)
            {
                object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                for (Type t = type; t != typeof(object); t = t.BaseType) CopyFields(t, value, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return false;
        }
    }
}
