// Stand-in for the Unity engine: Time, Screen, Input, Camera, Application, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        public static float unscaledDeltaTime { get { return deltaTime; } }

        internal static void Advance(float step)
        {
            deltaTime = step;
            time += step;
        }

        internal static void Reset()
        {
            deltaTime = 0;
            time = 0;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, writable fields here, while in Unity Screen.width and height are
        /// read-only and give the real display size.
        /// </summary>
        public static int width = 720;
        public static int height = 1280;
    }

    public enum KeyCode { None, Escape }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    // The pointer is a mouse that the host moves; there is no touch screen (touchCount is 0).
    public static class Input
    {
        private static bool s_Held, s_Down, s_Up;
        private static Vector3 s_Mouse, s_LastMouse;
        private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

        public static bool touchSupported { get { return false; } }
        public static bool stylusTouchSupported { get { return false; } }
        public static bool multiTouchEnabled = false;
        public static bool simulateMouseWithTouches = true;
        public static int touchCount { get { return 0; } }
        public static Vector3 mousePosition { get { return s_Mouse; } }

        /// <summary>
        /// Any index gives an empty Touch here, while Unity throws for an index at or beyond
        /// touchCount.
        /// </summary>
        public static Touch GetTouch(int index) { return new Touch(); }
        /// <summary>
        /// Only the left button (0) ever reports here, while Unity also reports the right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
        public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

        public static float GetAxis(string axisName)
        {
            // Every other axis name reads 0 here, while Unity reads the configured input or throws
            // for an axis that is not set up.
            if (axisName == "Mouse X") return (s_Mouse.x - s_LastMouse.x) * 0.1f;
            if (axisName == "Mouse Y") return (s_Mouse.y - s_LastMouse.y) * 0.1f;
            return 0f;
        }

        internal static void SetPointer(Vector3 position, bool held)
        {
            s_Mouse = position;
            if (held && !s_Held) s_Down = true;
            if (!held && s_Held) s_Up = true;
            s_Held = held;
        }

        internal static void PressKey(KeyCode key) { s_KeysDown.Add(key); }

        internal static void EndFrame()
        {
            s_Down = false;
            s_Up = false;
            s_KeysDown.Clear();
            s_LastMouse = s_Mouse;
        }

        internal static void Reset()
        {
            EndFrame();
            s_Held = false;
            s_Mouse = Vector3.zero;
            s_LastMouse = Vector3.zero;
        }
    }

    // One orthographic camera at the origin: 2 * orthographicSize world units span the screen's height.
    public class Camera : Behaviour
    {
        private static Camera s_Main;

        public float orthographicSize = 5f;

        /// <summary>
        /// A camera is created on first use, so this is never null here, while Unity returns null
        /// when no camera is tagged MainCamera.
        /// </summary>
        public static Camera main { get { return s_Main ?? (s_Main = new Camera()); } }

        public float worldPerPixel { get { return 2f * orthographicSize / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float k = worldPerPixel;
            return new Vector3((p.x - Screen.width / 2f) * k, (p.y - Screen.height / 2f) * k, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            float k = worldPerPixel;
            return new Vector3(p.x / k + Screen.width / 2f, p.y / k + Screen.height / 2f, p.z);
        }
    }

    public enum LogType { Error, Warning, Log }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static bool isPlaying { get { return true; } }

        // PERSISTENT_DATA_PATH when it is set, else a folder of the user's.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "RubbishSort");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        // Sends OnApplicationQuit to every behaviour; the host then ends.
        public static void Quit() { Engine.Quit(); }

        internal static void Log(string message, LogType type)
        {
            // The stack trace passed on is always empty here, while Unity passes the message's
            // stack trace.
            logMessageReceived?.Invoke(message, "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Write("", message, LogType.Log); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogWarning(object message) { Write("Warning: ", message, LogType.Warning); }
        public static void LogError(object message) { Write("Error: ", message, LogType.Error); }

        private static void Write(string prefix, object message, LogType type)
        {
            string text = message == null ? "Null" : message.ToString();
            Console.Error.WriteLine(prefix + text);
            Application.Log(text, type);
        }
    }

    // Kept in a file in persistentDataPath, written on every change.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> s_Values;
        private static string s_File;

        private static Dictionary<string, string> Values()
        {
            string file = Path.Combine(Application.persistentDataPath, "playerprefs.json");
            if (file != s_File || s_Values == null)
            {
                s_File = file;
                s_Values = File.Exists(file)
                    ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) ?? new Dictionary<string, string>()
                    : new Dictionary<string, string>();
            }
            return s_Values;
        }

        private static void Set(string key, string value)
        {
            Values()[key] = value;
            Save();
        }

        public static void Save() { File.WriteAllText(s_File, JsonConvert.SerializeObject(Values())); }

        public static bool HasKey(string key) { return Values().ContainsKey(key); }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string v;
            int i;
            return Values().TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue;
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }

    }
}
