using System;
using System.Diagnostics;

namespace Eldeza.Utils.Diagnostics
{
    /// <summary>
    /// Measures how long the host spends in the plug-in's own code, leaving out the time the code
    /// waits for user input. Enabled for a process by the ELDEZA_OWN_WORK_TIMELINE environment
    /// variable set to 1; calls nest, and only the outermost entry and exit count.
    /// </summary>
    public static class OwnWorkTimeline
    {
        private const string EnablingVariable = "ELDEZA_OWN_WORK_TIMELINE";

        private static readonly object SyncRoot = new();
        private static readonly Stopwatch OwnWork = new();
        private static int _depth;

        public static bool IsEnabled { get; } = Environment.GetEnvironmentVariable(EnablingVariable) == "1";

        /// <summary>
        /// Time spent in own code so far.
        /// </summary>
        public static TimeSpan OwnWorkTime
        {
            get
            {
                lock (SyncRoot)
                {
                    return OwnWork.Elapsed;
                }
            }
        }

        public static void NotifyCadCallEntered()
        {
            lock (SyncRoot)
            {
                if (_depth++ == 0)
                {
                    OwnWork.Start();
                }
            }
        }

        public static void NotifyCadCallExited()
        {
            lock (SyncRoot)
            {
                // An exit without an entry is ignored rather than driving the depth negative.
                if (_depth == 0)
                {
                    return;
                }

                if (--_depth == 0)
                {
                    OwnWork.Stop();
                }
            }
        }

        public static void NotifyUserInputWaitStarted()
        {
            lock (SyncRoot)
            {
                OwnWork.Stop();
            }
        }

        public static void NotifyUserInputWaitFinished()
        {
            lock (SyncRoot)
            {
                if (_depth > 0)
                {
                    OwnWork.Start();
                }
            }
        }
    }
}
