// Stand-in for the game engine's touch input: the host feeds touches frame by frame; the first
// touch also drives the mouse messages (OnMouseDown, OnMouseDrag, OnMouseUp) on the collider under
// it, as on a phone. EventSystem answers that no pointer is over UI. Not the engine: written from
// what src/ calls.
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
        public Touch(int fingerId, TouchPhase phase, Vector2 position) { this.fingerId = fingerId; this.phase = phase; this.position = position; }
    }

    public static class Input
    {
        static readonly Queue<Touch[]> queued = new Queue<Touch[]>();
        static Touch[] current = new Touch[0];
        static GameObject mouseTarget;

        public static Touch[] touches => (Touch[])current.Clone();
        public static int touchCount => current.Length;
        public static Touch GetTouch(int index) => current[index];
        public static Vector3 mousePosition { get; private set; }

        /// <summary>Queues the touches of one coming frame (the host's side).</summary>
        internal static void Queue(params Touch[] frame) => queued.Enqueue(frame);

        internal static void BeginFrame()
        {
            current = queued.Count > 0 ? queued.Dequeue() : new Touch[0];
            if (current.Length > 0) mousePosition = current[0].position;
        }

        internal static void Reset() { queued.Clear(); current = new Touch[0]; mouseTarget = null; mousePosition = Vector3.zero; }

        internal static void SendMouseMessages()
        {
            if (current.Length == 0) return;
            var t = current[0];
            var cam = Camera.main;
            GameObject under = cam == null ? null : Physics2D.Raycast(cam.ScreenToWorldPoint(t.position), Vector2.zero).collider?.gameObject;
            switch (t.phase)
            {
                case TouchPhase.Began:
                    mouseTarget = under;
                    Send(mouseTarget, "OnMouseDown");
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    Send(mouseTarget, "OnMouseDrag");
                    break;
                default:
                    Send(mouseTarget, "OnMouseUp");
                    if (under != null && under == mouseTarget) Send(mouseTarget, "OnMouseUpAsButton");
                    mouseTarget = null;
                    break;
            }
        }

        static void Send(GameObject go, string message)
        {
            if (go == null || !go.activeInHierarchy) return;
            foreach (var b in go.GetComponents<MonoBehaviour>().Where(b => b.live)) Host.Send(b, message);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; } = new EventSystem();
        /// <summary>No UI hit-testing in the stand-in: no pointer is ever over a UI object.</summary>
        public bool IsPointerOverGameObject(int pointerId) => false;
    }
}
