// Stand-in for the Unity engine's services and components that the scripts use (UnityEngine):
// input, time, random numbers, screen, saved preferences, resources, audio, animation, particles,
// 2D colliders and the camera. Sound, pictures and the screen are not rendered: what they would
// show or play goes to Engine.Log, and the components keep their state for the host to show.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Return, Escape, UpArrow, DownArrow, RightArrow, LeftArrow }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static bool anyKey => held.Count > 0;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetButtonDown(string buttonName) =>
            GetKeyDown(buttonName == "Submit" ? KeyCode.Return : buttonName == "Cancel" ? KeyCode.Escape : KeyCode.None);
    }

    public static class Time
    {
        public static float deltaTime => 0.02f;
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>The maximum is excluded.</summary>
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : random.Next(minInclusive, maxExclusive);
        /// <summary>The maximum is included.</summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)(random.Next(0, 1 << 24) / (double)((1 << 24) - 1)) * (maxInclusive - minInclusive);
    }

    public static class Screen
    {
        static bool full;
        public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
        {
            full = fullscreen;
            Engine.Write("resolution " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
        }
        public static bool fullScreen
        {
            get => full;
            set { full = value; Engine.Write("fullscreen " + (value ? "on" : "off")); }
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount = 1;
    }

    public static class Application
    {
        public static int targetFrameRate = -1;
        public static void Quit() => Engine.Write("quit");
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
    }

    /// <summary>Kept on disk, as Unity keeps them: a plain key=value file in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, string> Read() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Read().TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;

        public static void SetInt(string key, int value)
        {
            var all = Read();
            all[key] = value.ToString();
            File.WriteAllLines(FileName, all.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        /// <summary>The asset of that name; art that is missing loads as a blank texture.</summary>
        public static Object Load(string path) =>
            Engine.Assets.TryGetValue(path, out var asset) ? asset : new Texture2D(1, 1) { name = path };
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { name = texture.name };
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Engine.Write("music " + clip?.name); }
        public void Stop() { isPlaying = false; Engine.Write("music stopped"); }
        public void PlayOneShot(AudioClip clip) => Engine.Write("sound " + clip?.name);
    }

    public class Animator : Behaviour
    {
        /// <summary>The state last played (the stand-in keeps it for the host to show).</summary>
        public string state;
        public void Play(string stateName) => state = stateName;
    }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool loop = true;
        double started;
        bool stopped;
        internal override void Created() { started = Engine.Now; stopped = false; }
        public void Stop(bool withChildren = true) => stopped = true;
        public bool IsAlive(bool withChildren = true) => !stopped && (loop || Engine.Now - started < duration);
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector2 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x + offset.x - b.x - other.offset.x) < (size.x + other.size.x) / 2
                && Math.Abs(a.y + offset.y - b.y - other.offset.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Camera : Behaviour
    {
        static Camera camera;
        public float orthographicSize = 5f;
        public static Camera main => camera ?? (camera = Engine.Prefab("Main Camera").AddComponent<Camera>());
    }

    public static class RectTransformUtility
    {
        /// <summary>An orthographic camera at the origin onto a 1280x720 screen.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            float pixels = 360f / cam.orthographicSize;
            return new Vector2(640 + worldPoint.x * pixels, 360 + worldPoint.y * pixels);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        float max = 1f, current;
        public float maxValue { get => max; set { max = value; this.value = current; } }
        /// <summary>Kept within 0 and maxValue.</summary>
        public float value { get => current; set => current = Math.Clamp(value, 0f, Math.Max(0f, max)); }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Battle.cs names this namespace but uses nothing in it.</summary>
    public class EventSystem : Behaviour { }
}
