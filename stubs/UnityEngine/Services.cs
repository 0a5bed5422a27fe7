// Stand-in for the Unity engine's services: Time on the stand-in's clock, Debug to standard
// output, PlayerPrefs saved to a file, Application, a fixed-size Screen, Input with no key down,
// SceneManager (records and prints the scene asked for: no scene data exists here), Resources
// (nothing is shipped), AudioSource play state and a Camera that draws nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        static float sDeltaTime, sFixedAccumulator;
        static bool sInFixedStep;
        public static float time { get; private set; }
        /// <summary>The frame's scaled time, or the fixed step inside FixedUpdate.</summary>
        public static float deltaTime { get { return sInFixedStep ? fixedDeltaTime : sDeltaTime; } }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Step(float dt)
        {
            unscaledDeltaTime = dt;
            sDeltaTime = dt * timeScale;
            time += sDeltaTime;
            sFixedAccumulator += sDeltaTime;
            realtimeSinceStartup += dt;
        }
        /// <summary>True while another fixed step of game time has passed since the last one.</summary>
        internal static bool TakeFixedStep()
        {
            if (sFixedAccumulator + 1e-6f < fixedDeltaTime) return false;
            sFixedAccumulator -= fixedDeltaTime;
            sInFixedStep = true;
            return true;
        }
        internal static void EndFixedSteps() { sInFixedStep = false; }

        internal static void Reset()
        {
            time = sDeltaTime = sFixedAccumulator = unscaledDeltaTime = realtimeSinceStartup = 0f;
            sInFixedStep = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    /// <summary>Key-value settings kept in memory and written, on Save, to a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> sValues;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (sValues != null) return sValues;
                sValues = new Dictionary<string, object>();
                if (!File.Exists(FilePath)) return sValues;
                foreach (string line in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    string[] parts = line.Split('\t');
                    if (parts.Length != 3) continue;
                    string key = Unescape(parts[1]), value = Unescape(parts[2]);
                    if (parts[0] == "i") sValues[key] = int.Parse(value);
                    else sValues[key] = value;
                }
                return sValues;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? string.Empty; }
        public static void DeleteAll() { Values.Clear(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, object> e in Values)
            {
                string kind = e.Value is int ? "i" : "s";
                string text = e.Value.ToString();
                sb.Append(kind).Append('\t').Append(Escape(e.Key)).Append('\t').Append(Escape(text)).Append('\n');
            }
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }

        internal static void Reload() { sValues = null; }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }

    public static class Application
    {
        /// <summary>The folder named by UNITY_STANDIN_DATA, else one under the system's temporary folder.</summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("UNITY_STANDIN_DATA");
                return string.IsNullOrEmpty(dir) ? Path.Combine(Path.GetTempPath(), "unity-standin-data") : dir;
            }
        }
        public static bool isPlaying { get { return true; } }
    }

    /// <summary>A fixed 1920x1080 screen.</summary>
    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>No key or touch ever comes in here.</summary>
    public static class Input
    {
        public static bool GetKeyUp(KeyCode key) { return false; }
    }

    /// <summary>Nothing is shipped: a prefab is not found (null), a clip or texture is a blank placeholder.</summary>
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type type)
        {
            if (type == typeof(AudioClip)) return new AudioClip { name = Path.GetFileName(path) };
            if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = Path.GetFileName(path) };
            return null;
        }
    }

    /// <summary>A blank placeholder clip, one second of silence.</summary>
    public class AudioClip : Object
    {
        public float length { get { return 1f; } }
    }

    public enum AudioRolloffMode { Logarithmic, Linear }

    /// <summary>Play state only, on the real-time clock: a clip plays for its length unless it loops.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1f;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode;
        bool mPlaying, mPaused;
        float mStart, mPausedAt;

        public bool isPlaying
        {
            get
            {
                if (!mPlaying || mPaused) return false;
                float now = Time.realtimeSinceStartup;
                return loop || clip == null ? mPlaying : now < mStart + clip.length;
            }
        }
        public void Play() { PlayDelayed(0f); }
        public void PlayDelayed(float delay) { mPlaying = true; mPaused = false; mStart = Time.realtimeSinceStartup + delay; }
        public void Stop() { mPlaying = false; mPaused = false; }
        public void Pause() { if (isPlaying) { mPaused = true; mPausedAt = Time.realtimeSinceStartup; } }
        public void UnPause() { if (mPaused) { mPaused = false; mStart += Time.realtimeSinceStartup - mPausedAt; } }
        public void PlayOneShot(AudioClip oneShot, float volumeScale = 1f) { }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>()) if (c.tag == "MainCamera") return c;
                return null;
            }
        }
        public Color backgroundColor;
        public Rect rect = new Rect(0, 0, 1, 1);
        public float depth;
        public float nearClipPlane = -10f;
        public float farClipPlane = 10f;
        /// <summary>The screen point as a ray from the camera, straight ahead.</summary>
        public Ray ScreenPointToRay(Vector3 pos) { return new Ray(new Vector3(pos.x, pos.y, transform.position.z), Vector3.forward); }
        public Vector3 WorldToScreenPoint(Vector3 pos) { return pos; }
        public Vector3 ScreenToWorldPoint(Vector3 pos) { return pos; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Records and prints the scene asked for; at the end of the frame the scene's objects go, but those kept with DontDestroyOnLoad.</summary>
        public static void LoadScene(string sceneName) { UnityStandIn.RequestScene(sceneName); }
    }
}

namespace UnityEngine.UI { public class Image : Behaviour { } }
// Namespaces the game imports; a namespace is seen from another assembly through a type in it.
namespace UnityEngine.Rendering { sealed class NamespaceMarker { } }
namespace UnityEngine.SocialPlatforms { sealed class NamespaceMarker { } }
