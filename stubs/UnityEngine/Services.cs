// Stand-in for Unity's static services: Time, Input, PlayerPrefs (saved to a file), JsonUtility (handed on to
// Newtonsoft.Json), Resources (text tables from the output folder), Application, Screen, Debug, IMGUI and the
// inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
        public static int frameCount;
        internal static void Reset() { deltaTime = time = 0; timeScale = 1; frameCount = 0; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended }
    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }
    public enum KeyCode { Escape }

    public static class Input
    {
        public static int touchCount { get { return UnityHost.touches.Count; } }
        public static Touch GetTouch(int index) { return UnityHost.touches[index]; }
        public static bool GetKeyDown(KeyCode key) { return UnityHost.keysDown.Contains(key); }
    }

    /// <summary>Keys live in memory; Save writes them to a file under persistentDataPath, read back on first use.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (var p in JObject.Parse(File.ReadAllText(FilePath)).Properties())
                        prefs[p.Name] = p.Value.Type == JTokenType.Integer ? (object)(int)p.Value : (string)p.Value;
                return prefs;
            }
        }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteKey(string key) { Prefs.Remove(key); }
        public static void DeleteAll() { Prefs.Clear(); }
        public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void SetInt(string key, int value) { Prefs[key] = value; }
        public static void SetString(string key, string value) { Prefs[key] = value; }
        /// <summary>
        /// Keys reach the file only through Save; Unity also writes PlayerPrefs itself when the
        /// application quits.
        /// </summary>
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            string temp = FilePath + "." + Environment.ProcessId;
            File.WriteAllText(temp, JsonConvert.SerializeObject(Prefs));
            File.Move(temp, FilePath, true);
        }
    }

    /// <summary>Public fields and [SerializeField] ones, as Unity's serialiser sees them.</summary>
    public static class JsonUtility
    {
        class UnityFields : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type t)
            {
                // GetFields on each type does not return private fields declared in base classes,
                // so a [SerializeField] private base field is skipped; Unity serialises it.
                return t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null)).Cast<MemberInfo>().ToList();
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                JsonProperty p = base.CreateProperty(member, ms);
                p.Readable = p.Writable = true;
                return p;
            }
        }
        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFields(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        };
        public static string ToJson(object obj) { return ToJson(obj, false); }
        public static string ToJson(object obj, bool prettyPrint)
        {
            return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
        }
        /// <summary>
        /// Newtonsoft also reads top-level arrays and dictionaries, which Unity's JsonUtility does
        /// not handle.
        /// </summary>
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json, settings); }
        public static void FromJsonOverwrite(string json, object objectToOverwrite)
        {
            if (objectToOverwrite == null) throw new ArgumentNullException(nameof(objectToOverwrite));
            if (string.IsNullOrEmpty(json)) return;
            JsonConvert.PopulateObject(json, objectToOverwrite, settings);
        }
    }

    public static class Resources
    {
        /// <summary>Text tables are read from Resources/&lt;path&gt;.json beside the program; other assets are blank placeholders.</summary>
        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(TextAsset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
                return File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
            }
            // Any other asset path yields a new empty asset, even where none exists; Unity returns
            // null for a missing resource.
            T asset = (T)Activator.CreateInstance(typeof(T));
            asset.name = Path.GetFileName(path);
            return asset;
        }
    }

    public enum SystemLanguage { English, Korean, Japanese }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static bool quitRequested;
        public static string persistentDataPath = Path.Combine(Path.GetTempPath(), "dorothy_prefs");
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static void Quit() { quitRequested = true; }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; }
    }

    public static class Debug
    {
        /// <summary>
        /// Messages are discarded; Unity writes them to the console and log.
        /// </summary>
        public static void Log(object message) { }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }

    public class GUIStyle
    {
        public int fontSize;
        public Font font;
        public TextAnchor alignment;
        public GUIStyle() { }
        /// <summary>
        /// The copy leaves alignment at its default; Unity's copy constructor copies every setting.
        /// </summary>
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; font = other.font; }
    }
    public class GUISkin { public GUIStyle textField = new GUIStyle(); }

    /// <summary>IMGUI: TextField returns what the host typed (Typed), and GUI.changed tells that it changed.</summary>
    public static class GUI
    {
        public static bool changed;
        static GUISkin _skin = new GUISkin();
        public static GUISkin skin { get { return _skin; } set { _skin = value ?? new GUISkin(); } }
        public static Color backgroundColor = Color.white;
        public static string Typed;
        public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Field(text, maxLength); }
        static string Field(string text, int maxLength)
        {
            if (Typed == null) return text;
            string t = Typed.Length > maxLength ? Typed.Substring(0, maxLength) : Typed;
            Typed = null;
            if (t != text) changed = true;
            return t;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public class AsyncOperation : YieldInstruction { }

    /// <summary>A load ends the scene's objects at the end of the frame, makes the new scene active and raises
    /// sceneLoaded, where the host builds its objects. Index 0 is S_prologue, 1 Loading.</summary>
    public static class SceneManager
    {
        public static readonly string[] BuildOrder = { "S_prologue", "Loading" };
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() { return active; }
        public static void LoadScene(string sceneName) { UnityHost.pendingScene = sceneName; }
        public static void LoadScene(int sceneBuildIndex) { UnityHost.pendingScene = BuildOrder[sceneBuildIndex]; }
        public static AsyncOperation LoadSceneAsync(string sceneName) { LoadScene(sceneName); return new AsyncOperation(); }
        internal static void Activate(string sceneName)
        {
            active = new Scene { name = sceneName };
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }
        internal static void Reset() { active = new Scene { name = "" }; sceneLoaded = null; }
    }
}
