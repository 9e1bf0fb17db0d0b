/*
 * Pairs a trace end point with an optional joint connection. An instance built from a center alone
 * has no connection and counts as a surface connection. Alignment swaps in a connection reoriented
 * against a reference point, and only when both sides have connections and the axis kind needs it.
 */
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ModelsRepository.BasicData;

public sealed class TraceConnectionPointParameters
{
    public TraceConnectionPointParameters(ConnectionForJointElement connectionForJointElement)
    {
        Guard.ThrowIf.Argument.IsNull(connectionForJointElement);
        ConnectionForJointElement = connectionForJointElement;
        // Center is copied from the connection point when the instance is built, so it follows
        // whichever connection the instance holds.
        Center = connectionForJointElement.ConnectionPoint.Position;
    }

    public TraceConnectionPointParameters(Position3D center)
    {
        Center = center;
    }

    public ConnectionForJointElement? ConnectionForJointElement { get; }

    public Position3D Center { get; }

    public TraceConnectionPointParameters AlignOrientationToFindTraceAxis(
        TraceConnectionPointParameters referenceConnection,
        TraceAxisKind traceAxisKind)
    {
        Guard.ThrowIf.Argument.IsNull(referenceConnection);

        // The same instance is returned unchanged when either side is a surface connection or when
        // the axis kind is MiddleCenter or ByStructureAxis.
        if (ConnectionForJointElement is null
            || referenceConnection.ConnectionForJointElement is null
            || traceAxisKind is TraceAxisKind.MiddleCenter or TraceAxisKind.ByStructureAxis)
        {
            return this;
        }

        return new TraceConnectionPointParameters(ConnectionForJointElement.AlignOrientationOfConnectionToFindTraceAxis(referenceConnection.ConnectionForJointElement));
    }

    public bool IsSurfaceConnection() => ConnectionForJointElement is null;
}
