// Stand-in for Unity's services (not Unity's code): time, input, saved prefs, random numbers, the
// console, resources and scenes, and state-only audio, animator, lights, camera and render settings.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Writable and fixed at 0.02 here; Unity's deltaTime is read-only and measured each frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public enum KeyCode { Space, LeftControl, LeftArrow, RightArrow, Q, E, F }

    /// <summary>Keys and axis hold for one frame; the tilt stays until set again.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        public static Vector3 acceleration { get; set; }
        public static void Press(KeyCode key) { down.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Gives -1, 0 or 1 from arrow keys pressed this frame, without Unity's smoothing; an
        /// unknown axis gives 0 where Unity throws.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axisName == "Horizontal" ? (down.Contains(KeyCode.RightArrow) ? 1 : 0) - (down.Contains(KeyCode.LeftArrow) ? 1 : 0) : 0;
        }
        internal static void EndFrame() { down.Clear(); }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only, whereas Unity's PlayerPrefs persist between runs.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Random
    {
        static System.Random source = new System.Random();
        public static void InitState(int seed) { source = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
        public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            if (Engine.Prefabs.TryGetValue(path, out var build)) return new Prefab { Build = build, name = path };
            Debug.LogError("Resources.Load: nothing at " + path);
            return null;
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, where Unity's turns false once a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    /// <summary>Keeps the triggers it was given; nothing plays.</summary>
    public class Animator : Behaviour
    {
        public readonly List<string> Triggers = new List<string>();
        public void SetTrigger(string name) { Triggers.Add(name); }
        /// <summary>
        /// Does nothing here; Unity's Rebind resets the animator.
        /// </summary>
        public void Rebind() { }
    }

    public class Light : Behaviour
    {
        public Color color;
        public float intensity = 1;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class Material : Object { }
    public class Sprite : Object { }

    public static class RenderSettings
    {
        public static Color ambientLight;
        public static Material skybox;
        public static Color fogColor;
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The new scene replaces the old one at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
    }
}
