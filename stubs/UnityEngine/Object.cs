// Stand-in for Unity's UnityEngine.Object: names, "fake null" after destruction, Destroy, Instantiate, FindObjectOfType(s).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string m_Name = "";

        /// <summary>
        /// A destroyed object still returns its name here, whereas Unity throws
        /// MissingReferenceException.
        /// </summary>
        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Destroyed at the end of the frame (or after t seconds of scaled time).
        public static void Destroy(Object obj, float t = 0f)
        {
            if (IsNull(obj)) return;
            EngineHost.ScheduleDestroy(obj, t);
        }

        /// <summary>
        /// Marks the root of a child object, whereas Unity warns and applies this only to root
        /// objects.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            go.keepOnLoad = true;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, position, rotation, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, null, null, parent); }

        public static T FindObjectOfType<T>() where T : Object { Object[] all = FindObjectsOfType(typeof(T)); return all.Length > 0 ? (T)all[0] : null; }
        public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
        // Components on active objects of the scene (and the GameObjects themselves when asked for).
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in EngineHost.AllObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components)
                    if (type.IsInstanceOfType(c)) found.Add(c);
            }
            return found.ToArray();
        }
    }
}
