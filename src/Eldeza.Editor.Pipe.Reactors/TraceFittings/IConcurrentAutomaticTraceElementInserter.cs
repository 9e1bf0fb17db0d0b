using Eldeza.AutomaticTraceRouting.DataDefinition;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Eldeza.ServerUtils.Trace;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// Inserts one element of an automatically found trace route. Written from its committed call logger and callers; no
/// file of the first commit holds it.
/// </summary>
public interface IConcurrentAutomaticTraceElementInserter
{
    /// <summary>
    /// Inserts an element between two others of the route, joined to no existing connection.
    /// </summary>
    bool TryInsertInnerElement(in AutomaticTraceElement traceElement, TargetProductInfo target, RepositoryWriteAccess writeAccess);

    /// <summary>
    /// Inserts the first or the last element of the route, joined to the route's start and/or end connection given.
    /// </summary>
    bool TryInsertEndpointElement(in AutomaticTraceElement traceElement, ConnectionForJointElement? traceRouteStartConnection,
        ConnectionForJointElement? traceRouteEndConnection, TraceAxisKind traceAxisKind, TargetProductInfo target,
        RepositoryWriteAccess writeAccess);
}
