// Stand-in for the Unity player loop: the messages (Awake, OnEnable, Start, Update, OnDisable), fixed
// 1/60 s frames, coroutines, deferred Destroy, Time and Debug. The host (the example) calls Frame(); it is
// a plain replacement for the engine, not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The screen output: what show prints, URLs opened, toasts, Quit and exceptions.</summary>
        public static TextWriter output = Console.Out;
        /// <summary>Where Debug.Log and print go.</summary>
        public static TextWriter log = Console.Error;
        /// <summary>Exceptions raised by the game's code and logged, as Unity does, while the frames go on.</summary>
        public static int exceptions;
        /// <summary>Set by Application.Quit: the host ends its loop.</summary>
        public static bool quit;
        public static int frameCount;

        internal const string DontDestroyScene = "DontDestroyOnLoad";
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        internal static int building;
        internal static int assetMode;
        internal static string creatingScene;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public double until;
            public int frame;
            public bool atEnd;
        }

        class Timer
        {
            public double due;
            public int frame;
            public Action action;
        }

        #region Frame
        /// <summary>One frame: pending Starts, physics triggers, Update, timed callbacks, coroutines,
        /// end-of-frame coroutines, destroys, then a pending scene load.</summary>
        public static void Frame()
        {
            frameCount++;
            Time.Advance();
            foreach (var b in Behaviours())
                if (b.on && !b.started && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            Physics.Step();
            // Only Start and Update are sent each frame. Unity also sends FixedUpdate and
            // LateUpdate; this stub never calls them.
            foreach (var b in Behaviours())
                if (b.on && b.started && !b.destroyed) Send(b, "Update");
            foreach (var t in timers.Where(t => t.frame < frameCount && Time.now >= t.due).ToArray())
            {
                timers.Remove(t);
                Guard(t.action);
            }
            RunRoutines(false);
            RunRoutines(true);
            foreach (var o in pendingDestroy.ToArray()) DestroyNow(o);
            pendingDestroy.Clear();
            SceneManager.ProcessPending();
            Input.EndFrame();
        }

        /// <summary>Runs the action once the given scaled seconds have passed, at the earliest next frame.</summary>
        internal static void After(float seconds, Action action)
        {
            timers.Add(new Timer { due = Time.now + seconds, frame = frameCount, action = action });
        }

        /// <summary>Forgets every object, scene, coroutine, input and stored preference.</summary>
        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            foreach (var c in components) c.destroyed = true;
            objects.Clear();
            components.Clear();
            routines.Clear();
            timers.Clear();
            pendingDestroy.Clear();
            building = assetMode = 0;
            creatingScene = null;
            exceptions = frameCount = 0;
            quit = false;
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            Resources.Reset();
            PlayerPrefs.Reset();
            AudioListener.volume = 1;
            Purchasing.UnityPurchasing.answerPaid = false;
        }

        static MonoBehaviour[] Behaviours()
        {
            return components.OfType<MonoBehaviour>().Where(b => !b.owner.asset).ToArray();
        }

        internal static IEnumerable<GameObject> Live()
        {
            return objects.Where(g => !g.destroyed && !g.asset).ToArray();
        }

        internal static GameObject Root(GameObject go)
        {
            while (go.transform.parent != null) go = go.transform.parent.gameObject;
            return go;
        }
        #endregion

        #region Messages
        internal static MethodInfo FindMessage(Type type, string name, int arguments)
        {
            var key = (type, name, arguments);
            if (messages.TryGetValue(key, out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arguments);
            return messages[key] = found;
        }

        internal static void Send(MonoBehaviour b, string message, params object[] args)
        {
            var m = FindMessage(b.GetType(), message, args.Length);
            if (m != null) Send(b, m, args);
        }

        internal static void Send(MonoBehaviour b, MethodInfo m, object[] args)
        {
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        /// <summary>Runs host-side code that calls into the game, logging its exception as a message's would be.</summary>
        public static void Guard(Action action)
        {
            try { action(); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            catch (Exception e) { Report(e); }
        }

        static void Report(Exception e)
        {
            exceptions++;
            output.WriteLine("exception: " + e.GetType().Name + ": " + e.Message);
            log.WriteLine(e);
        }

        internal static object Convert(object value, Type type)
        {
            if (!(value is string text) || type == typeof(string) || type == typeof(object)) return value;
            if (type.IsEnum) return Enum.Parse(type, text, true);
            return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
        }
        #endregion

        #region Life cycle
        internal static void Created(GameObject go)
        {
            go.asset = assetMode > 0;
            go.scene = go.asset ? null : creatingScene ?? SceneManager.GetActiveScene().name;
            objects.Add(go);
        }

        internal static void Added(Component c)
        {
            components.Add(c);
            if (building == 0 && !c.owner.asset && c.owner.activeInHierarchy) WakeComponent(c);
        }

        /// <summary>Wakes the components made since the given count, in creation order (a built scene).</summary>
        internal static void WakeFrom(int first)
        {
            foreach (var c in components.Skip(first).ToArray())
                if (!c.destroyed && !c.owner.asset && c.owner.activeInHierarchy) WakeComponent(c);
        }

        static void WakeComponent(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                if (b is MonoBehaviour m) Send(m, "Awake");
            }
            if (b.enabled && !b.on && !b.destroyed && b.owner.activeInHierarchy)
            {
                b.on = true;
                if (b is MonoBehaviour m) Send(m, "OnEnable");
                if (b is Animator a) a.Begin();
            }
        }

        static void Sleep(Behaviour b)
        {
            if (!b.on) return;
            b.on = false;
            // Every call to Sleep drops the behaviour's coroutines, including enabled = false
            // through EnabledChanged. In Unity, disabling a script leaves its coroutines running;
            // only deactivating the object or destroying it stops them.
            routines.RemoveAll(r => ReferenceEquals(r.owner, b));
            if (b is MonoBehaviour m) Send(m, "OnDisable");
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (var child in go.transform.children.ToArray())
                foreach (var g in Tree(child.gameObject)) yield return g;
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            if (building > 0 || go.asset || go.activeInHierarchy == was) return;
            foreach (var g in Tree(go).ToArray())
                foreach (var c in g.components.ToArray())
                    if (!was) { if (g.activeInHierarchy) WakeComponent(c); }
                    else if (c is Behaviour b) Sleep(b);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building > 0 || b.owner.asset || !b.owner.activeInHierarchy) return;
            if (b.enabled) WakeComponent(b);
            else Sleep(b);
        }

        internal static void Destroy(Object obj)
        {
            if (obj) pendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go)
            {
                foreach (var g in Tree(go).ToArray())
                    foreach (var c in g.components.ToArray())
                        if (c is Behaviour b) Sleep(b);
                var parent = go.transform.parent;
                if (parent != null) parent.children.RemoveAll(t => ReferenceEquals(t, go.transform));
                foreach (var g in Tree(go).ToArray())
                {
                    objects.Remove(g);
                    g.destroyed = true;
                    foreach (var c in g.components)
                    {
                        components.Remove(c);
                        c.destroyed = true;
                    }
                }
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b) Sleep(b);
                c.owner.components.Remove(c);
                components.Remove(c);
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }
        #endregion

        #region Instantiate
        internal static Object Instantiate(Object original, Transform parent)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var source = original is Component oc ? oc.gameObject : (GameObject)original;
            building++;
            var copy = CopyTree(source, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component from && !(from is Transform))
                {
                    Serialization.Copy(from, pair.Value, map);
                    if (from is Behaviour b) ((Behaviour)pair.Value).enabled = b.enabled;
                }
            copy.name = source.name + "(Clone)";
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            building--;
            if (building == 0 && !copy.asset && copy.activeInHierarchy) ActiveChanged(copy, false);
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject from, Dictionary<object, object> map)
        {
            var to = new GameObject(from.name) { tag = from.tag, active = from.active };
            if (from.transform is RectTransform rect)
            {
                to.ToRect();
                ((RectTransform)to.transform).anchorMin = rect.anchorMin;
                ((RectTransform)to.transform).anchorMax = rect.anchorMax;
                ((RectTransform)to.transform).sizeDelta = rect.sizeDelta;
            }
            to.transform.localPosition = from.transform.localPosition;
            to.transform.localEulerAngles = from.transform.localEulerAngles;
            to.transform.localScale = from.transform.localScale;
            map[from] = to;
            map[from.transform] = to.transform;
            foreach (var c in from.components.Where(c => !(c is Transform) && !c.destroyed))
            {
                var k = (Component)Activator.CreateInstance(c.GetType());
                to.Attach(k);
                components.Add(k);
                map[c] = k;
            }
            foreach (var child in from.transform.children)
            {
                var t = CopyTree(child.gameObject, map).transform;
                t.parentTransform = to.transform;
                to.transform.children.Add(t);
            }
            return to;
        }

        /// <summary>Builds an asset (a prefab): its objects belong to no scene and get no messages.</summary>
        internal static T BuildAsset<T>(Func<T> builder)
        {
            assetMode++;
            building++;
            try { return builder(); }
            finally { building--; assetMode--; }
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var r = new Routine { owner = owner, body = body };
            if (Step(r, false)) routines.Add(r);
            return new Coroutine();
        }

        static bool Step(Routine r, bool atEnd)
        {
            try
            {
                if (!r.body.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Report(e);
                return false;
            }
            r.wait = r.body.Current;
            r.frame = frameCount;
            r.atEnd = atEnd;
            if (r.wait is WaitForSeconds w) r.until = Time.now + w.seconds;
            return true;
        }

        static bool Ready(Routine r, bool atEnd)
        {
            if (r.wait is WaitForEndOfFrame) return atEnd && (r.frame < frameCount || !r.atEnd);
            if (atEnd || r.frame >= frameCount) return false;
            if (r.wait is WaitForSeconds) return Time.now >= r.until;
            if (r.wait is CustomYieldInstruction c) return !c.keepWaiting;
            // Any other yielded value resumes on the next frame. This includes a Coroutine
            // returned by StartCoroutine and an AsyncOperation. Unity waits for the nested
            // coroutine to end or the operation to complete.
            return true;
        }

        static void RunRoutines(bool atEnd)
        {
            foreach (var r in routines.ToArray())
            {
                if (!routines.Contains(r)) continue;
                if (!r.owner || !r.owner.gameObject.activeInHierarchy) { routines.Remove(r); continue; }
                bool ready;
                try { ready = Ready(r, atEnd); }
                catch (Exception e) { Report(e); routines.Remove(r); continue; }
                if (ready && !Step(r, atEnd)) routines.Remove(r);
            }
        }
        #endregion
    }

    /// <summary>Unity's serializer, as far as the game relies on it: serialized fields are never null,
    /// and Instantiate copies them, pointing references into the copied tree at the copies.</summary>
    static class Serialization
    {
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();
        static readonly Type[] engineBases = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };

        static bool Stand_in(Type t) { return t.Assembly == typeof(Object).Assembly; }

        static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out var found)) return found;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && !engineBases.Contains(t) && t != typeof(object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)) || Stand_in(t))
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType)));
            return fields[type] = list.ToArray();
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly;
        }

        static object New(Type t)
        {
            return t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
        }

        internal static void FillNulls(object obj, int depth)
        {
            if (depth > 7 || Stand_in(obj.GetType())) return;
            foreach (var f in Fields(obj.GetType()))
            {
                if (f.GetValue(obj) != null) continue;
                var t = f.FieldType;
                if (t == typeof(string)) f.SetValue(obj, "");
                else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(obj, Activator.CreateInstance(t));
                else if (IsSerializableClass(t))
                {
                    var value = New(t);
                    FillNulls(value, depth + 1);
                    f.SetValue(obj, value);
                }
            }
        }

        internal static void Copy(object from, object to, Dictionary<object, object> map)
        {
            foreach (var f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string) return value;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Array array)
            {
                var copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
                return copy;
            }
            var t = value.GetType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in (IList)value) list.Add(CopyValue(item, map));
                return list;
            }
            if (IsSerializableClass(t))
            {
                var copy = New(t);
                Copy(value, copy, map);
                return copy;
            }
            return value;
        }
    }

    public static class Time
    {
        internal static double now;

        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float time { get { return (float)now; } }

        internal static void Advance()
        {
            // Each frame is a fixed 1/60 s times timeScale, so a timeScale of 0.5 gives 1/120.
            // Unity measures the real time each frame took.
            deltaTime = timeScale / 60f;
            now += deltaTime;
        }

        internal static void Reset()
        {
            now = 0;
            deltaTime = 0;
            timeScale = 1;
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }

    public class AsyncOperation : YieldInstruction { }

    public static class Debug
    {
        public static void Log(object message) { Engine.log.WriteLine(message); }
        public static void LogError(object message) { Engine.log.WriteLine("Error: " + message); }
    }
}
