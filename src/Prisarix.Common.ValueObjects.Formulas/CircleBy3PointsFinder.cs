using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Prisarix.Common.ValueObjects.Formulas;

/// <summary>
/// Finds a circle from three picked points; the result is a CircleBy3PointsResult.
/// </summary>
[PublicAPI]
public sealed class CircleBy3PointsFinder
{
    /// <summary>
    /// The circle through the three points: its matrix is placed at the centre, with the X axis
    /// towards the first point and the Z axis along the normal of the turn first, second, third.
    /// False when the points lie on one line or coincide.
    /// </summary>
    public static bool TryFind(in Position3D firstPoint, in Position3D secondPoint, in Position3D thirdPoint,
        [NotNullWhen(true)] out CircleBy3PointsResult? result)
    {
        result = null;
        var toFirst = SideHelper.ToVector(thirdPoint, firstPoint);
        var toSecond = SideHelper.ToVector(thirdPoint, secondPoint);
        var normal = toFirst.CrossProduct(toSecond);
        var normalLengthSquared = normal.DotProduct(normal);
        if (normalLengthSquared <= CollinearityEpsilon)
        {
            return false;
        }

        // The centre relative to the third point: (|a|² b − |b|² a) × (a × b) / (2 |a × b|²).
        var a = toFirst.DotProduct(toFirst);
        var b = toSecond.DotProduct(toSecond);
        var numerator = new Vector3(a * toSecond.X - b * toFirst.X, a * toSecond.Y - b * toFirst.Y, a * toSecond.Z - b * toFirst.Z)
            .CrossProduct(normal);
        var scale = 1 / (2 * normalLengthSquared);
        var center = new Position3D(
            thirdPoint.X + ValueObjectsAccess.Meter.FromMeter(numerator.X * scale),
            thirdPoint.Y + ValueObjectsAccess.Meter.FromMeter(numerator.Y * scale),
            thirdPoint.Z + ValueObjectsAccess.Meter.FromMeter(numerator.Z * scale));

        var toStart = SideHelper.ToVector(center, firstPoint);
        var xAxis = toStart.Normalize();
        var zAxis = normal.Normalize();
        Length.TryCreate(ValueObjectsAccess.Meter.FromMeter(toStart.Length()), out var radius);
        result = new CircleBy3PointsResult(radius, new TransformationMatrixStruct(center, xAxis, zAxis.CrossProduct(xAxis), zAxis));
        return true;
    }

    /// <summary>
    /// Squared doubled triangle area (m⁴) at or below which the points count as lying on one line.
    /// </summary>
    private const double CollinearityEpsilon = 1e-18;
}
