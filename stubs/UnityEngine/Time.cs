// Stand-in for Unity's Time and Screen: frame times kept by the frame loop; a 1280 x 720 screen.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time, s_realtime;
        internal static float s_deltaTime;
        internal static bool s_inFixed;
        static int s_frameCount;

        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        // Inside FixedUpdate Unity reports the fixed step.
        public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : s_deltaTime; } }
        public static float time { get { return (float)s_time; } }
        public static int frameCount { get { return s_frameCount; } }

        internal static void NewFrame()
        {
            s_frameCount++;
            s_realtime += Engine.FrameTime;
            // The step is not capped here, unlike Unity, which limits deltaTime to
            // Time.maximumDeltaTime (a third of a second by default).
            s_deltaTime = Engine.FrameTime * timeScale;
            s_time += s_deltaTime;
        }

        internal static void Reset()
        {
            s_time = s_realtime = 0;
            s_deltaTime = 0f;
            s_frameCount = 0;
            s_inFixed = false;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }
}
