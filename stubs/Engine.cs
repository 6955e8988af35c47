// Stand-in for the Unity engine's value types, assets, audio, time, input, saved values and
// application calls: only what the game's scripts call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:0.#}, {1:0.#}, {2:0.#})", x, y, z); }
    }

    /// <summary>Holds its Euler angles only.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public class Material : Object { }
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class MeshRenderer : Component
    {
        public Material material;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool isPlaying { get; private set; }
        /// <summary>The stand-in's own: the last clip PlayOneShot played, for the host to see.</summary>
        public AudioClip lastShot;

        /// <summary>
        /// isPlaying stays true until Stop is called; unlike in Unity, it does not turn false when
        /// a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = clip != null; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { lastShot = clip; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>The frame's seconds times timeScale.</summary>
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static readonly System.Random generator = new System.Random();
        /// <summary>From min up to max, max excluded.</summary>
        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        internal static Touch? touch;
        public static int touchCount { get { return touch.HasValue ? 1 : 0; } }
        /// <summary>
        /// The index is ignored and the single touch is returned; with no touch active, reading
        /// Value throws.
        /// </summary>
        public static Touch GetTouch(int index) { return touch.Value; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Resources
    {
        /// <summary>
        /// Nothing is unloaded and nothing is returned, unlike Unity, which unloads unused assets
        /// and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Application
    {
        public static string bundleIdentifier = "com.example.garage";
        public static int loadedLevel { get { return StandIn.active; } }
        public static void LoadLevel(int index) { StandIn.Request(index); }
        public static void LoadLevel(string name) { StandIn.Request(name); }
        public static void Quit() { StandIn.Quit(); }
        /// <summary>Prints the address; opens nothing.</summary>
        public static void OpenURL(string url) { Debug.Log("open url: " + url); }
    }

    /// <summary>Values kept as text under their keys; saved to the host's file, when it names one, as they change.</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, string> values = new SortedDictionary<string, string>(StringComparer.Ordinal);
        internal static string file;

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }

        public static float GetFloat(string key, float defaultValue = 0)
        {
            return values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static void SetFloat(string key, float value) { SetString(key, value.ToString(CultureInfo.InvariantCulture)); }

        public static void SetString(string key, string value)
        {
            values[key] = value;
            Save();
        }

        static void Save()
        {
            if (file != null) File.WriteAllLines(file, StandIn.Prefs);
        }
    }
}
