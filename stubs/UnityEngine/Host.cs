// The host surface of the engine stand-in, outside the engine's names: it registers scenes, loads
// the first one, runs frames (Start, FixedUpdate and 2D physics, mouse messages, Update, coroutines,
// LateUpdate, end-of-frame destruction and scene loads), feeds touches and resets everything
// between tests. The start (example/), the tests and anyone trying the game drive the scripts
// through it. Not part of the engine: written for this project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Host
    {
        internal static List<GameObject> allObjects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        internal static List<(float time, Object obj)> delayedDestroy = new List<(float, Object)>();
        internal static List<Behaviour> pendingStart = new List<Behaviour>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(float time, MonoBehaviour owner, Action action)> timers = new List<(float, MonoBehaviour, Action)>();
        internal static int deferred;
        internal static int? pendingScene;
        internal static Scene activeScene;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Exceptions thrown by the scripts' messages; like the engine, the frame goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        /// <summary>Seconds of one frame; one physics step runs each frame.</summary>
        public const float FrameTime = 0.02f;

        /// <summary>Registers the code that builds a scene, by build index.</summary>
        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        /// <summary>Loads a scene at once (as the first scene of a session) and runs its Starts.</summary>
        public static void Start(int buildIndex) { Load(buildIndex); FlushDestroys(); RunStarts(); }

        /// <summary>Builds objects with Awake and OnEnable held back until the whole block has run,
        /// as a loaded scene is woken only once all its objects and references are in place.</summary>
        public static void Build(Action build)
        {
            deferred++;
            try { build(); } finally { deferred--; }
            if (deferred == 0) foreach (var go in LiveObjects()) SyncTree(go, false);
        }

        /// <summary>A template that Instantiate can copy: outside every scene, never woken, kept across loads.</summary>
        public static GameObject Prefab(string name) { var go = new GameObject(name); go.isAsset = true; return go; }

        /// <summary>One frame: Starts, FixedUpdate and a physics step, mouse messages, Update, Invoke
        /// timers, coroutines, LateUpdate, then end-of-frame destruction and scene loads.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            Input.BeginFrame();
            RunStarts();
            RemoteSettings.Fetch();
            SendAll("FixedUpdate");
            Physics2D.Step(FrameTime);
            Input.SendMouseMessages();
            SendAll("Update");
            foreach (var t in timers.Where(t => t.time <= Time.time).ToList())
            {
                timers.Remove(t);
                if (t.owner) Guard(t.action);
            }
            foreach (var c in coroutines.ToList())
                if (!c.done && c.yieldFrame < Time.frameCount && c.Ready()) Guard(c.Step);
            coroutines.RemoveAll(c => c.done);
            SendAll("LateUpdate");
            EndOfFrame();
        }

        /// <summary>A finger (id 0) put down at a world point and lifted in the next frame.</summary>
        public static void Tap(Vector2 world)
        {
            var screen = ToScreen(world);
            Input.Queue(new Touch(0, TouchPhase.Began, screen));
            Input.Queue(new Touch(0, TouchPhase.Ended, screen));
            Frames(2);
        }

        /// <summary>A finger (id 0) put down at one world point, moved in steps to another and lifted there.</summary>
        public static void Drag(Vector2 from, Vector2 to, int steps = 5)
        {
            Input.Queue(new Touch(0, TouchPhase.Began, ToScreen(from)));
            for (int i = 1; i <= steps; i++) Input.Queue(new Touch(0, TouchPhase.Moved, ToScreen(Vector2.Lerp(from, to, (float)i / steps))));
            Input.Queue(new Touch(0, TouchPhase.Ended, ToScreen(to)));
            Frames(steps + 2);
        }

        /// <summary>Queues the touches of one coming frame, for any other gesture.</summary>
        public static void Touches(params Touch[] touches) => Input.Queue(touches);

        static Vector2 ToScreen(Vector2 world) => Camera.main.WorldToScreenPoint(world);

        public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }
        public static void Run(float seconds) => Frames((int)Math.Ceiling(seconds / FrameTime - 1e-4));

        /// <summary>Destroys every object and clears the stand-in's state, for a fresh session.</summary>
        public static void Reset()
        {
            foreach (var go in allObjects.Where(g => g.transform.parent == null).ToList()) DestroyNow(go);
            allObjects.Clear(); destroyQueue.Clear(); delayedDestroy.Clear(); pendingStart.Clear();
            coroutines.Clear(); timers.Clear(); Errors.Clear();
            deferred = 0; pendingScene = null; activeScene = default;
            SceneManager.ClearHandlers();
            Time.time = 0; Time.deltaTime = 0; Time.frameCount = 0;
            Input.Reset(); Physics2D.Reset(); Screen.Reset();
            UnityEngine.Random.rng = new System.Random(1);
            Services.Reset();
        }

        internal static IEnumerable<GameObject> LiveObjects() =>
            allObjects.Where(g => !g.destroyed && !g.transform.root.gameObject.isAsset).ToList();

        internal static void Load(int index)
        {
            pendingScene = null;
            foreach (var go in LiveObjects().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(go);
            if (!scenes.TryGetValue(index, out var build)) throw new ArgumentException($"scene {index} is not registered");
            activeScene = new Scene(index);
            Build(build);
            SceneManager.RaiseLoaded(activeScene);
        }

        static void RunStarts()
        {
            for (int round = 0; round < 10 && pendingStart.Count > 0; round++)
            {
                var batch = pendingStart.ToList();
                pendingStart.Clear();
                foreach (var b in batch)
                    if (b.live && !b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
            }
        }

        static void SendAll(string message)
        {
            foreach (var go in LiveObjects())
                foreach (var c in go.components.ToList())
                    if (c is MonoBehaviour b && b.live && b.started && !b.destroyed) Send(b, message);
        }

        static void EndOfFrame()
        {
            foreach (var d in delayedDestroy.Where(d => d.time <= Time.time).ToList()) { delayedDestroy.Remove(d); destroyQueue.Add(d.obj); }
            FlushDestroys();
            // Objects destroyed while the new scene wakes are gone before its first Start.
            if (pendingScene is int next) { Load(next); FlushDestroys(); }
        }

        static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToList();
                destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c && !(o is Transform))
            {
                Retire(new[] { c });
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var root = o as GameObject ?? ((Component)o).gameObject;
            var tree = new List<GameObject>();
            void Walk(GameObject g) { tree.Add(g); foreach (Transform t in g.transform) Walk(t.gameObject); }
            Walk(root);
            Retire(tree.SelectMany(g => g.components));
            root.transform.parentTransform?.children.Remove(root.transform);
            foreach (var g in tree)
            {
                g.destroyed = true;
                foreach (var comp in g.components) comp.destroyed = true;
                allObjects.Remove(g);
            }
        }

        // OnDisable to every live behaviour first, then OnDestroy to the woken ones; their coroutines end.
        static void Retire(IEnumerable<Component> components)
        {
            var behaviours = components.OfType<Behaviour>().ToList();
            foreach (var b in behaviours)
                if (b.live) { b.live = false; Send(b, "OnDisable"); }
            foreach (var b in behaviours)
            {
                if (b.awoken) Send(b, "OnDestroy");
                if (b is MonoBehaviour m) m.StopAllCoroutines();
            }
        }

        internal static void SyncTree(GameObject go, bool recurse = true)
        {
            if (go == null) return;
            foreach (var b in go.components.OfType<Behaviour>().ToList()) b.Sync();
            if (recurse) foreach (Transform t in go.transform) SyncTree(t.gameObject);
        }

        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (methods.TryGetValue(key, out var m)) return m;
            for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
            return methods[key] = m;
        }

        /// <summary>Calls a message on a script, as the engine does; a routine it returns runs as a coroutine.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            if (!(target is MonoBehaviour mb)) return;
            var m = FindMethod(target.GetType(), message, args.Length);
            if (m == null) return;
            Guard(() =>
            {
                var result = m.Invoke(target, args);
                if (result is IEnumerator routine) mb.StartCoroutine(routine);
            });
        }

        internal static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException t ? t.InnerException : e;
                Errors.Add(inner);
                Console.Error.WriteLine($"[script error] {inner.GetType().Name}: {inner.Message}\n{inner.StackTrace}");
            }
        }
    }
}

namespace StandIn
{
    internal static class Services
    {
        internal static void Reset()
        {
            UnityEngine.Advertisements.Advertisement.Reset();
            UnityEngine.Analytics.Analytics.Events.Clear();
            UnityEngine.Application.OpenedUrls.Clear();
            UnityEngine.AudioListener.pause = false;
            UnityEngine.RemoteSettings.Reset();
        }
    }
}
