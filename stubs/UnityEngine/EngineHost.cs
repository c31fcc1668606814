// Stands in for the Unity player itself (not a Unity API): the start's and tests' handle on the engine stand-in.
// It runs the frame loop, the lifecycle messages, destruction at the end of the frame and scene switches.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static string ResourcesRoot = FindResourcesRoot();
        public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityPlayer");
        public static string DeviceUniqueIdentifier = Environment.MachineName;
        public static string WebHost = "http://127.0.0.1:8080";
        public static float FrameTime = 1f / 30f;

        public static bool QuitRequested { get; private set; }
        public static event Action PhysicsStep;
        public static event Action<float> Tick;

        static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
        internal static string sceneName = "";
        static int pendingScene = -1;
        static AsyncOperation pendingOp;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Component> behaviours = new List<Component>();
        static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        static readonly List<Invocation> invokes = new List<Invocation>();

        class Invocation { public MonoBehaviour owner; public string method; public float time; }

        static string FindResourcesRoot()
        {
            for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "Resources"))) return Path.Combine(d.FullName, "Assets", "Resources");
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources");
        }

        // ---- scenes ----
        public static void RegisterScene(int buildIndex, string name, Action build) { scenes[buildIndex] = new KeyValuePair<string, Action>(name, build); }
        public static void LoadScene(int buildIndex)
        {
            foreach (GameObject go in RootObjects()) if (!go.keepOnLoad) DestroyNow(go);
            sceneName = scenes[buildIndex].Key;
            scenes[buildIndex].Value();
        }
        internal static int SceneIndex(string name)
        {
            foreach (var s in scenes) if (s.Value.Key == name) return s.Key;
            throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
        }
        internal static void RequestScene(int buildIndex) { pendingScene = buildIndex; }
        internal static AsyncOperation RequestSceneAsync(int buildIndex)
        {
            pendingScene = buildIndex;
            return pendingOp = new AsyncOperation();
        }

        // ---- objects ----
        internal static void Register(GameObject go) { objects.Add(go); }
        internal static GameObject[] AllObjects() { return objects.ToArray(); }
        public static List<GameObject> RootObjects() { return objects.FindAll(o => o.transform.parent == null); }

        internal static void Awaken(Component c)
        {
            c.awoken = true;
            Hooks h = Hooks.Of(c.GetType());
            if (h.any) behaviours.Add(c);
            Call(c, h.Awake, null);
            if (!c.destroyed && c.isEnabled && c.gameObject.activeInHierarchy) SetEnabled(c, true);
        }

        // OnEnable/OnDisable, each sent once per change of state.
        internal static void SetEnabled(Component c, bool on)
        {
            if (c.enableSent == on) return;
            c.enableSent = on;
            Hooks h = Hooks.Of(c.GetType());
            Call(c, on ? h.OnEnable : h.OnDisable, null);
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (!go.live) return;
            List<GameObject> affected = new List<GameObject>();
            GameObject.Walk(go, o => { if (affected.Count > 0 && !o.activeSelf) return false; affected.Add(o); return true; });
            foreach (GameObject o in affected)
                foreach (Component c in o.components.ToArray())
                {
                    if (c.destroyed) continue;
                    if (active) { if (!c.awoken) Awaken(c); else if (c.isEnabled) SetEnabled(c, true); }
                    else
                    {
                        SetEnabled(c, false);
                        if (c is MonoBehaviour mb) Coroutines.Stop(mb, x => true);
                    }
                }
        }

        internal static object Call(Component c, MethodInfo m, object[] args)
        {
            if (m == null) return null;
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return null;
        }

        // ---- destruction ----
        internal static void ScheduleDestroy(Object obj, float t) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (!go.isTemplate)
                    GameObject.Walk(go, o =>
                    {
                        foreach (Component c in o.components.ToArray()) Unhook(c);
                        return true;
                    });
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                GameObject.Walk(go, o =>
                {
                    o.destroyed = true;
                    objects.Remove(o);
                    foreach (Component c in o.components) c.destroyed = true;
                    return true;
                });
            }
            else if (obj is Component c)
            {
                // Destroying a Transform does nothing and says nothing here; Unity also refuses
                // it, but logs an error.
                if (c is Transform) return;
                Unhook(c);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Unhook(Component c)
        {
            if (c.destroyed || !c.awoken) return;
            SetEnabled(c, false);
            Call(c, Hooks.Of(c.GetType()).OnDestroy, null);
            if (c is MonoBehaviour mb) { Coroutines.Stop(mb, x => true); CancelInvoke(mb); }
        }

        // ---- Invoke ----
        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time });
        }
        static void CancelInvoke(MonoBehaviour owner)
        {
            invokes.RemoveAll(i => i.owner == (object)owner);
        }

        // ---- the frame ----
        public static void Step()
        {
            Time.Advance(FrameTime);
            Input.BeginFrame();
            // PhysicsStep fires exactly once per Step, not on a fixed timestep of its own as
            // Unity's physics runs.
            PhysicsStep?.Invoke();
            Coroutines.Run(Coroutines.Phase.Fixed);
            Component[] live = behaviours.ToArray();
            foreach (Component c in live)
                if (!c.started && Runs(c))
                {
                    c.started = true;
                    object r = Call(c, Hooks.Of(c.GetType()).Start, null);
                    if (r is System.Collections.IEnumerator e) ((MonoBehaviour)c).StartCoroutine(e);
                }
            foreach (Component c in live) if (c.started && Runs(c)) Call(c, Hooks.Of(c.GetType()).Update, null);
            foreach (Invocation i in invokes.ToArray())
            {
                if (Time.time < i.time || !invokes.Remove(i)) continue;
                if (!i.owner.destroyed) Call(i.owner, i.owner.FindMethod(i.method), null);
            }
            Tick?.Invoke(Time.deltaTime);
            Coroutines.Run(Coroutines.Phase.Frame);
            foreach (Component c in live) if (c.started && Runs(c)) Call(c, Hooks.Of(c.GetType()).LateUpdate, null);
            GUILayout.BeginFrame();
            // OnGUI is called once per frame here, whereas Unity may call it several times a
            // frame, once per GUI event (layout, repaint and each input event).
            foreach (Component c in live) if (Runs(c)) Call(c, Hooks.Of(c.GetType()).OnGUI, null);
            Coroutines.Run(Coroutines.Phase.EndOfFrame);
            List<KeyValuePair<Object, float>> due = destroys.FindAll(d => d.Value <= Time.time);
            destroys.RemoveAll(d => d.Value <= Time.time);
            foreach (var d in due) DestroyNow(d.Key);
            behaviours.RemoveAll(c => c.destroyed);
            if (pendingOp != null && pendingOp.progress < 0.9f) pendingOp.progress = Math.Min(0.9f, pendingOp.progress + 0.1f);
            else if (pendingScene >= 0)
            {
                int index = pendingScene;
                AsyncOperation op = pendingOp;
                pendingScene = -1;
                pendingOp = null;
                LoadScene(index);
                if (op != null) { op.progress = 1f; op.isDone = true; }
            }
            Input.EndFrame();
        }

        static bool Runs(Component c) { return !c.destroyed && c.isEnabled && c.gameObject.activeInHierarchy; }

        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameTime * 0.01f;
            while (Time.unscaledTime < end && !QuitRequested) Step();
        }

        public static void Quit()
        {
            foreach (Component c in behaviours.ToArray()) if (!c.destroyed) Call(c, Hooks.Of(c.GetType()).OnApplicationQuit, null);
            // Quitting only raises the flag that ends Run's loop; no object is disabled or
            // destroyed, whereas Unity sends OnDisable and OnDestroy as the game ends.
            QuitRequested = true;
        }

        public static void Pause(bool paused)
        {
            foreach (Component c in behaviours.ToArray()) if (!c.destroyed) Call(c, Hooks.Of(c.GetType()).OnApplicationPause, new object[] { paused });
        }

        public static void Reset()
        {
            foreach (GameObject go in RootObjects()) DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            destroys.Clear();
            invokes.Clear();
            Coroutines.Clear();
            scenes.Clear();
            sceneName = "";
            pendingScene = -1;
            pendingOp = null;
            QuitRequested = false;
            Time.Reset();
            Random.Reset();
            Input.Reset();
            GUILayout.Reset();
            PlayerPrefs.Forget();
            Resources.Forget();
        }

        // The lifecycle methods a component type declares (private ones too), found once per type.
        class Hooks
        {
            static readonly Dictionary<Type, Hooks> cache = new Dictionary<Type, Hooks>();
            /// <summary>
            /// The frame loop calls only the messages named here; FixedUpdate and the collision and
            /// trigger messages are not among them, though Unity sends them.
            /// </summary>
            public MethodInfo Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy, OnApplicationQuit, OnApplicationPause;
            public bool any;

            public static Hooks Of(Type type)
            {
                if (cache.TryGetValue(type, out Hooks h)) return h;
                h = new Hooks();
                foreach (FieldInfo f in typeof(Hooks).GetFields())
                {
                    if (f.FieldType != typeof(MethodInfo)) continue;
                    int argc = f.Name == "OnApplicationPause" ? 1 : 0;
                    for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                    {
                        MethodInfo m = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
                            x => x.Name == f.Name && x.GetParameters().Length == argc);
                        if (m == null) continue;
                        f.SetValue(h, m);
                        h.any = true;
                        break;
                    }
                }
                return cache[type] = h;
            }
        }
    }
}
