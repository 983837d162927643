// Stand-in for Unity's platform services: Time, Input, Application, Screen, PlayerPrefs, Debug, Analytics and the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// The time values move only by the simulated interval given to Step or Sleep and never
        /// follow the wall clock, unlike Unity, which reads real time.
        /// </summary>
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            unscaledTime += dt;
            realtimeSinceStartup += dt;
            frameCount++;
        }

        internal static void Sleep(float dt) => realtimeSinceStartup += dt;

        internal static void Clear()
        {
            deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = 0;
            frameCount = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode { Escape = 27 }

    public static class Input
    {
        static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool multiTouchEnabled { get; set; } = true;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static void PressKey(KeyCode key) => pressed.Add(key);
        internal static void BeginFrame() { down = pressed; pressed = new HashSet<KeyCode>(); }
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { pressed.Clear(); down.Clear(); multiTouchEnabled = true; }
    }

    public enum SystemLanguage { English = 10, French = 14, Portuguese = 28, Spanish = 34 }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "NeonSoccer");
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static void Quit() => Engine.Quit();
        /// <summary>
        /// The URL is only printed, whereas Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static Resolution currentResolution => new Resolution { width = width, height = height };
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
        internal static void Clear() { width = 1080; height = 1920; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> prefs;
        static string loadedFrom;
        static string file => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs != null && loadedFrom == file) return prefs;
                prefs = new Dictionary<string, object>();
                loadedFrom = file;
                if (File.Exists(file))
                    foreach (var kind in JsonDocument.Parse(File.ReadAllText(file)).RootElement.EnumerateObject())
                        foreach (var p in kind.Value.EnumerateObject())
                            prefs[p.Name] = kind.Name == "int" ? p.Value.GetInt32() : kind.Name == "float" ? (object)p.Value.GetSingle() : p.Value.GetString();
                return prefs;
            }
        }

        /// <summary>
        /// Each change rewrites a JSON file under persistentDataPath at once, whereas Unity keeps
        /// prefs in its own platform store and writes them on Save or on quit.
        /// </summary>
        static void Set(string key, object value)
        {
            Prefs[key] = value;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            var o = new Dictionary<string, Dictionary<string, object>>
            {
                ["int"] = Prefs.Where(p => p.Value is int).ToDictionary(p => p.Key, p => p.Value),
                ["float"] = Prefs.Where(p => p.Value is float).ToDictionary(p => p.Key, p => p.Value),
                ["string"] = Prefs.Where(p => p.Value is string).ToDictionary(p => p.Key, p => p.Value),
            };
            File.WriteAllText(file, JsonSerializer.Serialize(o));
        }

        public static void SetInt(string key, int value) => Set(key, value);
        internal static void Clear() { prefs = null; loadedFrom = null; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Engine.Report(exception);
    }

    public class AndroidJavaObject
    {
        public static readonly List<(string className, string method, object[] args)> calls = new List<(string, string, object[])>();
        readonly string className;

        private protected AndroidJavaObject(string className) { this.className = className; }

        void Record(string method, object[] args)
        {
            calls.Add((className, method, args));
            Console.WriteLine("AndroidJava " + className + "." + method + "(" + string.Join(", ", args) + ")");
        }

        T Result<T>(string method) =>
            typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)) ? (T)(object)new AndroidJavaObject(className + "." + method + "()") : default;

        /// <summary>
        /// No Java is reached: calls are only recorded and printed, and GetStatic gives default or
        /// a placeholder object, where Unity calls through JNI.
        /// </summary>
        public void CallStatic(string methodName, params object[] args) => Record(methodName, args);
        public T GetStatic<T>(string fieldName) { Record(fieldName, new object[0]); return Result<T>(fieldName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static readonly List<(string name, Dictionary<string, object> parameters)> events = new List<(string, Dictionary<string, object>)>();

        /// <summary>
        /// Events are only kept in events and printed, and Ok is always returned, while Unity sends
        /// them to its service and can report other results.
        /// </summary>
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var copy = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            events.Add((customEventName, copy));
            Console.WriteLine("Analytics " + customEventName + " {" + string.Join(", ", copy.Select(p => p.Key + ": " + p.Value)) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
