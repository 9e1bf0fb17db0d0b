using Eldeza.CadPlatform;
using Eldeza.CadPlatform.Reactors;
using Eldeza.CadPlatform.Reactors.InputPointMonitors;
using Eldeza.Core.Container.LifetimeScopes;
using Prisarix.CadInterop.Reactors.InputPointMonitoring;
using Prisarix.Common.Guard;

namespace Eldeza.CadTraceRouting.Common.MonitorInputPoint;

/// <summary>
/// Attached to the host for the project's lifetime: tells the project's
/// <see cref="IConcurrentObjectTargetReactor"/> which entities are under the cursor at each input point.
/// </summary>
[CadReactor]
internal sealed class ObjectTargetInputPointMonitor : IInputPointMonitor<IProjectLifetimeTag>
{
    private readonly IConcurrentObjectTargetReactor _targetReactor;

    public ObjectTargetInputPointMonitor(IConcurrentObjectTargetReactor targetReactor)
    {
        Guard.ThrowIf.Argument.IsNull(targetReactor);

        _targetReactor = targetReactor;
    }

    public InputPointMonitorResult MonitorInputPoint(CadEnvironment cadEnvironment, InputPointMonitorParameters inputPointMonitorParameters)
    {
        Guard.ThrowIf.Argument.IsNull(inputPointMonitorParameters);

        _targetReactor.SetApertureEntities(inputPointMonitorParameters.ApertureEntities);

        // The monitor only observes: it never changes the point or adds tooltip text.
        return new InputPointMonitorResult(false, string.Empty);
    }
}
