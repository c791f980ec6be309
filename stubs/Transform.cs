// Stand-in for Unity's Transform and RectTransform: a plain hierarchy. World position is the parent's
// world position plus the local one; rotation and scale don't move children; angles are kept as Euler.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localEulerAngles { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Transform parent { get { return parentTransform; } }
        public int childCount { get { return children.Count; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Quaternion rotation
        {
            // rotation is the local rotation alone, while Unity's rotation also includes every
            // parent's rotation.
            get { return Quaternion.Euler(localEulerAngles); }
            set { localEulerAngles = value.eulerAngles; }
        }

        public Transform GetChild(int index) { return children[index]; }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void SetParent(Transform p) { SetParent(p, true); }

        public void SetParent(Transform p, bool worldPositionStays)
        {
            var go = gameObject;
            bool was = go.activeInHierarchy;
            Vector3 world = position;
            string scene = Engine.Root(go).scene;
            if (parentTransform != null) parentTransform.children.RemoveAll(c => ReferenceEquals(c, this));
            parentTransform = p;
            if (p != null) p.children.Add(this);
            else go.scene = scene;
            if (worldPositionStays) position = world;
            Engine.ActiveChanged(go, was);
        }

        public void SetAsFirstSibling()
        {
            if (parentTransform == null) return;
            parentTransform.children.RemoveAll(c => ReferenceEquals(c, this));
            parentTransform.children.Insert(0, this);
        }

        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            float yaw = (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI);
            float pitch = (float)(-Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z)) * 180 / Math.PI);
            localEulerAngles = new Vector3(pitch, yaw, 0);
        }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            // Anchors and pivot play no part: anchoredPosition is just the local x and y, where in
            // Unity it is measured from the anchor reference point.
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 anchorMin { get; set; }
        public Vector2 anchorMax { get; set; }
        public Vector2 sizeDelta { get; set; }
    }
}
