// Stands in for UnityEngine.Time: a fixed 1/60 s frame scaled by timeScale, and the real clock.
using System.Diagnostics;

namespace UnityEngine
{
    public class Time
    {
        internal const float FrameStep = 1f / 60f;
        internal static double s_Time;
        internal static bool s_InFixed;     // inside FixedUpdate, deltaTime is the fixed step
        static float s_TimeScale = 1f;
        static float s_FixedDeltaTime = 0.02f;
        static int s_FrameCount;
        static readonly Stopwatch s_Clock = Stopwatch.StartNew();

        public static float deltaTime => s_InFixed ? s_FixedDeltaTime : FrameStep * s_TimeScale;

        public static float fixedDeltaTime
        {
            get => s_FixedDeltaTime;
            set => s_FixedDeltaTime = value;
        }

        /// <summary>Game time at the start of this frame.</summary>
        public static float time => (float)s_Time;

        public static float timeScale
        {
            get => s_TimeScale;
            set => s_TimeScale = value;
        }

        public static int frameCount => s_FrameCount;

        /// <summary>Real seconds since the engine was booted.</summary>
        public static float realtimeSinceStartup => (float)s_Clock.Elapsed.TotalSeconds;

        internal static void Reset()
        {
            s_Time = 0;
            s_InFixed = false;
            s_TimeScale = 1f;
            s_FixedDeltaTime = 0.02f;
            s_FrameCount = 0;
            s_Clock.Restart();
        }

        internal static void BeginFrame()
        {
            s_FrameCount++;
            s_Time += FrameStep * s_TimeScale;
        }
    }
}
