// Stand-in for the game engine's object model: Object (with the engine's null rules), GameObject,
// Component, Behaviour, MonoBehaviour. Not the engine: a plain replacement written from what src/
// calls, driven by StandIn.Host (Host.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        static int nextId;
        [NonSerialized] internal int id = ++nextId;
        [NonSerialized] internal bool destroyed;
        string objectName;
        public virtual string name { get => objectName; set => objectName = value; }

        public int GetInstanceID() => id;
        public override string ToString() => name;

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o is null && destroyed;
        public override int GetHashCode() => id;
        public static implicit operator bool(Object o) => !Dead(o);

        public static T Instantiate<T>(T original) where T : Object => (T)Cloner.Clone(original, null, null, null, false);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, null, null, false);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Cloner.Clone(original, parent, null, null, worldPositionStays);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Clone(original, null, position, rotation, false);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => (T)Cloner.Clone(original, parent, position, rotation, false);

        public static void Destroy(Object obj) { if (obj) Host.destroyQueue.Add(obj); }
        public static void Destroy(Object obj, float t) { if (obj) Host.delayedDestroy.Add((Time.time + t, obj)); }
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            // The root of any object passed in is kept, together with its whole tree, unlike
            // Unity, which keeps only root objects and logs a warning for a child.
            if (go != null) go.transform.root.gameObject.SetScene(true);
        }

        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
        public static Object FindObjectOfType(Type type) => FindObjectsOfType(type).FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object => (T[])FindObjectsOfType(typeof(T));
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Host.LiveObjects().Where(g => g.activeInHierarchy)
                .SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).Cast<Object>()).ToList();
            var result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }
    }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool keep, isAsset;
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Host.allObjects.Add(this);
            AddComponent(components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform));
            foreach (var t in components.Where(t => !typeof(Transform).IsAssignableFrom(t))) AddComponent(t);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        internal bool activeInTree => active && (transform.parent == null || transform.parent.gameObject.activeInTree);
        public bool activeInHierarchy => !destroyed && activeInTree && !transform.root.gameObject.isAsset;
        /// <summary>
        /// A tag not defined in the project simply compares false here, and setting one is
        /// accepted, unlike Unity, which reports undefined tags as errors.
        /// </summary>
        public bool CompareTag(string t) => tag == t;

        // Which scene the object belongs to: kept across loads or the active one; children follow their parent.
        internal void SetScene(bool kept)
        {
            keep = kept;
            foreach (Transform child in transform) child.gameObject.SetScene(kept);
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.SyncTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            // RequireComponent attributes are not read here, so no required component is added
            // along with this one, unlike Unity, which adds them.
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            Cloner.FillSerializable(c);
            if (c is Behaviour b) b.Sync();
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var list = new List<T>();
            void Walk(GameObject g)
            {
                if (!includeInactive && !g.activeInTree) return;
                list.AddRange(g.GetComponents<T>());
                foreach (var child in g.transform.children.ToList()) Walk(child.gameObject);
            }
            Walk(this);
            return list.ToArray();
        }
        /// <summary>
        /// Components on inactive objects are found here too, unlike Unity, whose parent searches
        /// skip inactive objects by default, and GetComponentsInParent below does the same.
        /// </summary>
        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                var c = t.gameObject.GetComponent<T>();
                if (c != null) return c;
            }
            return default;
        }
        public T[] GetComponentsInParent<T>()
        {
            var list = new List<T>();
            for (var t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
            return list.ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] GameObject owner;
        public GameObject gameObject { get => owner; internal set => owner = value; }
        public override string name { get => owner.name; set => owner.name = value; }
        public Transform transform => owner.transform;
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool CompareTag(string t) => owner.tag == t;
        public T GetComponent<T>() => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public T[] GetComponents<T>() => owner.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => owner.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => owner.GetComponentInParent<T>();
        public T[] GetComponentsInParent<T>() => owner.GetComponentsInParent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        [NonSerialized] internal bool awoken, live, started;
        public bool enabled { get => isEnabled; set { isEnabled = value; Sync(); } }
        public bool isActiveAndEnabled => live;

        // Sends Awake, OnEnable and OnDisable as the object's state asks; idempotent.
        internal void Sync()
        {
            if (destroyed || Host.deferred > 0 || gameObject == null) return;
            bool active = gameObject.activeInHierarchy;
            if (!active && this is MonoBehaviour m0) m0.StopAllCoroutines();
            if (active && !awoken)
            {
                awoken = true;
                Host.Send(this, "Awake");
                if (destroyed) return;
                active = gameObject.activeInHierarchy;
            }
            bool should = active && isEnabled;
            if (should && !live)
            {
                live = true;
                Host.Send(this, "OnEnable");
                if (!started && this is MonoBehaviour) Host.pendingStart.Add(this);
            }
            else if (!should && live)
            {
                live = false;
                Host.Send(this, "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            routines.Add(co);
            co.Step();
            return co;
        }
        public Coroutine StartCoroutine(string methodName)
        {
            // When no method of that name exists, m is null and the Invoke call throws, unlike
            // Unity, which logs an error and starts nothing.
            var m = Host.FindMethod(GetType(), methodName, 0);
            return StartCoroutine((IEnumerator)m.Invoke(this, null));
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; routines.Remove(routine); } }
        public void StopCoroutine(IEnumerator routine) { foreach (var c in routines.Where(c => c.root == routine).ToList()) StopCoroutine(c); }
        public void StopCoroutine(string methodName) { foreach (var c in routines.Where(c => c.methodName == methodName).ToList()) StopCoroutine(c); }
        public void StopAllCoroutines() { foreach (var c in routines.ToList()) StopCoroutine(c); }

        /// <summary>
        /// A missing method is skipped silently when the timer fires, unlike Unity, which logs an
        /// error.
        /// </summary>
        public void Invoke(string methodName, float time) =>
            Host.timers.Add((Time.time + time, this, () => Host.FindMethod(GetType(), methodName, 0)?.Invoke(this, null)));

        public static void print(object message) => Debug.Log(message);
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal int yieldFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner; root = routine; stack.Push(routine);
            methodName = routine.GetType().Name.Split('>')[0].TrimStart('<');
            Host.coroutines.Add(this);
        }

        internal bool Ready()
        {
            switch (waiting)
            {
                case WaitForSeconds w: return Time.time >= w.until;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        // Runs the routine until its next yield.
        internal void Step()
        {
            while (!done && stack.Count > 0)
            {
                if (owner.destroyed) { done = true; break; }
                var top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds w) w.until = Time.time + w.seconds;
                waiting = y;
                yieldFrame = Time.frameCount;
                return;
            }
            done = true;
            owner.routines.Remove(this);
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
