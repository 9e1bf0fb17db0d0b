// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the gate's watcher of the logging level.
using System;

namespace Prisarix.CadInterop.Logging
{
    /// <summary>
    /// Keeps the plug-in's logging level in step with its configuration while the host runs.
    /// </summary>
    public interface ILoggerLevelMonitor : IDisposable
    {
        /// <summary>
        /// Starts following the configuration; the host calls it once it took the gate configuration.
        /// </summary>
        void Start();
    }
}
