// Stand-in for the CAD host's interop library (Prisarix.CadInterop): a document's input point manager.
using Prisarix.CadInterop.Services;

namespace Prisarix.CadInterop.Objects.Primitives
{
    /// <summary>
    /// What the cursor is over in a document now.
    /// </summary>
    public sealed class InputPointManagerCookie
    {
        private MonitorData _currentMonitorData;

        /// <summary>What the cursor is over now.</summary>
        public MonitorData GetCurrentMonitorData() => _currentMonitorData;

        /// <summary>The host's side: the cursor moved over these entities.</summary>
        public void SetCurrentMonitorData(MonitorData monitorData) => _currentMonitorData = monitorData;
    }
}
