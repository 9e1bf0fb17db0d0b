// Stand-in for the CAD host's interop library (Prisarix.CadInterop): the host's input point monitor contract.
namespace Prisarix.CadInterop.Reactors.InputPointMonitoring
{
    /// <summary>
    /// Told of each input point while the user points in a document; its result can add tooltip text.
    /// </summary>
    public interface IInputPointMonitor
    {
        InputPointMonitorResult MonitorInputPoint(CadEnvironment cadEnvironment, InputPointMonitorParameters inputPointMonitorParameters);
    }
}
