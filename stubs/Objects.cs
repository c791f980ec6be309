// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, the serialization attributes): a plain replacement that lets the game's scripts run
// here. It is not the engine; Engine.cs holds the frame loop that drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = ++lastId;
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public int GetInstanceID() { return id; }

        // A destroyed object compares equal to null and is false as a bool, as in Unity.
        static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return id; }
        public override string ToString() { return name; }

        public static Object Instantiate(Object original) { return Engine.Instantiate(original, null); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Engine.Instantiate(original, parent); }
        public static void Destroy(Object obj) { Engine.Destroy(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj is Component c ? c.gameObject : obj as GameObject;
            if (go) Engine.Root(go).scene = Engine.DontDestroyScene;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var live = Engine.Live().Where(g => g.activeInHierarchy);
            if (typeof(T) == typeof(GameObject)) return live.Cast<T>().ToArray();
            return live.SelectMany(g => g.components).OfType<T>().Where(c => c).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform transformComponent;
        internal bool active = true;
        internal bool asset;
        internal string scene;

        public GameObject(string name)
        {
            this.name = name;
            Engine.Created(this);
            Attach(transformComponent = new Transform());
        }

        /// <summary>
        /// Any string is accepted as a tag in this stub. Unity throws a UnityException when a tag
        /// is not defined in its tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public Transform transform { get { return transformComponent; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transformComponent.parent == null || transformComponent.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || typeof(EventSystems.UIBehaviour).IsAssignableFrom(type)) ToRect();
            if (type == typeof(RectTransform)) return transformComponent;
            var c = (Component)Activator.CreateInstance(type);
            Serialization.FillNulls(c, 0);
            Attach(c);
            Engine.Added(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.owner = this;
            components.Add(c);
        }

        // Adding a RectTransform replaces the Transform, as UI objects have one.
        internal void ToRect()
        {
            if (transformComponent is RectTransform) return;
            var old = transformComponent;
            var rect = new RectTransform { owner = this, localPosition = old.localPosition, localEulerAngles = old.localEulerAngles, localScale = old.localScale };
            rect.parentTransform = old.parentTransform;
            if (old.parentTransform != null) old.parentTransform.children[old.parentTransform.children.IndexOf(old)] = rect;
            foreach (var child in old.children) { child.parentTransform = rect; rect.children.Add(child); }
            components[components.IndexOf(old)] = rect;
            transformComponent = rect;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (!c.destroyed && c is T found) return found;
            return default(T);
        }

        /// <summary>
        /// The name is matched only as a whole object name. Unity's GameObject.Find also reads a
        /// name containing '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>Calls the method on every MonoBehaviour of the object; a text value is converted to
        /// the parameter's type, so the host can pass typed arguments.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var b in components.OfType<MonoBehaviour>().ToArray())
            {
                var m = Engine.FindMessage(b.GetType(), methodName, value == null ? 0 : 1) ?? Engine.FindMessage(b.GetType(), methodName, 1);
                if (m == null) continue;
                received = true;
                var parameters = m.GetParameters();
                object[] args = parameters.Length == 0 ? null : new[] { Engine.Convert(value, parameters[0].ParameterType) };
                Engine.Send(b, m, args);
            }
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public string tag { get { return owner.tag; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>().FirstOrDefault(); }

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, List<T> found)
        {
            if (!t.gameObject.activeInHierarchy) return;
            foreach (var c in t.gameObject.components)
                if (!c.destroyed && c is T x) found.Add(x);
            foreach (var child in t.children) Collect(child, found);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        internal bool awoken, started, on;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                Engine.EnabledChanged(this);
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && owner.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine((IEnumerator)Engine.FindMessage(GetType(), methodName, 0).Invoke(this, null));
        }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        /// <summary>
        /// The header text is dropped in this stub. Unity's HeaderAttribute keeps it in a readonly
        /// header field.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    public class TooltipAttribute : PropertyAttribute
    {
        /// <summary>
        /// The tooltip text is dropped in this stub. Unity's TooltipAttribute keeps it in a
        /// readonly tooltip field.
        /// </summary>
        public TooltipAttribute(string tooltip) { }
    }
}
