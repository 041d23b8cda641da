// Stand-in for Unity's Application, SystemInfo, Handheld, Debug and GUI (an Android player in English).
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// Fixed values, where Unity reports the real platform, the device's language and the app's
        /// set version.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static string version { get { return "1.0"; } }
        public static int targetFrameRate { get; set; } = -1;

        // Ends the host loop; every active script gets OnApplicationQuit.
        public static void Quit()
        {
            Engine.QuitRequested = true;
            foreach (MonoBehaviour mb in Engine.s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.gameObject.activeInHierarchy) Engine.Call(mb, "OnApplicationQuit");
        }

        /// <summary>
        /// Only logs, where Unity opens the URL.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, Unknown = 42
    }

    public static class SystemInfo
    {
        // Made once and kept in the PlayerPrefs file.
        public static string deviceUniqueIdentifier { get { return PlayerPrefs.DeviceId(); } }
    }

    public static class Handheld
    {
        /// <summary>
        /// Only logs, where Unity vibrates the device.
        /// </summary>
        public static void Vibrate() { Debug.Log("Vibrate"); }
    }

    public static class Debug
    {
        internal static void Write(string line)
        {
            Console.WriteLine(line);
            Engine.Log.Add(line);
        }
        static string Text(object message) { return message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture); }

        public static void Log(object message) { Write(Text(message)); }
        public static void LogWarning(object message) { Write("Warning: " + Text(message)); }
        public static void LogError(object message) { Write("Error: " + Text(message)); }
    }

    public static class GUI
    {
        // Kept in Engine.GuiLabels (cleared before each OnGUI pass).
        public static void Label(Rect position, string text) { Engine.GuiLabels.Add(text); }
    }
}
