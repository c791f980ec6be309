// Stand-in for Unity's Input, Screen, Camera and Physics: the host sets the mouse and keys per frame; a
// plain pixel-to-world mapping around the camera; sphere colliders, rays along the view and trigger
// messages. A plain replacement for the engine's input, renderer and physics, not a rebuild of them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    public static class Input
    {
        static Vector3 mouse;
        static bool held, wasHeld;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; }
        public static Vector3 mousePosition { get { return mouse; } }

        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && held && !wasHeld; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !held && wasHeld; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        /// <summary>Host: the pointer for the next frame, in pixels from the bottom left, and whether the
        /// left button is held.</summary>
        public static void SetMouse(float x, float y, bool button)
        {
            mouse = new Vector3(x, y, 0);
            held = button;
        }

        /// <summary>Host: the key is down on the next frame only.</summary>
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        internal static void EndFrame()
        {
            wasHeld = held;
            keysDown.Clear();
        }

        internal static void Reset()
        {
            mouse = Vector3.zero;
            held = wasHeld = false;
            keysDown.Clear();
        }
    }

    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public class Camera : Behaviour
    {
        /// <summary>Screen pixels per world unit: the screen spans 19.2 x 10.8 units around the camera.</summary>
        public const float pixelsPerUnit = 100;

        public float nearClipPlane { get; set; } = 0.3f;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return transform.position + new Vector3((p.x - Screen.width / 2f) / pixelsPerUnit, (p.y - Screen.height / 2f) / pixelsPerUnit, p.z);
        }

        /// <summary>A ray from the pixel straight into the view (+z); the camera's rotation is ignored.</summary>
        public Ray ScreenPointToRay(Vector3 p)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
        }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        internal Collider collider;
        public Transform transform { get { return collider.transform; } }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
        internal virtual float Radius { get { return 0; } }
    }

    public class SphereCollider : Collider
    {
        public float radius { get; set; } = 0.5f;
        internal override float Radius { get { return radius; } }
    }

    public static class Physics
    {
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static Collider[] Colliders()
        {
            return Engine.components.OfType<Collider>().Where(c => c.enabled && !c.destroyed && !c.owner.asset && c.owner.activeInHierarchy).ToArray();
        }

        /// <summary>The nearest enabled collider of an active object that the ray passes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default(RaycastHit);
            float nearest = float.MaxValue;
            foreach (var c in Colliders())
            {
                Vector3 p = c.transform.position - ray.origin;
                float along = p.z;
                if (along + c.Radius < 0 || p.x * p.x + p.y * p.y > c.Radius * c.Radius || along >= nearest) continue;
                nearest = along;
                hit.collider = c;
            }
            return hit.collider != null;
        }

        /// <summary>Each trigger that starts to overlap another enabled collider sends OnTriggerEnter(other)
        /// to its object's behaviours.</summary>
        internal static void Step()
        {
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var t in all.Where(c => c.isTrigger))
                foreach (var o in all)
                {
                    if (ReferenceEquals(o.owner, t.owner) || Vector3.Distance(t.transform.position, o.transform.position) >= t.Radius + o.Radius) continue;
                    now.Add((t, o));
                    if (touching.Contains((t, o))) continue;
                    foreach (var b in t.owner.components.OfType<MonoBehaviour>().Where(b => b.on).ToArray())
                        if (t.enabled && t.owner.activeInHierarchy && o.enabled && o.owner.activeInHierarchy) Engine.Send(b, "OnTriggerEnter", o);
                }
            touching = now;
        }

        internal static void Reset() { touching.Clear(); }
    }
}
