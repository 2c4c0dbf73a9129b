// Stands in for UnityEngine.Application: a headless device, settings from the environment.
using System;
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        static string s_PersistentDataPath;
        static RuntimePlatform s_Platform;

        /// <summary>UNITY_PERSISTENT_DATA_PATH (or the path given to Engine.Boot), else a folder under the home.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null) Configure(null);
                return s_PersistentDataPath;
            }
        }

        /// <summary>UNITY_PLATFORM (a RuntimePlatform name), else Android.</summary>
        public static RuntimePlatform platform
        {
            get
            {
                if (s_PersistentDataPath == null) Configure(null);
                return s_Platform;
            }
        }

        public static bool isEditor => false;

        public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;

        /// <summary>
        /// Always English, whatever the host's language; Unity reports the device's language.
        /// </summary>
        public static SystemLanguage systemLanguage => SystemLanguage.English;

        public static int targetFrameRate { get; set; } = -1;

        /// <summary>A headless device has no browser: nothing opens.</summary>
        public static void OpenURL(string url)
        {
        }

        public static void Quit()
        {
            // Only raises a flag for the host to act on; Unity's Quit closes the running player.
            Engine.QuitRequested = true;
        }

        internal static void Configure(string persistentDataPath)
        {
            s_PersistentDataPath = persistentDataPath ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
            if (string.IsNullOrEmpty(s_PersistentDataPath))
            {
                s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "headless");
            }
            Directory.CreateDirectory(s_PersistentDataPath);
            string platform = Environment.GetEnvironmentVariable("UNITY_PLATFORM");
            if (!Enum.TryParse(platform, true, out s_Platform)) s_Platform = RuntimePlatform.Android;
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type)
        {
            try { logMessageReceived?.Invoke(condition, stackTrace, type); }
            catch (Exception e) { Console.Error.WriteLine("logMessageReceived: " + e); }
        }
    }
}
