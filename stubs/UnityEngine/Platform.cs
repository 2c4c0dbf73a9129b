// Stand-in for Unity's screen, platform and immediate-mode GUI types on a host with no display: nothing is drawn.
using System.Runtime.InteropServices;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    // The languages the game offers (OptionManager._languageArray), and Unknown.
    public enum SystemLanguage
    {
        Dutch = 9,
        English = 10,
        French = 14,
        German = 15,
        Italian = 21,
        Korean = 23,
        Unknown = 42
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class SystemInfo
    {
        public static string deviceModel => RuntimeInformation.OSDescription;
    }

    public static class GUI
    {
        public static bool Button(Rect position, string text) => false;
        public static void Box(Rect position, string text) { }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = string.Empty;
    }
}
