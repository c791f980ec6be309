// Stand-in for Unity's SceneManager: scenes are built in code by builders the host registers under the
// scene names. A load acts at the end of the frame: Single destroys every object not kept by
// DontDestroyOnLoad, then the scene is built, woken, announced through sceneLoaded and made active.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal Scene(string name) { this.name = name; }
        public string name { get; }
    }

    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly List<string> loaded = new List<string>();
        static readonly List<(string name, LoadSceneMode mode, bool unload)> pending = new List<(string, LoadSceneMode, bool)>();
        static string active = "";

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        /// <summary>Host: the code that builds the named scene, as its scene file would.</summary>
        public static void Register(string name, Action builder) { builders[name] = builder; }

        public static int sceneCount { get { return loaded.Count; } }
        public static Scene GetSceneAt(int index) { return new Scene(loaded[index]); }
        public static Scene GetActiveScene() { return new Scene(active); }
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { pending.Add((sceneName, mode, false)); }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // Unloading is queued with no checks. Unity refuses to unload a scene that isn't
            // loaded, or the last loaded one, and then returns null. This stub always queues the
            // unload and returns an operation.
            pending.Add((sceneName, LoadSceneMode.Additive, true));
            return new AsyncOperation();
        }

        internal static void ProcessPending()
        {
            var operations = pending.ToArray();
            pending.Clear();
            foreach (var op in operations)
                if (op.unload) Unload(op.name);
                else Load(op.name, op.mode);
        }

        static void Unload(string name)
        {
            foreach (var g in Engine.Live().Where(g => g.transform.parent == null && g.scene == name)) Engine.DestroyNow(g);
            loaded.Remove(name);
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (!builders.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (mode == LoadSceneMode.Single)
            {
                foreach (var g in Engine.Live().Where(g => g.transform.parent == null && g.scene != Engine.DontDestroyScene)) Engine.DestroyNow(g);
                loaded.Clear();
            }
            loaded.Add(name);
            int first = Engine.components.Count;
            Engine.creatingScene = name;
            Engine.building++;
            Engine.Guard(build);
            Engine.building--;
            Engine.WakeFrom(first);
            Engine.Guard(() => sceneLoaded?.Invoke(new Scene(name), mode));
            Engine.creatingScene = null;
            if (mode == LoadSceneMode.Single) active = name;
        }

        internal static void Reset()
        {
            builders.Clear();
            loaded.Clear();
            pending.Clear();
            active = "";
            sceneLoaded = null;
        }
    }
}
