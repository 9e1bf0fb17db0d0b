using Eldeza.Geometry.Axes;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.Connection;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Editor.Pipe.Reactors.TraceFittings;

/// <summary>
/// The half of the element inserter no file of the first commit holds: which connection an endpoint joint element
/// attacks.
/// </summary>
internal sealed partial class ConcurrentAutomaticTraceElementInserter
{
    /// <summary>
    /// The route's terminal connection when its product is still in the model and the joint element was laid on it
    /// (its From or To side at the connection's position); otherwise none, and the element is inserted on its own.
    /// </summary>
    private static ConnectionForJointElement? GetJointElementVictimConnection(ConnectionForJointElement? traceRouteConnection,
        in JointElement jointElement, IRepositoryReadAccess readAccess)
    {
        if (traceRouteConnection is null || !readAccess.TryGetProductInstance(traceRouteConnection.TraceId, out _))
        {
            return null;
        }

        var connectionPosition = traceRouteConnection.ConnectionPoint.Position;

        return jointElement.From.Position.Equals(connectionPosition, Meter.Epsilon)
            || jointElement.To.Position.Equals(connectionPosition, Meter.Epsilon)
                ? traceRouteConnection
                : null;
    }
}
