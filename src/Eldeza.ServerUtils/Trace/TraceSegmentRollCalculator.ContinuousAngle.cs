using Eldeza.Geometry;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

/// <summary>
/// The other half of <see cref="TraceSegmentRollCalculator"/>: the reference angle of a connection whose orientation is
/// free (no fixed set of angles), written from its caller; no file of the first commit holds it.
/// </summary>
internal static partial class TraceSegmentRollCalculator
{
    /// <summary>
    /// The angle the free reference frame is turned by about its direction so that its point of the trace axis kind
    /// comes to lie towards the trace axis position: zero for the centre axis (or one found by structure), or when the
    /// axis position is the connection's centre.
    /// </summary>
    private static Angle GetContinuousAngle(in ConnectionPointParameters referenceTraceConnection, TraceAxisKind traceAxisKind,
        Position3D traceAxisPosition)
    {
        if (traceAxisKind is TraceAxisKind.MiddleCenter or TraceAxisKind.ByStructureAxis)
        {
            return Angle.Zero;
        }

        var center = referenceTraceConnection.Position;
        var kindOffset = (referenceTraceConnection.GetTraceAxisPosition(traceAxisKind) - center).ToVector3();
        var traceOffset = (traceAxisPosition - center).ToVector3();
        if (kindOffset.IsZero() || traceOffset.IsZero())
        {
            return Angle.Zero;
        }

        // The rotated reference's axes turn by the opposite of the angle given (TransformationMatrix.RotateCoordinateSystem),
        // so the angle that turns the kind's point onto the trace axis is given negated.
        return -kindOffset.AngleTo(traceOffset, referenceTraceConnection.Direction);
    }
}
