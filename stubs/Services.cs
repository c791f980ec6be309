// Stand-in for Unity's PlayerPrefs, JsonUtility, Resources and Application. PlayerPrefs keep int and
// string values (in a file when the host names one); Resources loads the text files copied beside the
// game, the prefabs and assets the host registered, and blank placeholders for art and sound.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }

        /// <summary>Host: keeps the values in this file from now on, reading what it holds.</summary>
        public static void UseFile(string path)
        {
            file = path;
            if (!File.Exists(path)) return;
            foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path)))
                values[pair.Key] = pair.Value.ValueKind == JsonValueKind.Number ? pair.Value.GetInt32() : (object)pair.Value.GetString();
        }

        public static void Save()
        {
            // Without UseFile, Save writes nothing and the values last only as long as the
            // process, whereas Unity writes PlayerPrefs to disk.
            if (file != null) File.WriteAllText(file, JsonSerializer.Serialize(values));
        }

        internal static void Reset()
        {
            values.Clear();
            file = null;
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        /// <summary>
        /// System.Text.Json here also writes public properties and skips private [SerializeField]
        /// fields. Unity's JsonUtility writes only public fields and fields marked
        /// [SerializeField].
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Func<Object>> registered = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>Host: the prefab built, as an asset, the first time the path is loaded.</summary>
        public static void Register(string path, Func<GameObject> prefab) { registered[path] = () => Engine.BuildAsset(prefab); }

        /// <summary>Host: another asset kept under the path.</summary>
        public static void Register(string path, Object asset) { registered[path] = () => asset; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue(path, out var asset) && type.IsInstanceOfType(asset)) return asset;
            if (registered.TryGetValue(path, out var make)) asset = make();
            else if (type == typeof(TextAsset) || type == typeof(Object)) asset = LoadText(path);
            if (asset == null && type == typeof(Sprite)) asset = new Sprite(path);
            if (asset == null && type == typeof(Material)) asset = new Material(path);
            if (asset == null && type == typeof(AudioClip)) asset = AudioClip.Create(path, 44100, 1, 44100, false);
            if (asset != null) loaded[path] = asset;
            return asset;
        }

        static TextAsset LoadText(string path)
        {
            foreach (var ending in new[] { ".txt", ".json" })
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ending);
                if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            }
            return null;
        }

        internal static void Reset()
        {
            registered.Clear();
            loaded.Clear();
        }
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer; }
        }

        /// <summary>
        /// Only the address is printed; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Engine.output.WriteLine("OpenURL " + url); }

        public static void Quit()
        {
            Engine.output.WriteLine("Quit");
            // Nothing closes here: the call prints and sets Engine.quit, where a Unity player
            // would end.
            Engine.quit = true;
        }
    }
}
