// Stand-in for the Unity engine's value types and services: vectors, time, log, PlayerPrefs, input,
// GUILayout, camera, resources, canvas, the keyboard, and the phone and band behind AndroidJavaObject.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public override string ToString() { return string.Format("({0}, {1})", x, y); }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return string.Format("({0}, {1}, {2})", x, y, z); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Min(float a, float b) { return Math.Min(a, b); }
        public static int Max(int a, int b) { return Math.Max(a, b); }
        public static float Round(float f) { return (float)Math.Round(f); }
        public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
    }

    public static class Time
    {
        /// <summary>
        /// Set by the host, while Unity's time and deltaTime are read-only and advanced by the
        /// engine.
        /// </summary>
        public static float time;
        public static float deltaTime;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        static LogCallback callback;

        public static void RegisterLogCallback(LogCallback handler)
        {
            callback = handler;
        }

        internal static void Write(string message, string stackTrace, LogType type)
        {
            callback?.Invoke(message, stackTrace, type);
            Engine.LogSink?.Invoke(message);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Write(message == null ? "Null" : message.ToString(), "", LogType.Log);
        }

        public static void LogException(Exception exception)
        {
            Application.Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace, LogType.Exception);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and lost at exit, while Unity saves PlayerPrefs to disk.
        /// </summary>
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public class GUILayoutOption { }

    public static class GUILayout
    {
        /// <summary>What the labels show this frame, for the host to print.</summary>
        public static readonly List<string> Shown = new List<string>();

        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void Label(string text, params GUILayoutOption[] options) { Shown.Add(text); }
        public static void EndScrollView() { }
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        /// <summary>Set by the host for the frame in which the button goes down.</summary>
        public static bool pressed;
        /// <summary>
        /// Ignores the button index, unlike Unity, which tracks each button apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return pressed; }
    }

    public enum KeyCode { None = 0 }

    public static class Screen
    {
        public static int width = 1080;
        public static int height = 1920;
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // The camera is always treated as orthographic and unrotated, unlike Unity. At size 5
            // a pixel is 10/1920 units, so pixel (1080, 960) lands 2.8125 units right of the
            // camera.
            float unit = 2 * orthographicSize / Screen.height;
            return transform.position + new Vector3((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, position.z);
        }
    }

    public class Canvas : Behaviour { }

    public class Material : Object { }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    public class AnimationCurve
    {
        public Keyframe[] keys;
        public int length { get { return keys.Length; } }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            return new AnimationCurve { keys = new[] { new Keyframe(timeStart, valueStart), new Keyframe(timeEnd, valueEnd) } };
        }

        public float Evaluate(float time)
        {
            // Only the first and last keys count, joined by a straight line, while Unity uses all
            // keys and their tangents.
            Keyframe a = keys[0], b = keys[keys.Length - 1];
            float t = b.time == a.time ? 1 : Mathf.Clamp((time - a.time) / (b.time - a.time), 0, 1);
            return a.value + (b.value - a.value) * t;
        }
    }

    public static class Resources
    {
        /// <summary>The folder that holds what Resources.Load reads: src/Resources, copied beside the program.</summary>
        public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(Root, path + ".png");
            Texture2D texture = File.Exists(file) ? Texture2D.Decode(File.ReadAllBytes(file)) : null;
            // Only .png files loaded as Sprite work here; other types give null, unlike Unity.
            if (texture == null || typeof(T) != typeof(Sprite))
            {
                return null;
            }
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
            sprite.name = Path.GetFileName(path);
            return (T)(Object)sprite;
        }
    }

    public enum TouchScreenKeyboardType { Default = 0 }

    public class TouchScreenKeyboard
    {
        public static bool visible;
        public string text;

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline)
        {
            visible = true;
            return new TouchScreenKeyboard { text = text };
        }
    }

    public static class AndroidJNIHelper
    {
        public static bool debug;
    }

    /// <summary>The phone and band: a call is logged, nothing answers in the band's place.</summary>
    public class AndroidJavaObject : IDisposable
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            // Gives a new object named after the field, not the field's value as in Unity, so a T
            // other than AndroidJavaObject or its bases fails the cast.
            return (T)(object)new AndroidJavaObject(fieldName);
        }

        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[band] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
