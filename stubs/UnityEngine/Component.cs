// Stand-in for Unity's Component and Behaviour: the parts attached to a GameObject.
// Any component type (also the engine's own) may declare Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy:
// the frame loop calls them by reflection, as it does for MonoBehaviours.

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;
        internal bool awoken, started, enableSent;

        public GameObject gameObject { get { return m_GameObject; } internal set { m_GameObject = value; } }
        public Transform transform { get { return m_GameObject.transform; } }
        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
        public bool CompareTag(string t) { return m_GameObject.tag == t; }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
        // This object first, then each parent up to the root.
        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default(T);
        }

        internal virtual bool isEnabled { get { return true; } }
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (awoken && !destroyed && m_GameObject.activeInHierarchy) EngineHost.SetEnabled(this, value);
            }
        }
        public bool isActiveAndEnabled { get { return m_Enabled && m_GameObject.activeInHierarchy; } }
        internal override bool isEnabled { get { return m_Enabled; } }
    }
}
