/*
 * Takes monitor parameters with the CAD environment and returns an InputPointMonitorResult for the
 * input point.
 */
using JetBrains.Annotations;
using Prisarix.CadInterop.Reactors.InputPointMonitoring;

namespace Eldeza.CadPlatform.Reactors.InputPointMonitors
{
    [PublicAPI]
    public interface IInputPointMonitor
    {
        InputPointMonitorResult MonitorInputPoint(CadEnvironment cadEnvironment, InputPointMonitorParameters inputPointMonitorParameters);
    }
}
