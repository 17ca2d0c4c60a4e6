// Stand-in for the Unity engine's services: Time, Input, Debug, Application, Screen, yield instructions,
// SceneManager and the Android device (AndroidJavaClass/AndroidJavaObject), whose calls are only logged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        static double s_real;
        /// <summary>Simulated too; as on a device, each read finds a little more time passed (10 µs).</summary>
        public static float realtimeSinceStartup { get { s_real += 1e-5; return (float)s_real; } internal set { s_real = value; } }
    }

    public enum KeyCode { Escape = 27, A = 97 }

    public static class Input
    {
        internal static bool mouse;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static void Reset() { mouse = false; keysDown.Clear(); }
        internal static void EndFrame() { keysDown.Clear(); }
        public static bool GetMouseButton(int button) { return button == 0 && mouse; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Debug
    {
        /// <summary>Exceptions logged since the start, so that a run can tell it went clean.</summary>
        public static int ExceptionCount { get; set; }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogFormat(string format, params object[] args) { Console.WriteLine(format, args); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void LogErrorFormat(string format, params object[] args) { LogError(string.Format(format, args)); }
        public static void LogException(Exception e) { ExceptionCount++; Console.WriteLine("Exception: " + e); }
    }

    public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        /// <summary>
        /// Always Android in this stub, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "userdata");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
        public static void Quit() { Player.Quit(); }
        /// <summary>
        /// Only prints the address; Unity hands it to the system to open.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[open url] " + url); }
        public static void CaptureScreenshot(string file)
        {
            Texture2D tex = new Texture2D(Screen.width, Screen.height);
            File.WriteAllBytes(Path.Combine(persistentDataPath, file), tex.EncodeToPNG());
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        public static Resolution currentResolution { get { return new Resolution { width = width, height = height }; } }
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds, until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    /// <summary>
    /// Always done in this stub; in Unity isDone stays false until the operation has finished.
    /// </summary>
    public class AsyncOperation : YieldInstruction { public bool isDone { get { return true; } } }
    public class ResourceRequest : AsyncOperation { public Object asset { get; internal set; } }

    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; Log("new", args); }
        protected void Log(string method, object[] args)
        {
            Console.WriteLine("[android] {0}.{1}({2})", className, method, string.Join(", ", (args ?? new object[0]).Select(a => a is Array arr ? string.Join(", ", arr.Cast<object>()) : a)));
        }
        static T Answer<T>() { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject("java.lang.Object") : default(T); }
        public void Call(string method, params object[] args) { Log(method, args); }
        public T CallStatic<T>(string method, params object[] args) { Log(method, args); return Answer<T>(); }
        public T GetStatic<T>(string field) { Log("get " + field, null); return Answer<T>(); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Player.LoadScene(sceneName); }
    }
}

namespace UnityEngine.Networking { }
namespace UnityEngine.SocialPlatforms.Impl { }
