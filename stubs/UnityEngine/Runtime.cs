// Stand-in for the Unity engine (UnityEngine): time, input, logging, application, screen,
// PlayerPrefs (kept in a file in persistentDataPath), physics with no colliders, immediate-mode GUI,
// scene loading, WWW and the attributes the scripts carry.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    public enum KeyCode { None = 0, Escape = 27, A = 97, C = 99, F = 102, G = 103, H = 104, Q = 113, S = 115, V = 118 }

    public enum FullScreenMovieControlMode { CancelOnInput = 2 }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>
        /// Always the origin in this stub, unlike Unity, which reports the pointer's current
        /// position in pixels.
        /// </summary>
        public static Vector3 mousePosition { get { return Vector3.zero; } }

        /// <summary>True in the frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }

        internal static void Press(KeyCode key) { down.Add(key); }
        internal static void Clear() { down.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static string dataPath { get; internal set; } = ".";
        public static string persistentDataPath { get; internal set; } = ".";

        public static void LoadLevel(string name) { Engine.RequestScene(name, null); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here, whereas Unity reports the real size of the window or display.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs the path and reports success, whereas Unity plays the movie full screen on
        /// handheld devices.
        /// </summary>
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Debug.Log("Movie: " + path);
            return true;
        }
    }

    /// <summary>A device stand-in: it prints the Java calls it is asked for.</summary>
    public class AndroidJavaObject : IDisposable
    {
        protected readonly string javaName;

        public AndroidJavaObject(string javaName) { this.javaName = javaName; }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            Debug.Log("Java: " + javaName + "." + fieldName);
            return typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(fieldName) : default(FieldType);
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("Java: " + javaName + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { Debug.Log("Java: " + javaName + " released"); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values = new Dictionary<string, string>();

        private static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        internal static void Load()
        {
            values = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(FilePath))
                : new Dictionary<string, string>();
        }

        private static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(values)); }

        public static bool HasKey(string key) { return values.ContainsKey(key); }

        public static int GetInt(string key) { return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : 0; }

        public static string GetString(string key) { return values.TryGetValue(key, out string v) ? v : string.Empty; }

        /// <summary>
        /// Every change rewrites the whole file at once, whereas Unity keeps changes in memory
        /// until PlayerPrefs.Save or a normal quit.
        /// </summary>
        public static void SetString(string key, string value) { values[key] = value; Save(); }

        public static void DeleteAll() { values.Clear(); Save(); }
    }

    public static class Physics
    {
        /// <summary>The scene has no colliders to hit.</summary>
        public static bool Raycast(Ray ray, float maxDistance, int layerMask) { return false; }

        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask) { return new RaycastHit[0]; }
    }

    /// <summary>Immediate-mode GUI: a button returns true in the frame after the host pressed the
    /// button with its text; a text field returns what the host typed into it.</summary>
    public static class GUI
    {
        private static string pressed;
        private static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        private static int fieldIndex;
        private static List<string> drawing = new List<string>();

        /// <summary>What OnGUI drew in the last frame: labels, "[button]" and "&lt;field&gt;".</summary>
        public static IReadOnlyList<string> LastFrame { get; private set; } = new List<string>();

        public static bool Button(Rect position, string text)
        {
            drawing.Add("[" + text + "]");
            if (pressed != text) return false;
            pressed = null;
            return true;
        }

        public static string TextField(Rect position, string text, int maxLength)
        {
            fieldIndex++;
            if (typed.TryGetValue(fieldIndex, out string value))
            {
                typed.Remove(fieldIndex);
                text = value.Length > maxLength ? value.Substring(0, maxLength) : value;
            }
            drawing.Add("<" + text + ">");
            return text;
        }

        public static void Label(Rect position, string text) { drawing.Add(text); }

        internal static void Press(string text) { pressed = text; }
        internal static void Type(int field, string text) { typed[field] = text; }

        internal static void BeginFrame()
        {
            fieldIndex = 0;
            drawing = new List<string>();
        }

        internal static void EndFrame()
        {
            LastFrame = drawing;
            pressed = null;
            typed.Clear();
        }

        internal static void Clear()
        {
            pressed = null;
            typed.Clear();
            LastFrame = new List<string>();
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; private set; }
        public float progress { get; private set; }

        internal void Complete()
        {
            progress = 1f;
            isDone = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Fetches a URL in the background: http(s) by GET, anything else as a local file.</summary>
    public class WWW : IDisposable
    {
        private static readonly HttpClient client = new HttpClient();
        private readonly Task<byte[]> fetch;

        public WWW(string url)
        {
            fetch = url.StartsWith("http://") || url.StartsWith("https://")
                ? client.GetByteArrayAsync(url)
                : Task.Run(() => File.ReadAllBytes(url.StartsWith("file://") ? url.Substring(7) : url));
        }

        public bool isDone { get { return fetch.IsCompleted; } }
        public string text { get { return System.Text.Encoding.UTF8.GetString(fetch.Result); } }

        // Unity's WWW frees its native request here; the background fetch holds nothing to free.
        public void Dispose() { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation();
            Engine.RequestScene(sceneName, operation);
            return operation;
        }
    }
}
