// Stand-in for the Barrage engine's frame timer: game time advances 1000/60 ms each frame.
namespace Barrage.Global.Timer
{
    /// <summary>
    /// Game time in milliseconds, sampled once a frame by the engine.
    /// </summary>
    public static class DefaultTimer
    {
        private static double total;
        private static double interval;

        /// <summary>Milliseconds of game time at the start of this frame.</summary>
        public static long TotalTime { get { return (long)total; } }
        /// <summary>Milliseconds of game time now (the same clock here).</summary>
        public static long CurrentTotalTime { get { return (long)total; } }
        public static float TotalTimeSeconds { get { return (float)(total / 1000); } }
        public static float LastIntervalSeconds { get { return (float)(interval / 1000); } }

        /// <summary>Advances the clock by one frame of the given length.</summary>
        internal static void Advance(double milliseconds)
        {
            interval = milliseconds;
            total += milliseconds;
        }
    }
}
