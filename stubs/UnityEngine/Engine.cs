// Stand-in for the Unity engine (UnityEngine): the engine's player loop, object lifecycle, messages, scenes and prefabs.
// Engine itself is a stand-in extra (not in the real engine) that the start and the tests drive. Not the real engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<string> sceneOrder = new List<string>();
        static readonly Dictionary<string, Action<GameObject>> prefabBuilders = new Dictionary<string, Action<GameObject>>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<KeyValuePair<string, bool>> loads = new List<KeyValuePair<string, bool>>();
        static readonly List<AsyncOperation> loadOps = new List<AsyncOperation>();
        internal static int deferAwake, templateDepth;
        static float fixedAccumulator;
        static readonly List<string> log = new List<string>();

        public static List<GameObject> Objects { get { return objects.FindAll(g => !g.destroyed); } }
        public static List<string> Log { get { return log; } }

        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) Forget(g);
            foreach (GameObject g in prefabs.Values) Forget(g);
            objects.Clear(); scenes.Clear(); sceneOrder.Clear(); prefabBuilders.Clear(); prefabs.Clear();
            pendingAwake.Clear(); toDestroy.Clear(); loads.Clear(); loadOps.Clear(); coroutines.Clear(); invokes.Clear();
            deferAwake = templateDepth = 0; fixedAccumulator = 0;
            log.Clear();
            Time.Reset(); Input.Reset(); GUI.Reset(); PlayerPrefs.Reset(); Application.Reset(); Screen.Reset(); Physics.Reset(); Resources.Reset();
        }
        static void Forget(GameObject g)
        {
            foreach (Transform c in g.transform.children.ToArray()) Forget(c.gameObject);
            foreach (Component c in g.components) c.destroyed = true;
            g.destroyed = true;
        }

        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
            if (!sceneOrder.Contains(name)) sceneOrder.Add(name);
        }
        public static void RegisterPrefab(string name, Action<GameObject> build)
        {
            prefabBuilders[name] = build;
            prefabs.Remove(name);
        }
        internal static bool HasPrefab(string name) { return prefabBuilders.ContainsKey(name); }
        public static GameObject Prefab(string name)
        {
            GameObject t;
            if (prefabs.TryGetValue(name, out t) && t) return t;
            Action<GameObject> build;
            if (!prefabBuilders.TryGetValue(name, out build)) return null;
            templateDepth++;
            try { t = new GameObject(name); prefabs[name] = t; build(t); }
            finally { templateDepth--; }
            return t;
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / Time.frameDuration - 1e-3);
            for (int i = 0; i < frames; i++) Frame();
        }

        public static void Frame()
        {
            Time.BeginFrame();
            while (loads.Count > 0)
            {
                var r = loads[0]; AsyncOperation op = loadOps[0];
                loads.RemoveAt(0); loadOps.RemoveAt(0);
                Load(r.Key, r.Value);
                op.Complete();
            }
            FlushAwake();
            for (int pass = 0; pass < 10 && Starts(); pass++) { }
            fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                try
                {
                    Time.fixedTime += Time.fixedDeltaTime;
                    CallAll("FixedUpdate");
                    Physics.Step(Time.fixedDeltaTime);
                }
                finally { Time.inFixedStep = false; }
            }
            CallAll("Update");
            StepCoroutines(false);
            RunInvokes();
            CallAll("LateUpdate");
            GUI.BeginFrame();
            // OnGUI runs once per frame here, whereas Unity calls it several times per frame, once
            // for each GUI event such as layout, repaint and input.
            CallAll("OnGUI");
            StepCoroutines(true);
            for (int i = 0; i < toDestroy.Count; i++)
            {
                if (toDestroy[i].Value > Time.time + 1e-4f) continue;
                Object o = toDestroy[i].Key;
                toDestroy.RemoveAt(i--);
                DestroyNow(o);
            }
            Input.EndFrame();
            GUI.EndFrame();
        }

        internal static AsyncOperation QueueLoad(string name, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            loads.Add(new KeyValuePair<string, bool>(name, additive));
            loadOps.Add(op);
            return op;
        }
        static void Load(string name, bool additive)
        {
            Action build;
            if (name == null || !scenes.TryGetValue(name, out build))
            {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            if (!additive)
            {
                foreach (GameObject g in objects.ToArray())
                    if (!g.destroyed && g.transform.parent == null && !g.keep) DestroyNow(g);
                Time.levelLoadTime = Time.time;
            }
            Application.loadedLevelName = name; // the level last loaded, additive ones too
            deferAwake++;
            try { build(); }
            catch (Exception e) { LogException(e); }
            finally { deferAwake--; }
            FlushAwake();
        }

        // ---- lifecycle ----
        internal static void Added(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb == null || !c.go.inScene || !c.go.activeInHierarchy) return;
            if (deferAwake > 0) pendingAwake.Add(mb); else DoAwake(mb);
        }
        static void DoAwake(MonoBehaviour mb)
        {
            mb.awoken = true;
            Call(mb, "Awake", null);
            UpdateLive(mb);
        }
        internal static void FlushAwake()
        {
            if (deferAwake > 0) return;
            while (pendingAwake.Count > 0)
            {
                MonoBehaviour[] l = pendingAwake.ToArray();
                pendingAwake.Clear();
                foreach (MonoBehaviour mb in l)
                    if (!mb.destroyed && !mb.awoken && mb.go.activeInHierarchy) DoAwake(mb);
            }
        }
        internal static void UpdateLive(MonoBehaviour mb)
        {
            bool should = mb.awoken && mb.isEnabled && !mb.destroyed && mb.go != null && mb.go.inScene && mb.go.activeInHierarchy;
            if (should == mb.live) return;
            mb.live = should;
            Call(mb, should ? "OnEnable" : "OnDisable", null);
        }
        // After an object's active state or parent changed: Awake newly active scripts, OnEnable/OnDisable, stop coroutines of inactive ones.
        internal static void Refresh(GameObject g)
        {
            if (!g.inScene || g.destroyed) return;
            RefreshTree(g.transform);
            FlushAwake();
        }
        static void RefreshTree(Transform t)
        {
            GameObject g = t.gameObject;
            bool act = g.activeInHierarchy;
            foreach (Component c in g.components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.destroyed) continue;
                if (act && !mb.awoken) { if (deferAwake > 0) pendingAwake.Add(mb); else DoAwake(mb); }
                else UpdateLive(mb);
                if (!act) StopCoroutines(mb, co => true);
            }
            foreach (Transform ch in t.children.ToArray()) RefreshTree(ch);
        }
        static bool Starts()
        {
            bool any = false;
            foreach (MonoBehaviour mb in Live(false))
            {
                if (mb.started || !mb.live || mb.destroyed) continue;
                mb.started = true; any = true;
                Call(mb, "Start", null);
            }
            return any;
        }
        static List<MonoBehaviour> Live(bool startedOnly)
        {
            List<MonoBehaviour> l = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                foreach (Component c in g.components)
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.live && (!startedOnly || mb.started)) l.Add(mb);
                }
            }
            return l;
        }
        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in Live(true))
                if (mb.live && !mb.destroyed && mb.started) Call(mb, method, null);
        }

        internal static void ScheduleDestroy(Object o, float t) { toDestroy.Add(new KeyValuePair<Object, float>(o, t > 0 ? Time.time + t : float.NegativeInfinity)); }
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject g = o as GameObject;
            Component c = o as Component;
            if (g != null) DestroyTree(g);
            else if (c is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (c != null) { DestroyComponent(c); if (c.go != null) c.go.components.Remove(c); }
            else o.destroyed = true;
        }
        static void DestroyTree(GameObject g)
        {
            foreach (Component c in g.components.ToArray()) if (c is MonoBehaviour && ((MonoBehaviour)c).live) { ((MonoBehaviour)c).live = false; Call(c, "OnDisable", null); }
            foreach (Transform ch in g.transform.children.ToArray()) DestroyTree(ch.gameObject);
            foreach (Component c in g.components.ToArray()) DestroyComponent(c);
            g.destroyed = true;
            g.transform.Detach();
            objects.Remove(g);
        }
        static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                if (mb.live) { mb.live = false; Call(mb, "OnDisable", null); }
                if (mb.awoken) Call(mb, "OnDestroy", null);
                StopCoroutines(mb, co => true);
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
        }

        // ---- reflection messages ----
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> plainMethods = new Dictionary<Type, Dictionary<string, MethodInfo>>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // A method of that name on the type or a base type, private included; with one parameter taking the value if one fits.
        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            if (value == null)
            {
                Dictionary<string, MethodInfo> d;
                if (!plainMethods.TryGetValue(type, out d)) plainMethods[type] = d = new Dictionary<string, MethodInfo>();
                MethodInfo found;
                if (!d.TryGetValue(name, out found)) d[name] = found = Search(type, name, null);
                return found;
            }
            return Search(type, name, value);
        }
        static MethodInfo Search(Type type, string name, object value)
        {
            MethodInfo fallback = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition) continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (value == null)
                    {
                        if (ps.Length == 0) return m;
                        if (ps.Length == 1 && fallback == null && (!ps[0].ParameterType.IsValueType || Nullable.GetUnderlyingType(ps[0].ParameterType) != null)) fallback = m;
                    }
                    else
                    {
                        if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) return m;
                        if (ps.Length == 0 && fallback == null) fallback = m;
                    }
                }
            return fallback;
        }
        // Calls a message method (no argument or the given one); a coroutine it returns is started; exceptions are logged.
        internal static object Call(object target, string name, object value)
        {
            MethodInfo m = FindMethod(target.GetType(), name, value);
            if (m == null) return null;
            object r = Invoke(m, target, m.GetParameters().Length == 0 ? null : new object[] { value });
            MonoBehaviour mb = target as MonoBehaviour;
            // Any message that returns an IEnumerator is started as a coroutine, including Update
            // or Awake, whereas Unity does this only for some messages such as Start and reports
            // an error for an Update that returns one.
            if (r is IEnumerator && mb != null && mb.go != null) StartCoroutine(mb, (IEnumerator)r, name);
            return r;
        }
        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
            catch (Exception e) { LogException(e); }
            return null;
        }
        internal static bool Message(GameObject g, string name, object value)
        {
            if (g == null || g.destroyed || !g.activeInHierarchy) return false;
            bool any = false;
            foreach (Component c in g.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.destroyed) continue;
                if (FindMethod(c.GetType(), name, value) == null) continue;
                any = true;
                Call(c, name, value);
            }
            return any;
        }
        internal static void LogException(Exception e)
        {
            // An exception thrown by a message or coroutine step is only recorded in Log as type,
            // message and stack trace, whereas Unity reports it to the console and carries on.
            log.Add(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }
    }
}
