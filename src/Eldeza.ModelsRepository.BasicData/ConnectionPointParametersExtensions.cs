/*
 * Turns one connection (the victim) to follow a reference connection's frame while keeping the
 * victim's position and direction, and finds points on a section for trace axes. The reference
 * frame is first brought so its Z matches the victim's direction. For non-circle sections its Y
 * axis is then turned about Z to the nearest of the victim's ±X or ±Y. If the result's Y is
 * perpendicular to the victim's old Y, width and height are swapped to match.
 */
using JetBrains.Annotations;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Common.Guard;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Extensions;

namespace Eldeza.ModelsRepository.BasicData;

/// <summary> Represents connection point parameters extensions. </summary>
public static class ConnectionPointParametersExtensions
{
    [Pure]
    public static ConnectionPointParameters AlignOrientationByOtherConnection(this ConnectionPointParameters victim, ConnectionPointParameters reference)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(victim.IsInitialized, nameof(victim));
        Guard.ThrowIf.Argument.IsStructNotInitialized(reference.IsInitialized, nameof(reference));

        var referenceDirection = reference.Direction;
        var victimDirection = victim.Direction;

        // A zero cross product means the two directions are parallel, so no single rotation axis
        // exists.
        var axis = referenceDirection.CrossProduct(victimDirection);
        TransformationMatrix matrix;
        if (axis.IsZero())
        {
            // If the directions are the same, the reference frame is used as is. If they are
            // opposite, X and Z are negated (a half turn about Y) so that Z points along the
            // victim's direction.
            matrix = referenceDirection.DotProduct(victimDirection) > 0d
                ? reference.Matrix
                : new TransformationMatrix(reference.Position, -reference.Matrix.XAxis, reference.Matrix.YAxis, -reference.Matrix.ZAxis);
        }
        else
        {
            var angle = victimDirection.AngleTo(referenceDirection, axis);
            // Rotates the reference frame about the cross-product axis by the angle between the
            // two directions. The precondition in AlignXyAxesForCodirectionalPlanes then expects
            // its Z to be codirectional with the victim's Z.
            matrix = reference.Matrix.RotateCoordinateSystem(axis, angle);
        }

        if (victim.IsCircleProfile() is false)
            matrix = AlignXyAxesForCodirectionalPlanes(matrix, victim.Matrix);

        // A zero cosine means the new Y lies along the victim's old X. Example: a 0.4×0.2 section
        // turned a quarter turn is rebuilt as 0.2×0.4.
        var sideChange = matrix.YAxis.CosAngleTo(victim.Matrix.YAxis).IsZero();
        return new ConnectionPointParameters(
            new TransformationMatrix(victim.Position, matrix.XAxis, matrix.YAxis, matrix.ZAxis),
            victim.Profile,
            sideChange ? victim.Height : victim.Width,
            sideChange ? victim.Width : victim.Height,
            victim.GetActualAlignmentSlotsCount());
    }

    private static TransformationMatrix AlignXyAxesForCodirectionalPlanes(TransformationMatrix victim, TransformationMatrix reference)
    {
        var zAxis = victim.ZAxis;
        // Only valid when both frames share a Z direction, so turning about Z can line up X and Y.
        Guard.ThrowIf.Precondition.Failed(zAxis.IsCodirectional(reference.ZAxis));
        var yAxis = victim.YAxis;
        var (yAngle, simpleDirectionVector) = GetNearestAngleToAxis(yAxis, reference.YAxis);
        var (xAngle, reverseDirectionVector) = GetNearestAngleToAxis(yAxis, reference.XAxis);
        // If Y already lies along the reference's X or Y line, in either sense, the frame is
        // returned unchanged.
        if (xAngle.Equals(Angle.Zero, Angle.Epsilon) || yAngle.Equals(Angle.Zero, Angle.Epsilon))
            return victim;

        // Picks whichever line is closer. Example: Y at 30° from the reference Y and 60° from the
        // reference X picks the ±Y vector.
        var vector = xAngle.LessThan(yAngle, Angle.Epsilon)
            ? reverseDirectionVector
            : simpleDirectionVector;

        // Rotates about Z by the signed angle measured around Z from the chosen vector to the
        // current Y.
        var angle = vector.AngleTo(yAxis, zAxis);
        return victim.RotateCoordinateSystem(zAxis, angle);
    }

    private static (Angle Angle, Vector3 Vector) GetNearestAngleToAxis(Vector3 victim, Vector3 axis)
    {
        // Measures against the axis and its opposite and returns the smaller angle with the
        // matching vector. 150° becomes 30° with -axis. At a tie, such as 90°, the reverse pair is
        // returned.
        var simpleAngle = victim.AngleTo(axis);
        var reverseAngle = Angle.Pi - simpleAngle;
        return simpleAngle.LessThan(reverseAngle, Angle.Epsilon)
            ? (simpleAngle, axis)
            : (reverseAngle, -axis);
    }

    /// <summary>
    /// Point of the trace axis of the given kind on the connection's section: its centre for
    /// <see cref="TraceAxisKind.MiddleCenter"/>, else the centre moved by half the width along X
    /// (left is -X) and half the height along Y (top is +Y), as the kind's multipliers give.
    /// </summary>
    [Pure]
    public static Position3D GetTraceAxisPosition(this ConnectionPointParameters connection, TraceAxisKind traceAxisKind)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(connection.IsInitialized, nameof(connection));
        // The centre needs no offset and has no entry in TraceAxisMultipliers.
        if (traceAxisKind == TraceAxisKind.MiddleCenter)
            return connection.Position;

        var multiplier = TraceAxisMultipliers[traceAxisKind];
        // Offsets are half the size times the sign. Example: width 0.4 and height 0.2 with
        // TopRight give 0.2 along X and 0.1 along Y.
        var xOffset = connection.Width.Meter * (multiplier.X / 2);
        var yOffset = connection.Height.Meter * (multiplier.Y / 2);
        var xAxis = connection.Matrix.XAxis;
        var yAxis = connection.Matrix.YAxis;
        // The offsets follow the connection's own X and Y axes, not the world axes.
        return new Position3D(
            connection.Position.X + xOffset * xAxis.X + yOffset * yAxis.X,
            connection.Position.Y + xOffset * xAxis.Y + yOffset * yAxis.Y,
            connection.Position.Z + xOffset * xAxis.Z + yOffset * yAxis.Z);
    }

    /// <summary>
    /// X holds the left/right sign and Y holds the top/bottom sign. Z is never read.
    /// </summary>
    private static readonly ConstantDictionary<TraceAxisKind, Vector3> TraceAxisMultipliers = ConstantDictionary.Create<TraceAxisKind, Vector3>(
        (TraceAxisKind.TopLeft, new Vector3(-1, 1, 0)),
        (TraceAxisKind.TopCenter, new Vector3(0, 1, 0)),
        (TraceAxisKind.TopRight, new Vector3(1, 1, 0)),
        (TraceAxisKind.MiddleLeft, new Vector3(-1, 0, 0)),
        (TraceAxisKind.MiddleRight, new Vector3(1, 0, 0)),
        (TraceAxisKind.BottomLeft, new Vector3(-1, -1, 0)),
        (TraceAxisKind.BottomCenter, new Vector3(0, -1, 0)),
        (TraceAxisKind.BottomRight, new Vector3(1, -1, 0)));
}
