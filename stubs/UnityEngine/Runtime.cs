// Stand-in for Unity's runtime services: Time, Input, PlayerPrefs (in memory, typed like Unity's),
// Debug, Application, SceneManager and the inspector attributes the scripts carry.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        static double clock, sinceLoad;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static int frameCount { get; internal set; }
        public static float time { get { return (float)clock; } }
        public static float timeSinceLevelLoad { get { return (float)sinceLoad; } internal set { sinceLoad = value; } }

        internal static void Advance(float dt) { clock += dt; sinceLoad += dt; }

        internal static void Reset()
        {
            clock = sinceLoad = 0;
            deltaTime = 0;
            frameCount = 0;
            timeScale = 1;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum KeyCode { None = 0, Escape = 27, Mouse0 = 323, Mouse1 = 324, Mouse2 = 325 }

    public static class Input
    {
        internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetMouseButtonDown(int button) { return down.Contains(KeyCode.Mouse0 + button); }

        internal static void BeginFrame() { down = pending; pending = new HashSet<KeyCode>(); }
        internal static void EndFrame() { down = new HashSet<KeyCode>(); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
        /// <summary>
        /// Save does nothing, and the values live in a static dictionary that lasts only as long as
        /// the process, whereas Unity writes PlayerPrefs to disk and keeps them between runs.
        /// </summary>
        public static void Save() { }
    }

    public static class Debug
    {
        static void Write(string line)
        {
            Host.Log.Add(line);
            if (Host.Echo) Console.WriteLine(line);
        }

        public static void Log(object message) { Write(message == null ? "Null" : message.ToString()); }
        public static void LogWarning(object message) { Write("Warning: " + message); }

        public static void LogError(object message)
        {
            Write("Error: " + message);
            Host.Errors.Add(message.ToString());
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: " + exception);
            Host.Errors.Add(exception.ToString());
            Console.Error.WriteLine(exception);
        }
    }

    public static class Application
    {
        /// <summary>
        /// The URL is only written to the log, and no browser opens as it would in Unity.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }
        public static void Quit() { Debug.Log("Application.Quit"); }
        public static int loadedLevel { get { return Host.CurrentSceneIndex; } }
        public static void LoadLevel(int index) { Host.LoadAtFrameEnd(Host.SceneName(index)); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        /// <summary>
        /// Only a single type is taken, whereas Unity's attribute also has constructors for two and
        /// three required types, so scripts that use those constructors do not compile against this
        /// stub.
        /// </summary>
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public sealed class SpaceAttribute : Attribute { }
    public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Loads the scene at the end of the frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) { Host.LoadAtFrameEnd(sceneName); }
    }
}
