// Stand-in for the engine's services: Input, Time, Screen, Debug, PlayerPrefs (kept in a file),
// Application, Resources, WWW (file: and http:// for real), Social, and the Android activity
// (AndroidJavaClass / AndroidJavaObject), which only records and prints each call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public enum KeyCode { None, Escape }

    /// <summary>Each event is true in the one frame in which it happens.</summary>
    public static class Input
    {
        internal static bool down, up, held, downNext, upNext;
        internal static KeyCode key, keyNext;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetKeyDown(KeyCode k) => k != KeyCode.None && key == k;

        internal static void BeginFrame()
        {
            down = downNext; up = upNext; key = keyNext;
            downNext = upNext = false;
            keyNext = KeyCode.None;
        }
        internal static void Clear()
        {
            down = up = held = downNext = upNext = false;
            key = keyNext = KeyCode.None;
            mousePosition = Vector3.zero;
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        internal static float realTime;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    /// <summary>A line each on standard output.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>False: the stand-in plays the device's part, so every native call is made.</summary>
        public static bool isEditor => false;
        public static string persistentDataPath { get; internal set; } = "data";
        internal static bool quit;
        public static void Quit() { quit = true; }
    }

    public static class Resources
    {
        /// <summary>The prefab that the host registered under that path, else null.</summary>
        public static Object Load(string path) => Scene.prefabs.TryGetValue(path, out var go) ? go : null;
    }

    /// <summary>Kept in a file in the data folder and read at start; each change is written at once,
    /// as the player writes them when the game closes, so values outlast a restart.</summary>
    public static class PlayerPrefs
    {
        sealed class Stored
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }
        static Stored values = new Stored();
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        internal static void Load() =>
            values = File.Exists(FilePath) ? JsonSerializer.Deserialize<Stored>(File.ReadAllText(FilePath)) : new Stored();

        public static bool HasKey(string key) => values.Ints.ContainsKey(key) || values.Strings.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.Ints.TryGetValue(key, out var v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.Strings.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) { values.Strings.Remove(key); values.Ints[key] = value; Save(); }
        public static void SetString(string key, string value) { values.Ints.Remove(key); values.Strings[key] = value; Save(); }
        public static void DeleteKey(string key) { values.Ints.Remove(key); values.Strings.Remove(key); Save(); }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(values));
        }
    }

    /// <summary>A file: URL reads the local file, any other is fetched; done when constructed.</summary>
    public sealed class WWW
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
        public byte[] bytes { get; }
        /// <summary>Null on success, else why it failed.</summary>
        public string error { get; }
        public bool isDone => true;

        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("file:"))
                    bytes = File.ReadAllBytes(url.Substring(url.StartsWith("file://") ? 7 : 5));
                else
                {
                    using var response = http.GetAsync(url).GetAwaiter().GetResult();
                    if (response.IsSuccessStatusCode) bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e) { error = e.Message; }
        }

        public string text => bytes == null ? "" : Encoding.UTF8.GetString(bytes);
        public Texture2D texture { get { var t = new Texture2D(1, 1); LoadImageIntoTexture(t); return t; } }
        public void LoadImageIntoTexture(Texture2D tex) { if (bytes != null) tex.LoadImage(bytes); }
    }

    /// <summary>The device's activity: each call is recorded and printed as one line.</summary>
    public class AndroidJavaObject : IDisposable
    {
        internal static readonly List<string> calls = new List<string>();

        public void Call(string methodName, params object[] args)
        {
            var call = string.Join(" ", new[] { methodName }.Concat(args.Select(a => a?.ToString()).Where(a => !string.IsNullOrEmpty(a))));
            calls.Add(call);
            Console.WriteLine("activity: " + call);
        }
        public void Dispose() { }
    }

    public sealed class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }

    public static class Social
    {
        public static SocialPlatforms.ISocialPlatform Active { get; set; }
        public static SocialPlatforms.ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
    }

    namespace SocialPlatforms
    {
        public interface ILocalUser
        {
            void Authenticate(Action<bool> callback);
            bool authenticated { get; }
            string userName { get; }
            Texture2D image { get; }
        }

        public interface ISocialPlatform
        {
            ILocalUser localUser { get; }
            void ReportScore(long score, string board, Action<bool> callback);
        }
    }
}
