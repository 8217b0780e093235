// Part of the engine stand-in: what the engine's serializer does for Instantiate (a copy of the
// whole hierarchy with its serialized field values, references inside the copy pointing at the
// copy's own parts) and for new components (null serializable fields get fresh values).
// Not the engine: written from what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    internal static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Assembly Engine = typeof(Object).Assembly;

        internal static Object Clone(Object original, Transform parent, Vector3? position, Quaternion? rotation, bool worldStays)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Host.deferred++;
            GameObject copy;
            try
            {
                copy = CopyTree(source, map);
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from) CopyFields(from, pair.Value, map);
                copy.name = source.name + "(Clone)";
                if (parent != null) copy.transform.SetParent(parent, worldStays);
                if (position is Vector3 p) copy.transform.position = p;
                if (rotation is Quaternion r) copy.transform.rotation = r;
            }
            finally { Host.deferred--; }
            if (Host.deferred == 0) Host.SyncTree(copy);
            return map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name, source.transform.GetType());
            go.tag = source.tag;
            go.layer = source.layer;
            go.active = source.activeSelf;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
                map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform)
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            return go;
        }

        // The engine's rule for a script's field: public or [SerializeField], not [NonSerialized], not an event.
        static bool Serialized(FieldInfo f) =>
            !f.IsNotSerialized && !f.IsInitOnly && !typeof(Delegate).IsAssignableFrom(f.FieldType)
            && (f.DeclaringType.Assembly == Engine || f.IsPublic || f.IsDefined(typeof(SerializeField)))
            && !(f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(Dictionary<,>) && f.DeclaringType.Assembly != Engine);

        static IEnumerable<FieldInfo> FieldsOf(Type type)
        {
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Fields)) if (Serialized(f)) yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in FieldsOf(from.GetType())) f.SetValue(to, Value(f.GetValue(from), map));
        }

        static object Value(object v, Dictionary<Object, Object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var mapped) ? mapped : o;
                case string _: return v;
                case Delegate d:
                    return Delegate.Combine(d.GetInvocationList().Select(x => x.Target is Object t && map.TryGetValue(t, out var nt)
                        ? Delegate.CreateDelegate(x.GetType(), nt, x.Method) : x).ToArray());
                case Array a:
                    var arr = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) arr.SetValue(Value(a.GetValue(i), map), i);
                    return arr;
                case IDictionary dict:
                    var nd = (IDictionary)Activator.CreateInstance(v.GetType());
                    foreach (DictionaryEntry e in dict) nd[e.Key] = Value(e.Value, map);
                    return nd;
                case IList list:
                    var nl = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var e in list) nl.Add(Value(e, map));
                    return nl;
            }
            var type = v.GetType();
            // A reference whose type is not marked serializable is passed on as is, so the
            // original and the copy share one object. Unity's serializer does not copy such a
            // field, and the copy keeps what its own initializer gave.
            if (type.IsValueType || !type.IsSerializable) return v;
            var copy = Activator.CreateInstance(type, true);
            CopyFields(v, copy, map);
            return copy;
        }

        internal static void FillSerializable(Component c)
        {
            foreach (var f in FieldsOf(c.GetType()))
            {
                if (f.DeclaringType.Assembly == Engine || f.GetValue(c) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                else if (t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }
    }
}
