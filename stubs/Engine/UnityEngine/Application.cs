// Stand-in for the Unity engine's static services: Application (scene loads through EngineHost, the
// data folder), Time (the game clock: 1/60 s a frame), Screen, SystemInfo, Input, Caching, SleepTimeout
// and the Android bridge classes (plain: they reach no Java side).
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>
        /// Always Android here, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        public static bool isPlaying { get { return true; } }

        public static int targetFrameRate { get; set; } = -1;

        public static bool runInBackground { get; set; }

        // EngineHost.DataDir, created on first use.
        public static string persistentDataPath
        {
            get
            {
                string dir = EngineHost.DataDir;
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static AsyncOperation LoadLevelAsync(int index)
        {
            return EngineHost.QueueLoad(index, false);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(int index)
        {
            return EngineHost.QueueLoad(index, true);
        }

        public static void OpenURL(string url)
        {
            // Only logs here; Unity opens the URL.
            Debug.Log("Application.OpenURL: " + url);
        }

        public static void Quit()
        {
            // Only logs and the program runs on; Unity's Quit ends the player.
            Debug.Log("Application.Quit");
        }
    }

    public static class Time
    {
        private static readonly Stopwatch clock = Stopwatch.StartNew();

        /// <summary>
        /// Fixed 1/60 s frames, not elapsed time as in Unity; realtimeSinceStartup gives the real
        /// clock.
        /// </summary>
        public static float time { get { return EngineHost.FrameCount * EngineHost.FrameTime; } }

        public static float deltaTime { get { return EngineHost.FrameTime; } }

        public static int frameCount { get { return EngineHost.FrameCount; } }

        public static float realtimeSinceStartup { get { return (float)clock.Elapsed.TotalSeconds; } }
    }

    public static class Screen
    {
        // The game lays out for a 1136 x 640 landscape canvas.
        public static int width { get { return 1136; } }

        public static int height { get { return 640; } }

        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "0123456789abcdef0123456789abcdef"; } }

        public static string deviceModel { get { return "Stand-in Device"; } }

        public static string deviceName { get { return "stand-in"; } }

        public static string operatingSystem { get { return "Android OS 8.0.0 / API-26"; } }

        public static string processorType { get { return "ARMv7 VFPv3 NEON"; } }

        public static string graphicsDeviceVendor { get { return "Stand-in"; } }

        public static int graphicsMemorySize { get { return 1024; } }

        public static int systemMemorySize { get { return 2048; } }
    }

    // No pointer or keys here: taps come from a test or run calling the handlers directly.
    public static class Input
    {
        public static bool multiTouchEnabled { get; set; } = true;

        public static Vector3 mousePosition { get { return Vector3.zero; } }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static bool GetMouseButtonUp(int button) { return false; }

    }

    public static class Caching
    {
        public static bool CleanCache()
        {
            // Clears nothing and always returns true; Unity deletes cached asset bundles and
            // returns false while the cache is in use.
            return true;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        private readonly string javaClass;

        public AndroidJavaObject(string className, params object[] args)
        {
            javaClass = className;
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Plain<ReturnType>(methodName);
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Plain<FieldType>(fieldName);
        }

        // A Java object answer is another plain object; anything else is the type's default.
        private T Plain<T>(string member)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
            {
                return (T)(object)new AndroidJavaObject(javaClass + "." + member);
            }
            return default(T);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
