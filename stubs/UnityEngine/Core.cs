// Stand-in for the Unity engine's small services: Time, Input, PlayerPrefs, Debug, Application,
// Screen, Random, yield instructions, scene management and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    /// <summary>
    /// Only Escape is defined here, unlike Unity's KeyCode, which names every key.
    /// </summary>
    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    /// <summary>Kept in memory; Save writes them to a file beside the program, read back at the next start.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(file)) return;
            foreach (var parts in File.ReadAllLines(file).Select(l => l.Split('\t', 3)))
                values[parts[1]] = parts[0] == "i" ? int.Parse(parts[2], inv) : parts[0] == "f" ? float.Parse(parts[2], inv) : (object)parts[2];
        }

        public static void Save() => File.WriteAllLines(file, values.Select(v =>
            (v.Value is int ? "i" : v.Value is float ? "f" : "s") + "\t" + v.Key + "\t" + Convert.ToString(v.Value, inv)));

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output with a prefix, where Unity writes to its console and log file.
        /// </summary>
        public static void Log(object message) => Console.WriteLine("log: " + message);
        /// <summary>Draws in the editor's scene view only; there is none here.</summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class Application
    {
        public static void Quit() => Engine.Quit();
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, where Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal int index;
        public int buildIndex => index;
        public string name => Engine.Scenes[index].name;
    }

    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.Request(sceneBuildIndex, "#" + sceneBuildIndex);
        public static void LoadScene(string sceneName) => Engine.Request(Index(sceneName), sceneName);
        /// <summary>
        /// The operation here has only isDone, set when the load runs at the end of a frame;
        /// Unity's also has progress, allowSceneActivation and completed.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName) => Engine.RequestAsync(Index(sceneName), sceneName);
        public static Scene GetActiveScene() => new Scene { index = Engine.sceneIndex };
        static int Index(string name) => Engine.Scenes.FindIndex(s => s.name == name);
    }
}
