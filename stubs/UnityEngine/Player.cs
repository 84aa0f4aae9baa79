// Stand-in for the Unity engine's player services (not Unity itself): Time, Screen, PlayerPrefs,
// Application, Input, Debug and Resources.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.time; } }
    }

    public static class Screen
    {
        /// <summary>
        /// This is a fixed 1080 by 1920 portrait size, whatever the display, whereas Unity reports
        /// the real screen or window size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        /// <summary>
        /// The value is only stored and has no effect here, while in Unity it controls when the
        /// device screen dims.
        /// </summary>
        public static int sleepTimeout;
    }

    public static class Resources
    {
        /// <summary>
        /// Nothing is unloaded, and the operation is already done on return, whereas Unity's runs
        /// asynchronously and may not be done yet.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true, progress = 1 }; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    /// <summary>
    /// Typed values kept in memory. Where the environment variable GAME_PREFS names a file, they are
    /// read from it at the start and written to it by Save and on Quit: a plain text file, one
    /// "type key value" a line, type int, float or string.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string File { get { return Environment.GetEnvironmentVariable("GAME_PREFS"); } }

        internal static void Load()
        {
            values.Clear();
            if (string.IsNullOrEmpty(File) || !System.IO.File.Exists(File)) return;
            foreach (string line in System.IO.File.ReadAllLines(File))
            {
                string[] p = line.Trim().Split(new[] { ' ' }, 3);
                if (p.Length < 2 || p[0].StartsWith("#")) continue;
                string v = p.Length > 2 ? p[2] : "";
                if (p[0] == "int") values[p[1]] = int.Parse(v, CultureInfo.InvariantCulture);
                else if (p[0] == "float") values[p[1]] = float.Parse(v, CultureInfo.InvariantCulture);
                else values[p[1]] = v;
            }
        }

        public static void Save()
        {
            if (string.IsNullOrEmpty(File)) return;
            System.IO.File.WriteAllLines(File, values.Select(kv => Line(kv.Key, kv.Value)));
        }

        /// <summary>"type key value", as the file holds it.</summary>
        public static IEnumerable<string> Lines() { return values.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => Line(kv.Key, kv.Value)); }

        static string Line(string key, object v)
        {
            string type = v is int ? "int" : v is float ? "float" : "string";
            return type + " " + key + " " + Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index) { Engine.LoadLevel(index); }
        public static void LoadLevel(string name) { Engine.LoadLevel(Engine.SceneIndex(name)); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.LoadLevelAsync(index); }

        /// <summary>OnApplicationQuit on every script, the prefs saved, and the run ends.</summary>
        public static void Quit()
        {
            if (Engine.quit) return;
            foreach (GameObject go in Engine.Live())
                foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
                    Engine.Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.quit = true;
            Debug.Log("Application.Quit");
        }

        /// <summary>
        /// Only logs the address, while Unity opens it in the system browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
    }

    public enum KeyCode { Escape, LeftArrow, RightArrow, Mouse0 }

    /// <summary>Keys, the accelerometer and the mouse, all set by the host (the example).</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }

        public static void Press(KeyCode key) { if (held.Add(key)) down.Add(key); }
        public static void Release(KeyCode key) { if (held.Remove(key)) up.Add(key); }

        internal static void EndFrame() { down.Clear(); up.Clear(); }

        internal static void Clear()
        {
            held.Clear();
            EndFrame();
            acceleration = mousePosition = Vector3.zero;
        }
    }
}
