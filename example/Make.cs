// The host's part: small helpers that build scene objects from the real classes, as a scene file
// would hold them (the engine's scene files are not written).
using System;
using UnityEngine;

namespace Example
{
    public static class Make
    {
        /// <summary>A new object, placed under a parent (local position) or at a world position.</summary>
        public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, int layer = 0, string tag = "Untagged")
        {
            var go = new GameObject(name) { layer = layer, tag = tag };
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static T Add<T>(this GameObject go, Action<T> init = null) where T : Component
        {
            var c = go.AddComponent<T>();
            init?.Invoke(c);
            return c;
        }

        public static BoxCollider2D Box(this GameObject go, float w, float h, bool trigger = true) =>
            go.Add<BoxCollider2D>(c => { c.size = new Vector2(w, h); c.isTrigger = trigger; });

        public static Sprite Art(string name) => new Sprite(name);
    }
}
