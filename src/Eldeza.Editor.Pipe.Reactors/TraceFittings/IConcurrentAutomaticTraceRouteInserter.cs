using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ServerUtils.Trace;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// Inserts an automatically found trace route into the model. Written from its committed call logger and callers; no
/// file of the first commit holds it.
/// </summary>
public interface IConcurrentAutomaticTraceRouteInserter
{
    /// <summary>
    /// Inserts the elements of <paramref name="traceRoute"/> in order, joined to its terminal connections; false when
    /// an element could not be inserted.
    /// </summary>
    bool TryInsertTraceRoute(AutomaticTraceRoute traceRoute, TargetProductInfo target, RepositoryWriteAccess writeAccess);
}
