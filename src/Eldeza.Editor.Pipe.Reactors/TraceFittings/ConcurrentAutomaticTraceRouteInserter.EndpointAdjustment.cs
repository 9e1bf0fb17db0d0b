using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// The half of the route inserter no file of the first commit holds: the terminal connections' traces brought to the
/// route's ends before its elements are inserted.
/// </summary>
internal sealed partial class ConcurrentAutomaticTraceRouteInserter
{
    /// <summary>
    /// Moves the end of the trace <paramref name="terminalConnection"/> lies on to the connection, where the route
    /// begins or ends: the trace's end facing the connection's way is moved by the offset between them, as the joint
    /// element inserter moves a victim's end. A fixed connection (another product's), a transverse incut point (split
    /// by the joint element inserter) or an instance that is no trace is left as it is.
    /// </summary>
    private void AdjustOwningTraceEndpoint(ConnectionForJointElement terminalConnection, RepositoryWriteAccess writeAccess)
    {
        if (!terminalConnection.MovableConnection || terminalConnection.IsTransverseIncutPoint())
        {
            return;
        }

        if (!writeAccess.TryGetProductInstance(terminalConnection.TraceId, out var trace)
            || !_traceDescriptionProvider.TryGetTraceInstanceDescription(trace.AsReadOnly(), writeAccess.ReadAccess,
                out var traceDescription))
        {
            return;
        }

        var connectionPoint = terminalConnection.ConnectionPoint;
        var traceEndpoint = SelectCodirectionalEndpointConnectionOrThrow(traceDescription.Geometry, in connectionPoint);

        _traceAdjuster.MoveTraceEnd(trace, traceEndpoint.Direction, connectionPoint.Position - traceEndpoint.Position);
    }
}
