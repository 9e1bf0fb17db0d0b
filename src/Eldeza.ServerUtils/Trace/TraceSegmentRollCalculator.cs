/*
 * Computes how far a trace segment must roll about its center axis so that its connection frame
 * matches a reference connection. When the reference orientation is not fixed, GetContinuousAngle
 * supplies a single angle, which is converted directly. Otherwise, each allowed reference angle is
 * converted to a roll, and the roll with the smallest magnitude is kept. A roll is the signed
 * angle between the X axes of the rotated reference frame and the trace frame, normalized into
 * (-π, π].
 */
#nullable disable warnings
using Eldeza.ModelsRepository.BasicData;

using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ServerUtils.Trace;

internal static partial class TraceSegmentRollCalculator
{
    /// <summary>
    /// Вычисляет смещение по углу вращения вдоль центральной инерциальной оси трассы.
    /// </summary>
    /// <param name="referenceTraceConnection"> Трассы, к которой выполняется присоединение </param>
    public static TraceCenterAxisRoll CalculateRoll(in ConnectionPointParameters referenceTraceConnection,
        in ConnectionPointParameters traceConnection, in Vector3 centerAxisDirection, TraceAxisKind traceAxisKind, Position3D traceAxisPosition)
    {
        // Both connections must be initialized structs; otherwise the guards throw before any
        // geometry is read.
        Guard.ThrowIf.Argument.IsStructNotInitialized(referenceTraceConnection.IsInitialized, nameof(referenceTraceConnection));
        Guard.ThrowIf.Argument.IsStructNotInitialized(traceConnection.IsInitialized, nameof(traceConnection));


        // A null result means the reference orientation is free, so there is no list to choose
        // from.
        var allowedReferenceAngles = GetAllowedReferenceAngles(in referenceTraceConnection, in traceConnection);
        if (allowedReferenceAngles is null)
        {
            var angle = GetContinuousAngle(in referenceTraceConnection, traceAxisKind, traceAxisPosition);
            return new(ToCenterAxisRoll(in referenceTraceConnection, in traceConnection, in centerAxisDirection, angle));
        }

        // Example: candidates giving rolls of 170°, -90° and 30° yield 30°.
        var res = SelectSmallestCenterAxisRoll(in referenceTraceConnection, in traceConnection, in centerAxisDirection, allowedReferenceAngles.Value);
        return new(res);
    }

    /// <summary>
    /// Выбор (из ряда доступных) минимального угла вращения трассы вдоль центральной оси
    /// </summary>
    private static Angle SelectSmallestCenterAxisRoll(in ConnectionPointParameters referenceTraceConnection,
        in ConnectionPointParameters traceConnection,
        in Vector3 centerAxisDirection, ConstantList<Angle> allowedReferenceAngles)
    {
        // The first candidate seeds the result; the loop evaluates it again, and that second pass
        // cannot replace it. The strict, epsilon-tolerant comparison keeps the earlier candidate
        // when two magnitudes tie.
        var angle = ToCenterAxisRoll(in referenceTraceConnection, in traceConnection, in centerAxisDirection,
            allowedReferenceAngles[0]);
        foreach(var curAngle in allowedReferenceAngles)
        {
            var curDelta = ToCenterAxisRoll(in referenceTraceConnection, in traceConnection, in centerAxisDirection,
                curAngle);
            if(GetMagnitude(curDelta).LessThan(GetMagnitude(angle), Angle.Epsilon))
                angle = curDelta;
        }

        return angle;
    }


    private static ConstantList<Angle>? GetAllowedReferenceAngles(in ConnectionPointParameters referenceTraceConnection, in ConnectionPointParameters traceConnection)
    {
        if(!referenceTraceConnection.IsOrientationFixed())
            return null;

        var availableAngles = referenceTraceConnection.GetAvailableAngles(traceConnection);
        // A fixed orientation must offer at least one angle. A null or empty set throws here,
        // which makes the [0] index in SelectSmallestCenterAxisRoll valid.
        Guard.ThrowIf.Variable.IsNullOrEmpty(availableAngles?.AsEnumerable(), nameof(availableAngles));
        return availableAngles.Value;
    }


    private static Angle ToCenterAxisRoll(in ConnectionPointParameters referenceTraceConnection,
        in ConnectionPointParameters traceConnection,
        in Vector3 centerAxisDirection,
        Angle referenceAngle)
    {
        // The reference frame is rotated by the candidate angle about its own direction. The angle
        // from its X axis to the trace's X axis is then measured about the trace direction.
        var result = GetRotatedReferenceTransformation(in referenceTraceConnection, referenceAngle).XAxis
            .AngleTo(traceConnection.Matrix.XAxis, traceConnection.Direction);
        // When the center axis is not codirectional with the trace connection direction (tolerance
        // 1e-05), the sign is flipped so the roll is expressed about the center axis.
        return NormalizeToHalfTurn(centerAxisDirection.IsCodirectional(traceConnection.Direction, 1e-05)
            ? result
            : -result);
    }

    /// <summary>
    /// Приводит угол к диапазону (-PI, PI]
    /// </summary>
    private static Angle NormalizeToHalfTurn(Angle angle)
    {
        var normal = angle;
        // Example: 270° exceeds π, so 360° is subtracted, giving -90°. -180° is at or below -π, so
        // 360° is added, giving 180°.
        while(normal.GreaterThan(Angle.Pi, Angle.Epsilon))
            normal -= Angle.TwoPi;
        while(normal.LessThanOrEqual(-Angle.Pi, Angle.Epsilon))
            normal += Angle.TwoPi;
        return normal;
    }

    /// <summary>
    /// Values that fall below zero by no more than epsilon count as non-negative and are returned
    /// unchanged.
    /// </summary>
    private static Angle GetMagnitude(Angle angle)
        => angle.LessThan(Angle.Zero, Angle.Epsilon) ? -angle : angle;


    private static TransformationMatrix
        GetRotatedReferenceTransformation(in ConnectionPointParameters referenceTraceConnection, Angle angle)
    {
        TransformationMatrix initialMatrix = referenceTraceConnection.Matrix;
        return initialMatrix.RotateCoordinateSystem(referenceTraceConnection.Direction, angle);
    }
}
