// Stand-in for Unity's GameObject: components, activation (Awake/OnEnable/OnDisable), Find, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool isTemplate;   // a prefab asset loaded by Resources: never awake, never in the scene
        internal bool keepOnLoad;   // DontDestroyOnLoad
        internal bool m_Active = true;
        Transform m_Transform;

        public int layer;
        public string tag = "Untagged";

        public GameObject(string name) : this(name, false) { }
        internal GameObject(string name, bool template)
        {
            this.name = name;
            isTemplate = template;
            m_Transform = new Transform();
            m_Transform.gameObject = this;
            components.Add(m_Transform);
            if (!template) EngineHost.Register(this);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy { get { return m_Active && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }
        internal bool live { get { return !isTemplate && !destroyed; } }

        public void SetActive(bool value)
        {
            if (m_Active == value) return;
            bool was = activeInHierarchy;
            m_Active = value;
            if (was != activeInHierarchy) EngineHost.ActivationChanged(this, !was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent rc in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!rc.m_Type0.IsAbstract && GetComponent(rc.m_Type0) == null) AddComponent(rc.m_Type0);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (live && activeInHierarchy) EngineHost.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = Collect<T>(true, includeInactive, true);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Collect<T>(true, includeInactive, false); }

        T[] Collect<T>(bool deep, bool includeInactive, bool firstOnly)
        {
            List<T> list = new List<T>();
            // The object itself is searched whatever its state; only inactive children are left out.
            Walk(this, o =>
            {
                if (firstOnly && list.Count > 0 || !includeInactive && !o.activeInHierarchy && o != this) return false;
                foreach (Component c in o.components) if (c is T t) list.Add(t);
                return deep;
            });
            return list.ToArray();
        }

        // Depth first over the hierarchy; visit returns false to skip the children.
        internal static void Walk(GameObject go, Func<GameObject, bool> visit)
        {
            if (!visit(go)) return;
            foreach (Transform child in go.transform.children.ToArray()) Walk(child.gameObject, visit);
        }

        // Active object by name, or by path ("A/B/C", "/Root/B": from a root).
        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split('/');
                foreach (GameObject root in EngineHost.RootObjects())
                {
                    if (root.name != parts[0] || !root.activeSelf) continue;
                    Transform t = parts.Length == 1 ? root.transform : root.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                if (name.StartsWith("/")) return null;
                foreach (GameObject go in EngineHost.AllObjects())
                {
                    if (go.name != parts[parts.Length - 1] || !go.activeInHierarchy) continue;
                    Transform t = go.transform;
                    int i = parts.Length - 1;
                    while (i > 0 && t.parent != null && t.parent.name == parts[i - 1]) { t = t.parent; i--; }
                    if (i == 0) return go;
                }
                return null;
            }
            foreach (GameObject go in EngineHost.AllObjects())
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        /// <summary>
        /// A method name that no behaviour has is passed over silently here, whereas Unity by
        /// default logs an error that the message has no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            Send(this, methodName, value);
        }

        // Calls every method of that name (public or private) with 0 or 1 parameter on the object's behaviours.
        static void Send(GameObject go, string methodName, object value)
        {
            if (!go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                for (Type t = c.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                        mi => mi.Name == methodName && mi.GetParameters().Length <= 1);
                    if (m == null) continue;
                    EngineHost.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
                    break;
                }
            }
        }
    }
}
