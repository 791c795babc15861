// Stand-in for Unity's player loop: the scene's objects, the lifecycle messages (found by reflection), the fixed-step frame clock, Invoke timers, deferred Destroy and scene loading. Driven by the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class EngineLoop
    {
        public static Func<string, bool> SceneBuilder;
        public static string[] SceneNames;
        public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Called once a frame for each active, enabled Animator (after Update, coroutines and Invoke timers, before LateUpdate). The animator-controller runner installs itself here.</summary>
        public static Action<Animator> AnimatorRunner;

        /// <summary>
        /// Each frame moves the clocks by exactly this, whatever the wall time, while Unity uses
        /// the real time a frame took.
        /// </summary>
        internal const float FrameSeconds = 1f / 30f;

        static readonly List<GameObject> sceneObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Animator> animators = new List<Animator>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Timer> timers = new List<Timer>();
        static List<Component> batch;
        static int assetMode;
        static string pendingLoad;
        static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        internal static readonly HashSet<KeyCode> keysPressed = new HashSet<KeyCode>(), keysThisFrame = new HashSet<KeyCode>();
        internal static bool inFrame;

        public static bool LoadPending { get { return pendingLoad != null; } }
        public static bool QuitRequested { get; internal set; }
        public static string ActiveScene { get; private set; }
        public static IEnumerable<GameObject> AllObjects { get { return LiveObjects(); } }

        class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float repeat;
            public bool cancelled;
        }

        // ---------------- registry ----------------
        internal static GameObject[] LiveObjects() { return sceneObjects.Where(g => !g.destroyed).ToArray(); }

        internal static void RegisterObject(GameObject go)
        {
            if (assetMode > 0) go.isAsset = true;
            else sceneObjects.Add(go);
        }

        internal static IDisposable AssetScope() { assetMode++; return new Scope(() => assetMode--); }

        internal static bool Batching { get { return batch != null; } }

        internal static IDisposable SuspendLifecycle(List<Component> collect)
        {
            var saved = batch;
            batch = collect;
            return new Scope(() => batch = saved);
        }

        class Scope : IDisposable
        {
            readonly Action end;
            public Scope(Action end) { this.end = end; }
            public void Dispose() { end(); }
        }

        internal static void ComponentAdded(Component c)
        {
            if (c.go.isAsset) return;
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            if (c is Animator an) animators.Add(an);
            if (batch != null) { c.inBatch = true; batch.Add(c); return; }
            if (c.go.activeInHierarchy) Activate(c);
        }

        // ---------------- lifecycle ----------------
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The most derived instance method of that name with that many parameters (private ones too).</summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (methodCache.TryGetValue(key, out var m)) return m;
            for (var t = type; t != null && t != typeof(object) && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == paramCount && !x.IsGenericMethodDefinition);
            methodCache[key] = m;
            return m;
        }

        // a message to one script: its exception is logged (as Unity does) and the frame goes on
        internal static void Send(MonoBehaviour mb, string message)
        {
            var m = FindMethod(mb.GetType(), message, 0);
            if (m == null) return;
            try
            {
                var r = m.Invoke(mb, null);
                if (r is IEnumerator routine && !mb.destroyed && mb.go.activeInHierarchy) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
        }

        static void Activate(Component c)
        {
            if (c.destroyed || c.inBatch) return;
            if (!c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour mb) Send(mb, "Awake");
            }
            if (c.destroyed || !c.go.activeInHierarchy) return;
            if (c is Behaviour b && b.enabledFlag && !b.enableSent)
            {
                b.enableSent = true;
                if (b is MonoBehaviour mb2) Send(mb2, "OnEnable");
            }
        }

        static void Deactivate(Component c)
        {
            if (c is MonoBehaviour mb) Coroutines.StopAll(mb);
            if (c is Behaviour b && b.enableSent)
            {
                b.enableSent = false;
                if (b is MonoBehaviour mb2) Send(mb2, "OnDisable");
            }
        }

        internal static void Awaken(List<Component> list)
        {
            foreach (var c in list) c.inBatch = false;
            foreach (var c in list)
                if (!c.destroyed && !c.go.isAsset && c.go.activeInHierarchy) Activate(c);
        }

        static IEnumerable<GameObject> ActiveSubtree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelfFlag && !child.destroyed)
                    foreach (var g in ActiveSubtree(child.gameObject)) yield return g;
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (go.isAsset) return;
            foreach (var g in ActiveSubtree(go).ToList())
                foreach (var c in g.components.ToArray())
                {
                    if (c.destroyed || c.inBatch) continue;
                    if (active) { if (g.activeInHierarchy) Activate(c); }
                    else Deactivate(c);
                }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b.go == null || b.go.isAsset || b.inBatch || !b.awoken || !b.go.activeInHierarchy) return;
            if (b.enabledFlag && !b.enableSent)
            {
                b.enableSent = true;
                if (b is MonoBehaviour mb) Send(mb, "OnEnable");
            }
            else if (!b.enabledFlag && b.enableSent)
            {
                b.enableSent = false;
                if (b is MonoBehaviour mb) Send(mb, "OnDisable");
            }
        }

        // ---------------- destruction ----------------
        internal static void QueueDestroy(Object obj)
        {
            if (obj.pendingDestroy) return;
            obj.pendingDestroy = true;
            destroyQueue.Add(obj);
        }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj) || obj.dying) return;
            if (obj is GameObject go) DestroyGameObject(go);
            else if (obj is Transform t) { Debug.LogError("Destroying the transform component is not allowed."); t.pendingDestroy = false; }
            else if (obj is Component c) DestroyComponent(c);
            else obj.destroyed = true;
        }

        static void DestroyGameObject(GameObject go)
        {
            var all = new List<GameObject>();
            void Walk(GameObject g) { all.Add(g); foreach (var ch in g.transform.children.ToArray()) Walk(ch.gameObject); }
            Walk(go);
            foreach (var g in all) { g.dying = true; foreach (var c in g.components) c.dying = true; }
            if (!go.isAsset && go.activeInHierarchy)
                foreach (var g in ActiveSubtree(go).ToList())
                    foreach (var c in g.components.ToArray()) if (!c.destroyed) Deactivate(c);
            foreach (var g in all)
                foreach (var c in g.components.ToArray())
                    if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed && !go.isAsset) Send(mb, "OnDestroy");
            foreach (var g in all)
            {
                foreach (var c in g.components) Kill(c);
                g.destroyed = true;
            }
            go.transform.Detach();
            sceneObjects.RemoveAll(g => g.destroyed);
        }

        static void DestroyComponent(Component c)
        {
            c.dying = true;
            if (c is Behaviour b && !c.go.isAsset) Deactivate(b);
            if (c is MonoBehaviour mb && mb.awoken && !c.go.isAsset) Send(mb, "OnDestroy");
            Kill(c);
            c.go.components.Remove(c);
        }

        static void Kill(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                foreach (var t in timers) if (t.owner == mb) t.cancelled = true;
            }
        }

        // ---------------- Invoke timers ----------------
        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
        {
            if (mb.destroyed) return;
            timers.Add(new Timer { owner = mb, method = method, due = Time.timeD + Math.Max(0f, time), repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            foreach (var t in timers) if (t.owner == mb && (method == null || t.method == method)) t.cancelled = true;
        }

        static void RunTimers()
        {
            foreach (var t in timers.ToArray())
            {
                int guard = 0;
                while (!t.cancelled && t.due <= Time.timeD + 1e-6 && guard++ < 1000)
                {
                    if (t.owner.destroyed) { t.cancelled = true; break; }
                    if (t.repeat > 0f) t.due += t.repeat; else t.cancelled = true;
                    var m = FindMethod(t.owner.GetType(), t.method, 0);
                    if (m == null)
                    {
                        Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                        t.cancelled = true;
                        break;
                    }
                    try { m.Invoke(t.owner, null); }
                    catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
                }
            }
            timers.RemoveAll(t => t.cancelled);
        }

        // ---------------- frames ----------------
        static IEnumerable<MonoBehaviour> Running()
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.started && mb.enabledFlag && mb.go.activeInHierarchy) yield return mb;
        }

        static void RunStarts()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var todo = behaviours.Where(mb => !mb.destroyed && !mb.started && mb.awoken && !mb.inBatch && mb.enabledFlag && mb.go.activeInHierarchy).ToList();
                if (todo.Count == 0) return;
                foreach (var mb in todo)
                {
                    if (mb.destroyed || mb.started || !mb.enabledFlag || !mb.go.activeInHierarchy) continue;
                    mb.started = true;
                    Send(mb, "Start");
                }
            }
        }

        static void Message(string name)
        {
            foreach (var mb in Running())
                if (!mb.destroyed && mb.enabledFlag && mb.go.activeInHierarchy) Send(mb, name);
            FlushDestroys();
        }

        public static void Frame()
        {
            bool outer = !inFrame;
            inFrame = true;
            try
            {
                FlushDestroys();
                Time.BeginFrame();
                keysThisFrame.Clear();
                keysThisFrame.UnionWith(keysPressed);
                keysPressed.Clear();

                RunStarts();
                FlushDestroys();
                // Nothing caps how many fixed steps one frame catches up, while Unity limits them
                // with Time.maximumDeltaTime.
                while (Time.fixedTimeD + Time.fixedDeltaTime <= Time.timeD + 1e-6)
                {
                    Time.fixedTimeD += Time.fixedDeltaTime;
                    Time.inFixedStep = true;
                    try { Message("FixedUpdate"); } finally { Time.inFixedStep = false; }
                }
                Message("Update");
                Coroutines.RunPhase(false);
                FlushDestroys();
                RunTimers();
                FlushDestroys();
                if (AnimatorRunner != null)
                {
                    foreach (var an in animators.ToArray())
                        if (!an.destroyed && an.enabledFlag && an.go.activeInHierarchy)
                        {
                            try { AnimatorRunner(an); } catch (Exception e) { Debug.LogException(e); }
                        }
                    FlushDestroys();
                }
                animators.RemoveAll(a => a.destroyed);
                Message("LateUpdate");
                Coroutines.RunPhase(true);
                FlushDestroys();
                keysThisFrame.Clear();
                behaviours.RemoveAll(mb => mb.destroyed);
                // Every requested load, sync or async, is done at this frame's end, while Unity
                // spreads an async load over several frames.
                if (pendingLoad != null)
                {
                    var name = pendingLoad;
                    pendingLoad = null;
                    DoLoad(name);
                }
            }
            finally { if (outer) inFrame = false; }
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void RunFor(float seconds)
        {
            double end = Time.unscaledTimeD + seconds - 1e-6;
            while (Time.unscaledTimeD < end) Frame();
        }

        public static void PressKey(KeyCode key) { keysPressed.Add(key); }

        // ---------------- scenes ----------------
        public static void BuildScene(Action build)
        {
            var created = new List<Component>();
            Exception error = null;
            using (SuspendLifecycle(created))
            {
                try { build(); } catch (Exception e) { error = e; }
                Placeholders.Fill(created);
            }
            Awaken(created);
            if (!inFrame) FlushDestroys();
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        public static void LoadScene(string name)
        {
            pendingLoad = null;
            DoLoad(name);
        }

        internal static AsyncOperation RequestLoad(string name)
        {
            var op = new AsyncOperation();
            pendingLoad = name;
            pendingOps.Add(op);
            return op;
        }

        internal static string SceneNameAt(int index)
        {
            if (SceneNames != null && index >= 0 && index < SceneNames.Length) return SceneNames[index];
            Debug.LogError("Scene with build index " + index + " couldn't be loaded: it is not in the scene list.");
            return null;
        }


        static void DoLoad(string name)
        {
            var ops = pendingOps.ToList();
            pendingOps.Clear();
            FlushDestroys();
            foreach (var go in LiveObjects())
                if (go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
            FlushDestroys();
            ActiveScene = name;
            bool ok = false;
            try { BuildScene(() => ok = SceneBuilder != null && SceneBuilder(name)); }
            catch (Exception e) { Debug.LogException(e); ok = true; }
            if (!ok) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
            foreach (var op in ops) op.Complete();
        }

        public static void Quit()
        {
            SendQuit();
            QuitRequested = true;
            DestroyAll();
        }

        internal static void SendQuit()
        {
            foreach (var mb in behaviours.ToArray())
                if (!mb.destroyed && mb.awoken) Send(mb, "OnApplicationQuit");
        }

        static void DestroyAll()
        {
            destroyQueue.Clear();
            foreach (var go in LiveObjects())
                if (go.transform.parent == null) DestroyNow(go);
            FlushDestroys();
            sceneObjects.Clear();
            behaviours.Clear();
            animators.Clear();
        }

        public static void Reset()
        {
            DestroyAll();
            Resources.ClearCache();
            Coroutines.Clear();
            timers.Clear();
            pendingLoad = null;
            foreach (var op in pendingOps) op.Complete();
            pendingOps.Clear();
            batch = null;
            assetMode = 0;
            keysPressed.Clear();
            keysThisFrame.Clear();
            Time.Reset();
            PlayerPrefs.ClearCache();
            QuitRequested = false;
            ActiveScene = null;
            inFrame = false;
        }
    }
}
