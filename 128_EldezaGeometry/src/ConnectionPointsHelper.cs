using System;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

/// <summary>
/// How two connection points stand to each other.
/// </summary>
public static class ConnectionPointsHelper
{
    /// <summary>
    /// The two ends of a straight run: equal geometry, opposite directions, each on the other's axis.
    /// </summary>
    public static bool ArePointsMirrored(this in ConnectionPointParameters first, in ConnectionPointParameters second)
    {
        if (!first.GeometryEquals(second) || !first.Direction.IsCodirectional(-second.Direction, 1e-5))
        {
            return false;
        }

        var secondPosition = second.Position;
        return secondPosition.NearestPointAtLine(first.Position, first.Direction).Equals(secondPosition, Meter.Epsilon);
    }

    /// <summary>
    /// The two profiles lie on each other: equal geometry, and the second's side axis turned from the
    /// first's, about the first's direction, by an angle the first may be turned by to meet it.
    /// </summary>
    public static bool HaveAlignedGeometry(this in ConnectionPointParameters first, in ConnectionPointParameters second)
    {
        if (!first.GeometryEquals(second))
        {
            return false;
        }

        var availableAngles = first.GetAvailableAngles(second);
        if (availableAngles is null)
        {
            return true;
        }

        var (firstSide, secondSide) = (first.Matrix.XAxis, second.Matrix.XAxis);
        var turn = Math.Atan2(firstSide.CrossProduct(secondSide).DotProduct(first.Direction), firstSide.DotProduct(secondSide));
        var angle = new Angle(turn < 0 ? turn + 2 * Math.PI : turn);
        foreach (var availableAngle in availableAngles.Value)
        {
            if (angle.Equals(availableAngle, Angle.Epsilon) || (angle - Angle.TwoPi).Equals(availableAngle, Angle.Epsilon))
            {
                return true;
            }
        }

        return false;
    }
}
