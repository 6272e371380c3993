// Stand-in for the rest of the UnityEngine surface the scripts call: PlayerPrefs (in memory),
// Time, Input (driven by the Host's calls), Screen, Application, Debug, Resources (files next to
// the game assembly), assets (TextAsset, Sprite, Mesh, AudioClip), WWW and a few components.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum KeyCode { Escape }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, OSXPlayer }

    public enum SystemLanguage { English }

    public enum TouchPhase { Began, Moved, Ended, Canceled }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) { return values.ContainsKey(key); }
        /// <summary>A null key deletes nothing, as in the engine (its string arguments may be null).</summary>
        public static void DeleteKey(string key) { if (key != null) values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void Save() { }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0) { return values.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
    }

    public static class Time
    {
        public static float time { get { return (float)Host.time; } }
        public static float deltaTime { get { return Host.FrameTime; } }
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>The mouse as the Host's Press/Release calls leave it; a held button is also one touch.</summary>
    public static class Input
    {
        public static Vector3 mousePosition { get { return Host.mousePosition; } }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && Host.mouseUp; }
        public static bool GetKeyDown(KeyCode key) { return Host.keysDown.Contains(key); }
        public static int touchCount { get { return Host.mouseHeld || Host.mouseUp ? 1 : 0; } }

        public static Touch GetTouch(int index)
        {
            var phase = Host.mouseDown ? TouchPhase.Began : Host.mouseUp ? TouchPhase.Ended : TouchPhase.Moved;
            return new Touch { phase = phase };
        }
    }

    /// <summary>1080 x 1920 at 480 dpi, unless the host sets another screen.</summary>
    public static class Screen
    {
        public static int width { get; set; }
        public static int height { get; set; }
        public static float dpi { get; set; }

        static Screen() { Reset(); }

        internal static void Reset()
        {
            width = 1080;
            height = 1920;
            dpi = 480;
        }
    }

    /// <summary>A desktop player; OpenURL and Quit are recorded for inspection.</summary>
    public static class Application
    {
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitCalled;
        private static string persistent;

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>A fresh folder per reset; the host may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistent == null)
                {
                    persistent = Path.Combine(Path.GetTempPath(), "game-data-" + Guid.NewGuid().ToString("N"));
                    Directory.CreateDirectory(persistent);
                }
                return persistent;
            }
            set { persistent = value; }
        }

        public static void OpenURL(string url) { OpenedUrls.Add(url); }

        public static void Quit() { QuitCalled = true; }

        /// <summary>Forgets the recorded calls and removes the folder it made.</summary>
        internal static void Reset()
        {
            OpenedUrls.Clear();
            QuitCalled = false;
            if (persistent != null && Path.GetFileName(persistent).StartsWith("game-data-") && Directory.Exists(persistent))
            {
                Directory.Delete(persistent, true);
            }
            persistent = null;
        }
    }

    /// <summary>Nothing is printed; the messages are kept for inspection.</summary>
    public static class Debug
    {
        public static readonly List<string> Messages = new List<string>();

        public static void Log(object message) { Messages.Add(message?.ToString()); }
        public static void LogWarning(object message) { Log(message); }
        public static void LogError(object message) { Log(message); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    /// <summary>The art is missing: a blank sprite that carries its path as its name.</summary>
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Mesh : Object
    {
        internal readonly List<UI.UIVertex> vertices = new List<UI.UIVertex>();
        internal readonly List<int> triangles = new List<int>();
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        /// <summary>Resources/&lt;path&gt;.txt next to the game assembly, as a TextAsset.</summary>
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            if (typeof(T) == typeof(Sprite))
            {
                if (!sprites.TryGetValue(path, out var s)) sprites[path] = s = new Sprite { name = path };
                return (T)(Object)s;
            }
            if (typeof(T) == typeof(GameObject)) return (T)(Object)Host.Prefab(path);
            return Load(path) as T;
        }
    }

    /// <summary>Reads a local file given as a path or file:// URL; the engine's download is not needed.</summary>
    public class WWW
    {
        public WWW(string url)
        {
            bytes = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
        }

        public bool isDone { get { return true; } }
        public byte[] bytes { get; private set; }

        public static string EscapeURL(string s) { return System.Net.WebUtility.UrlEncode(s); }
    }

    public class Camera : Behaviour
    {
        private static Camera main_;

        public static Camera main { get { return main_ ?? (main_ = new Camera()); } }

        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    /// <summary>Sounds are not played; each PlayOneShot is counted.</summary>
    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> Played = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) { Played.Add(clip); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true;
    }
}
