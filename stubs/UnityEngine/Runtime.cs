// Stand-in for the Unity engine: Time, Input, PlayerPrefs, Application, Resources, coroutine yields,
// Debug and SystemInfo. Time and Input are driven by EngineDriver's frames, not by the clock.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static int frameCount { get; internal set; }

    }

    public enum KeyCode
    {
        Escape = 27,
        Keypad1 = 257,
        Keypad2 = 258,
        Keypad3 = 259,
        Keypad4 = 260,
        Keypad5 = 261,
        Keypad6 = 262
    }

    // Input as the host sets it for one frame (keys pressed, the finger's position and state).
    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static bool mouseHeld;
        internal static bool mouseDown;
        internal static bool mouseUp;

        public static Vector3 mousePosition { get; internal set; }

        // the phone's tilt: x from -1 (left) to 1 (right)
        public static Vector3 acceleration;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// Only button 0 is ever reported in this stub, so buttons 1 and 2 always read false,
        /// unlike Unity, which also tracks the right and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed && held.Add(key))
                down.Add(key);
            else if (!pressed)
                held.Remove(key);
        }

        public static void SetMouse(Vector3 position, bool pressed)
        {
            mousePosition = position;
            if (pressed && !mouseHeld)
                mouseDown = true;
            if (!pressed && mouseHeld)
                mouseUp = true;
            mouseHeld = pressed;
        }

        internal static void EndFrame()
        {
            down.Clear();
            mouseDown = false;
            mouseUp = false;
        }
    }

    // Kept in memory; written to EngineDriver.prefsFile on Save where the host names one.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> values = new Dictionary<string, string>();

        public static void SetInt(string key, int value) { values[key] = value.ToString(); }
        public static void SetString(string key, string value) { values[key] = value ?? string.Empty; }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            int i;
            return values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string v;
            return values.TryGetValue(key, out v) ? v : defaultValue;
        }

        public static void DeleteAll() { values.Clear(); }

        public static void Save()
        {
            if (!string.IsNullOrEmpty(EngineDriver.prefsFile))
                File.WriteAllText(EngineDriver.prefsFile, JsonSerializer.Serialize(values));
        }

        internal static void Load(string file)
        {
            string text = File.Exists(file) ? File.ReadAllText(file) : string.Empty;
            values = text.Length > 0 ? JsonSerializer.Deserialize<Dictionary<string, string>>(text) : new Dictionary<string, string>();
        }
    }

    public static class Application
    {
        public static bool isQuitting { get; internal set; }

        public static void LoadLevel(string name)
        {
            EngineDriver.LoadLevelAsync(name).allowSceneActivation = true;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return EngineDriver.LoadLevelAsync(name);
        }

        public static void Quit()
        {
            EngineDriver.Quit();
        }
    }

    public class AsyncOperation
    {
        internal string sceneName;
        public bool allowSceneActivation = true;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal readonly Stack<System.Collections.IEnumerator> stack = new Stack<System.Collections.IEnumerator>();
        internal object waitingOn;
        internal float resumeAt;
        internal int resumeFrame;
        internal bool done;
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    // Loads what the host registered as a prefab, or a TextAsset from the game's Assets/Resources/NAME.txt.
    public static class Resources
    {
        public static Object Load(string path)
        {
            return (Object)EngineDriver.LoadPrefab(path) ?? LoadText(path);
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(TextAsset))
                return LoadText(path);
            Object o = Load(path);
            return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        static TextAsset LoadText(string path)
        {
            // Only NAME.txt is looked for here, unlike Unity, which also loads .json, .xml, .bytes
            // and other text files from Resources as a TextAsset.
            string file = System.IO.Path.Combine(EngineDriver.resourcesFolder, path + ".txt");
            if (!File.Exists(file))
                return null;
            return new TextAsset { name = path, text = File.ReadAllText(file) };
        }
    }

    public static class Debug
    {
        public static readonly List<string> logs = new List<string>();
        public static readonly List<string> errors = new List<string>();
        public static bool echo;

        public static void Log(object message)
        {
            logs.Add(message + string.Empty);
            // A Log message reaches the console only when echo is set, unlike Unity, which always
            // writes it to the player log.
            if (echo)
                Console.Error.WriteLine(message);
        }

        public static void LogError(object message)
        {
            errors.Add(message + string.Empty);
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            LogError(exception);
        }
    }

    // The stand-in phone: a four-core device with a fixed id.
    public static class SystemInfo
    {
        /// <summary>
        /// Both values are fixed here, unlike Unity, which reports the running device's own
        /// identifier and core count.
        /// </summary>
        public static string deviceUniqueIdentifier = "stand-in-device-0001";
        public static int processorCount = 4;
    }

    // The phone's vibrator: says so in the game's log and counts the calls.
    public static class Handheld
    {
        public static int vibrations;

        public static void Vibrate()
        {
            vibrations++;
            Debug.Log("Handheld.Vibrate");
        }
    }
}
