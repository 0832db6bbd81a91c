// Stand-in for the Unity engine's value types and services (vectors, colours, Mathf, Time, Debug,
// Resources, Application, PlayerPrefs, Input, Screen, Random, layers, animation, audio, renderer):
// only the members this project calls, doing the plain work. PlayerPrefs are kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() { return string.Format("({0:0.0}, {1:0.0})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
        public override string ToString() { return string.Format("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1); } }
        public static Color red { get { return new Color(1, 0, 0, 1); } }
        public override string ToString() { return string.Format("RGBA({0:0.00}, {1:0.00}, {2:0.00}, {3:0.00})", r, g, b, a); }
    }

    public enum Space { World, Self }
    public enum KeyCode { Escape }

    public static class Mathf
    {
        public static float Clamp01(float v) { return Math.Max(0f, Math.Min(1f, v)); }
        public static int Clamp(int v, int min, int max) { return Math.Max(min, Math.Min(max, v)); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float InverseLerp(float a, float b, float v) { return a == b ? 0 : Clamp01((v - a) / (b - a)); }
    }

    public static class Time
    {
        public static float time, deltaTime, realtimeSinceStartup, timeScale = 1;
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with a fixed value, so every run draws the same numbers, unlike Unity, which
        /// seeds its generator differently at each start.
        /// </summary>
        internal static System.Random generator = new System.Random(1);
        /// <summary>Floats: min to max; ints: min to max - 1.</summary>
        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return generator.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log: " + message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public static class Screen
    {
        /// <summary>0 when the device does not report it.</summary>
        public static float dpi;
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Engine.keysDown.Contains(key); }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class LayerMask
    {
        static readonly List<string> layers = new List<string> { "Default" };
        /// <summary>Layers are defined as they are first named.</summary>
        public static int NameToLayer(string name)
        {
            // A name not yet known is added and given the next index, unlike Unity, which returns
            // -1 for a name that no layer has.
            if (!layers.Contains(name)) layers.Add(name);
            return layers.IndexOf(name);
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>Host side: registers a prefab under its path; a prefab is an asset and never runs.</summary>
        public static GameObject Add(string path, GameObject prefab)
        {
            foreach (GameObject go in Engine.Tree(prefab)) { go.asset = true; Engine.objects.Remove(go); }
            prefabs[path] = prefab;
            return prefab;
        }

        public static Object Load(string path) { GameObject go; return prefabs.TryGetValue(path, out go) ? go : null; }
        /// <summary>
        /// Only logs, unlike Unity, which unloads assets that are no longer referenced and returns
        /// an operation to wait on.
        /// </summary>
        public static void UnloadUnusedAssets() { Debug.Log("Resources.UnloadUnusedAssets"); }
    }

    public static class Application
    {
        internal static bool quit;
        public static string loadedLevelName;
        public static bool isQuitting { get { return quit; } }

        /// <summary>Sends OnApplicationQuit to every active behaviour.</summary>
        public static void Quit()
        {
            quit = true;
            foreach (GameObject go in new List<GameObject>(Engine.objects))
                go.SendMessage("OnApplicationQuit");
        }

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void LoadLevel(string name) { loadedLevelName = Engine.pendingLevel = name; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame { }

    public class Animation : Behaviour
    {
        public string clip;
        public void Play(string name) { clip = name; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying;
        public void Play() { isPlaying = clip != null; Debug.Log("audio: play " + (clip != null ? clip.name : "nothing")); }
        public AudioClip lastOneShot;
        public void PlayOneShot(AudioClip sound, float volume) { lastOneShot = sound; }
    }

    public class Material { public Color color = Color.white; }

    public class Renderer : Component
    {
        Material own;
        /// <summary>Each renderer gets its own material on first use.</summary>
        public Material material { get { return own ?? (own = new Material()); } }
    }
}
