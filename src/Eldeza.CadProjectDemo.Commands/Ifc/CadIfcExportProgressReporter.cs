/*
 * Bridges IFC export progress onto a CAD progress tracker: OnExportStarted opens a tracking
 * session sized by the top-level instance count, each processed instance advances it by name, and
 * Dispose closes it.
 */
using Eldeza.CadLongOperationProgress;
using Eldeza.Container;
using Eldeza.Import.Commands;
using Prisarix.Common.Guard;
using Eldeza.LongOperationProgress;

namespace Eldeza.CadProjectDemo.Commands.Ifc;

internal sealed class CadIfcExportProgressReporter : IIfcExportProgressReporter
{
    private readonly IConcurrentCadProgressTracker _tracker;
    private IProgressTrackingSession? _session;

    public CadIfcExportProgressReporter(IConcurrentCadProgressTracker tracker)
    {
        ThrowIf.Argument.IsNull(tracker);

        _tracker = tracker;
    }

    public void OnExportStarted(int totalTopLevelInstanceCount)
    {
        _session = _tracker.BeginImmediate(totalTopLevelInstanceCount);
    }

    public void OnTopLevelInstanceProcessed(string instanceName)
    {
        ThrowIf.Argument.IsNull(instanceName);

        // Before OnExportStarted no session exists, so progress reports are dropped without error.
        _session?.OnItemProcessed(instanceName);
    }

    public void Dispose()
    {
        _session?.Dispose();
    }
}
