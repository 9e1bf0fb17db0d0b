/*
 * Extension methods on JointElement that check whether a trace fits through a joint element and
 * that produce relocated placements of the element. The trace check can first move the trace
 * geometry onto the connection's structure axis. It then passes only if three tests hold in turn:
 * the trace's begin direction is parallel to the element's To direction, the geometry is aligned
 * (skipped when the trace has a middle center axis), and the two axis lines intersect or coincide.
 * Rotation variations are produced lazily: a connection with matching geometry yields one
 * relocation per allowed angle, and a symmetrical element gets only the zero angle.
 */
#nullable enable

using System.Collections.Generic;
using Eldeza.ModelsRepository.BasicData;
using Eldeza.GraphicPrimitives;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.CodeConventions.Attributes;
using Prisarix.Common.Extensions;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry.Axes;

public static class JointElementExtensions
{
    /// <summary>
    /// Passes true for relocation, so the trace geometry is always moved onto the connection's
    /// AxisPosition, and a null AxisPosition throws.
    /// </summary>
    public static bool VerifyTraceDescriptionByStructureAxis(this JointElement jointElement,
        ConnectionForJointElement connectionForJointElement, TraceProductDescription traceProductDescription)
    {
        Guard.ThrowIf.Argument.IsNull(connectionForJointElement);
        Guard.ThrowIf.Argument.IsNull(traceProductDescription);

        return jointElement.VerifyTraceDescriptionByStructureAxis(connectionForJointElement,
            traceProductDescription.Geometry, true);
    }

    /// <summary>
    /// Returns false at the first failed test; the relocated begin direction found here feeds both
    /// the parallel test and the line test below.
    /// </summary>
    internal static bool VerifyTraceDescriptionByStructureAxis(this JointElement jointElement,
        ConnectionForJointElement connectionForJointElement, TraceGeometry traceGeometry, bool toRelocateGeometry)
    {
        Guard.ThrowIf.Argument.IsNull(connectionForJointElement, nameof(connectionForJointElement));
        Guard.ThrowIf.Argument.IsNull(traceGeometry);

        var targetTraceProductAxisDirection = jointElement.To.Direction;
        var traceGeometryRelocatedByStructureAxis = RelocateTraceGeometryByStructureAxis(traceGeometry,
            connectionForJointElement, targetTraceProductAxisDirection, toRelocateGeometry);

        var sourceTraceProductAxisDirection = traceGeometryRelocatedByStructureAxis.BeginConnectionPoint.Direction;
        // Parallelism is tested with a tolerance of 1e-5.
        if (!targetTraceProductAxisDirection.IsParallel(ref sourceTraceProductAxisDirection, 1e-5))
        {
            return false;
        }

        // Aligned geometry is required only when the trace has no middle center axis.
        if (!traceGeometry.HasMiddleCenterAxis() &&
            !ConnectionPointsHelper.HaveAlignedGeometry(jointElement.To,
                traceGeometryRelocatedByStructureAxis.BeginConnectionPoint))
        {
            return false;
        }

        var traceBeginPosition = traceGeometryRelocatedByStructureAxis.BeginConnectionPoint.Position;
        var jointElementAxisPosition = jointElement.To.Position;
        // The joint line starts at the To position and runs along the reversed From direction; the
        // trace line starts at the trace's begin position and runs along its own direction.
        var revertedJointElementDirection = -jointElement.From.Direction;
        return LineIntersectionHelper.AreLinesIntersectOrCoincide(jointElementAxisPosition, revertedJointElementDirection,
            traceBeginPosition, sourceTraceProductAxisDirection);
    }

    /// <summary>
    /// A connection that is not a transverse incut point accepts only a zero-length trunk.
    /// Otherwise the length covered by the fixed part (length minus side size) must be shorter than
    /// the movable length left after the maximum offset. For example, length 0.5, side 0.1, max
    /// offset 0.2 and movable length 0.8 give 0.4 &lt; 0.6, which is true.
    /// </summary>
    public static bool VerifyTraceSizes(this JointElement jointElement, Distance sizeOfJointElementSide,
        ConnectionForJointElement connectionForJointElement, bool canTransverselyIncutSymmetricalJointElement)
    {
        Guard.ThrowIf.Argument.IsNull(connectionForJointElement);

        var jointElementLength = jointElement.TrunkLength;
        if (!connectionForJointElement.IsTransverseIncutPoint())
        {
            return jointElementLength.Equals(Distance.Zero, Distance.Epsilon);
        }

        // For an allowed symmetrical element, the straight distance between the From and To
        // positions replaces the trunk length.
        if (canTransverselyIncutSymmetricalJointElement && jointElement.IsSymmetrical())
        {
            var sourceConnectionPoint = jointElement.From;
            var targetConnectionPoint = jointElement.To;
            jointElementLength = sourceConnectionPoint.Position.DistanceTo(targetConnectionPoint.Position);
        }

        if (jointElementLength.Equals(Distance.Zero, Distance.Epsilon))
        {
            return false;
        }

        var maxPossibleTraceOffset = connectionForJointElement.GetMaxPossibleTraceOffsetForInsertingElement();
        // A side equal to or larger than the maximum offset fails at once, before any lengths are
        // compared.
        if (sizeOfJointElementSide.GreaterThanOrEqual(maxPossibleTraceOffset, Distance.Epsilon))
        {
            return false;
        }

        var elementLengthCoveredByTraceFixedPart = jointElementLength - sizeOfJointElementSide;
        var movableTraceLengthOnOtherEndOfJointElementSide = connectionForJointElement.MovableTraceLength - maxPossibleTraceOffset;
        return elementLengthCoveredByTraceFixedPart.LessThan(movableTraceLengthOnOtherEndOfJointElementSide,
            Meter.Epsilon);
    }

    /// <summary>
    /// Stops the lazy sequence after its first item, so later rotations are never computed; result
    /// stays default when nothing is yielded.
    /// </summary>
    public static bool TryGetFirstRelocatedRotationVariationForFromSide(this JointElement jointElement,
        ConnectionForJointElement connectionForJointElement, out JointElement result)
    {
        Guard.ThrowIf.Argument.IsNull(connectionForJointElement);

        result = default;
        foreach (var variation in jointElement.GetRelocatedRotationVariationsForFromSide(connectionForJointElement))
        {
            result = variation;
            return true;
        }

        return false;
    }

    public static IEnumerable<JointElement> GetRelocatedRotationVariationsForFromSide(this in JointElement jointElement,
        ConnectionForJointElement connectionForJointElement)
    {
        Guard.ThrowIf.Argument.IsNull(connectionForJointElement);

        return jointElement.GetRelocatedRotationVariationsForFromSide(connectionForJointElement.ConnectionPoint);
    }

    /// <summary>
    /// This is an iterator method, so the guard and all work run only when enumeration starts, not
    /// at the call.
    /// </summary>
    public static IEnumerable<JointElement> GetRelocatedRotationVariationsForFromSide(this JointElement jointElement,
        ConnectionPointParameters connectionForJointElement)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(connectionForJointElement.IsInitialized, nameof(connectionForJointElement));

        var jointRotatedRelocations =
            GetRotatedRelocationsForSide(jointElement.From, connectionForJointElement, jointElement.IsSymmetrical());
        foreach (var jointRotatedRelocation in jointRotatedRelocations)
        {
            yield return jointElement.RelocateFromSide(jointRotatedRelocation);
        }
    }

    /// <summary>
    /// One shared list, used for symmetrical elements and whenever the connection reports no
    /// available angles.
    /// </summary>
    private static readonly ConstantList<Angle> OnlyZeroAngle =
        ConstantList.Create(Angle.Zero);

    private static IEnumerable<TransformationMatrix> GetRotatedRelocationsForSide(
        ConnectionPointParameters jointElementSide, ConnectionPointParameters connectionForJointElement,
        bool isJointElementSymmetrical)
    {
        // A connection with different geometry yields an empty sequence rather than an error.
        if (!jointElementSide.GeometryEquals(connectionForJointElement))
        {
            yield break;
        }

        var rotationAngles =
            GetRotationAngles(in jointElementSide, in connectionForJointElement, isJointElementSymmetrical);
        // The reversed connection is computed once and reused for every angle; each angle rotates
        // its matrix about its reversed direction.
        var revertedDirectionConnectionForJointElementSide = connectionForJointElement.RevertZDirectionAroundY();
        foreach (var rotationAngle in rotationAngles)
        {
            var rotationMatrix = revertedDirectionConnectionForJointElementSide.Matrix;
            var revertedDirectionTarget = revertedDirectionConnectionForJointElementSide.Direction;
            yield return rotationMatrix.RotateCoordinateSystem(ref revertedDirectionTarget, rotationAngle);
        }
    }

    private static TraceGeometry RelocateTraceGeometryByStructureAxis(TraceGeometry traceGeometry,
        ConnectionForJointElement connectionForJointElement, Vector3 targetTraceProductAxisDirection, bool toRelocate)
    {
        if (!toRelocate)
        {
            return traceGeometry;
        }

        // Reached only when relocation is requested, so a connection without AxisPosition is
        // accepted when toRelocate is false.
        Guard.ThrowIf.Variable.IsNull(connectionForJointElement.AxisPosition, nameof(connectionForJointElement.AxisPosition));

        var structureAxisPosition = connectionForJointElement.AxisPosition.Value;
        return traceGeometry.RelocateByAxisPosition(in structureAxisPosition,
            targetTraceProductAxisDirection);
    }

    private static ConstantList<Angle> GetRotationAngles(in ConnectionPointParameters jointElementConnection,
        in ConnectionPointParameters connectionForJointElement, bool isJointElementSymmetrical)
    {
        return isJointElementSymmetrical
            ? OnlyZeroAngle
            : GetAvailableAngles(in jointElementConnection, in connectionForJointElement);
    }

    private static ConstantList<Angle> GetAvailableAngles(in ConnectionPointParameters jointElementConnection,
        in ConnectionPointParameters connectionForJointElement)
    {
        // A null angle list from the connection falls back to the single zero angle.
        return jointElementConnection.GetAvailableAngles(connectionForJointElement) ?? OnlyZeroAngle;
    }
}
