// Stand-in for the Xbox 360-only Thread.SetProcessorAffinity: there are no Xbox hardware threads
// here, so the call does nothing.

namespace System.Threading
{
    /// <summary>
    /// Xbox-only thread calls.
    /// </summary>
    public static class ThreadExtensions
    {
        /// <summary>Would pin the thread to Xbox hardware threads; does nothing here.</summary>
        public static void SetProcessorAffinity(this Thread thread, params int[] hardwareThreads)
        {
        }
    }
}
