// Stand-in for the game engine's camera and 2D physics: an orthographic Camera, box, circle and
// capsule colliders with axis-aligned world bounds, Rigidbody2D falling under gravity (no collision
// response), a point query for Physics2D.Raycast and trigger messages each physics step.
// Not the engine: written from what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Imitates the engine's orthographic camera, 2D colliders, gravity-only bodies and trigger
    /// messages. Unlike the engine, the camera maps points as an unrotated orthographic view
    /// whatever its rotation or orthographic flag.
    /// </summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>The first enabled camera on an active object tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * orthographicSize * aspect,
                               c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var c = transform.position;
            return new Vector3(((w.x - c.x) / (2 * orthographicSize * aspect) + 0.5f) * Screen.width,
                               ((w.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, w.z - c.z);
        }

        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), transform.rotation * Vector3.forward);
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit { }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public Vector2 point;
        public Transform transform => collider == null ? null : collider.transform;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        internal virtual Vector2 LocalSize => Vector2.zero;
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();

        /// <summary>World bounds: the local shape's corners through the transform, axis-aligned.</summary>
        public Bounds bounds
        {
            get
            {
                var h = LocalSize / 2;
                var corners = new[] { new Vector2(-h.x, -h.y), new Vector2(h.x, -h.y), new Vector2(-h.x, h.y), new Vector2(h.x, h.y) }
                    .Select(c => transform.TransformPoint(offset + c)).ToList();
                float x0 = corners.Min(c => c.x), x1 = corners.Max(c => c.x), y0 = corners.Min(c => c.y), y1 = corners.Max(c => c.y);
                return new Bounds(new Vector3((x0 + x1) / 2, (y0 + y1) / 2, transform.position.z), new Vector3(x1 - x0, y1 - y0, 0));
            }
        }

        /// <summary>
        /// The point is tested against the axis-aligned bounds, so for a circle or capsule a corner
        /// of the box counts as inside, unlike the engine, which tests the true shape.
        /// </summary>
        public bool OverlapPoint(Vector2 point) => bounds.Contains(point);

        internal bool InPhysics => enabled && gameObject.activeInHierarchy && !destroyed && (attachedRigidbody == null || attachedRigidbody.simulated);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize => size;
    }

    public class CapsuleCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 LocalSize => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2 LocalSize => new Vector2(radius * 2, radius * 2);
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public bool simulated = true;
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
        static Dictionary<(int, int), (Collider2D a, Collider2D b)> touching = new Dictionary<(int, int), (Collider2D, Collider2D)>();

        internal static void Reset() { touching.Clear(); gravity = new Vector2(0, -9.81f); }

        static List<Collider2D> Colliders() => Host.LiveObjects().SelectMany(g => g.GetComponents<Collider2D>()).Where(c => c.InPhysics).ToList();

        /// <summary>Only the point query is served: with a zero direction it returns the collider under
        /// the origin (not on layer 2, Ignore Raycast). Where several overlap, the one nearest the camera
        /// wins (smallest world z), then the one highest in its hierarchy, then the newest.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // Direction is ignored, so a non-zero direction still tests only the origin, whereas
            // the engine returns colliders along the ray.
            var hit = Colliders().Where(c => c.gameObject.layer != 2 && c.OverlapPoint(origin))
                .OrderBy(c => c.transform.position.z).ThenBy(c => Depth(c.transform)).ThenByDescending(c => c.id).FirstOrDefault();
            return new RaycastHit2D { collider = hit, point = origin };
        }

        static int Depth(Transform t) => t.parent == null ? 0 : 1 + Depth(t.parent);

        internal static void Step(float dt)
        {
            foreach (var body in Host.LiveObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
            {
                // Kinematic bodies are skipped entirely, so their velocity never moves them here,
                // unlike the engine, where a kinematic body still moves by its velocity.
                if (body.isKinematic || !body.simulated) continue;
                body.velocity += gravity * body.gravityScale * dt;
                body.transform.position += (Vector3)(body.velocity * dt);
            }

            var cols = Colliders().Select(c => (c, bounds: c.bounds, body: c.attachedRigidbody)).ToList();
            var now = new Dictionary<(int, int), (Collider2D a, Collider2D b)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (a, ba, ra) = cols[i];
                    var (b, bb, rb) = cols[j];
                    if (!a.isTrigger && !b.isTrigger) continue;
                    if (ReferenceEquals(ra, rb)) continue; // no body, or one body for both
                    if (ba.Intersects(bb)) now[(a.id, b.id)] = (a, b);
                }
            foreach (var gone in touching.Where(p => !now.ContainsKey(p.Key)).ToList()) Notify("OnTriggerExit2D", gone.Value.a, gone.Value.b);
            foreach (var pair in now) Notify(touching.ContainsKey(pair.Key) ? "OnTriggerStay2D" : "OnTriggerEnter2D", pair.Value.a, pair.Value.b);
            touching = now;
        }

        static void Notify(string message, Collider2D a, Collider2D b) { Send(a, message, b); Send(b, message, a); }

        // To the collider's object and, where it differs, to its Rigidbody2D's object.
        static void Send(Collider2D self, string message, Collider2D other)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            var targets = new List<GameObject> { self.gameObject };
            var body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) targets.Add(body.gameObject);
            foreach (var go in targets)
                foreach (var mb in go.GetComponents<MonoBehaviour>()) Host.Send(mb, message, other);
        }
    }
}
