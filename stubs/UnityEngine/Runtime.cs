// Stand-in for the Unity engine: input (with stand-in-only Press/Release/SetMouse), PlayerPrefs in
// memory, Debug and Application (printed), and the immediate-mode GUI label.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
        static float dx, dy;
        public static Vector3 mousePosition;

        static string Name(KeyCode k) { return k.ToString().ToLowerInvariant(); }
        public static bool GetKeyDown(string key) { return down.Contains(key); }
        public static bool GetKeyUp(string key) { return up.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(Name(key)); }
        public static bool GetMouseButton(int button) { return held.Contains("mouse" + button); }
        public static bool GetButtonDown(string button) { return button == "Fire1" && down.Contains("mouse0"); }
        /// <summary>
        /// Only the two mouse axes are known, and any other name gives 0 here, whereas Unity throws
        /// for an axis its input settings do not define.
        /// </summary>
        public static float GetAxis(string axis) { return axis == "Mouse X" ? dx : axis == "Mouse Y" ? dy : 0; }

        /// <summary>Stand-in only: the key (or "mouse0") goes down; GetKeyDown holds for one frame.</summary>
        public static void Press(string key) { if (held.Add(key)) down.Add(key); }
        public static void Release(string key) { if (held.Remove(key)) up.Add(key); }
        public static void SetMouse(float x, float y, float moveX = 0, float moveY = 0) { mousePosition = new Vector3(x, y, 0); dx = moveX; dy = moveY; }

        internal static void EndFrame() { down.Clear(); up.Clear(); dx = dy = 0; }
        internal static void Clear() { held.Clear(); EndFrame(); mousePosition = Vector3.zero; }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        /// <summary>
        /// Save does nothing and values live only in memory, unlike Unity, which writes PlayerPrefs
        /// to persistent storage.
        /// </summary>
        public static void Save() { }
        public static void DeleteAll() { ints.Clear(); }
    }

    public enum LogType { Error, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) { Write(message + "", LogType.Log); }
        public static void LogError(object message) { Write(message + "", LogType.Error); }
        public static void LogException(System.Exception e) { Write(e.GetType().Name + ": " + e.Message, LogType.Exception); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

        internal static void Write(string text, LogType type)
        {
            System.Console.WriteLine(text);
            Application.logMessageReceived?.Invoke(text, "", type);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static LogCallback logMessageReceived;
        public static event System.Action quitting;

        public static void Quit() { Debug.Write("Application.Quit", LogType.Log); quitting?.Invoke(); }
        public static void OpenURL(string url) { Debug.Write("OpenURL " + url, LogType.Log); }
        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
            return Engine.pendingOperation = new AsyncOperation();
        }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public enum TextAnchor { UpperLeft }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        /// <summary>Stand-in only: the labels drawn in the last frame.</summary>
        public static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
    }
}
