using System;
using Eldeza.ModelsRepository.BasicData;
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Geometry;

/// <summary>
/// How two connection points stand to each other.
/// </summary>
public static partial class ConnectionPointsHelper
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

        return IsTurnAvailable(availableAngles.Value, first.Matrix.XAxis, second.Matrix.XAxis, first.Direction);
    }

    /// <summary>
    /// Two connections meet: equal geometry, facing each other (opposite directions of their orientations),
    /// and the second's side axis, seen facing the first, turned from the first's by an angle the first may
    /// be turned by to meet it.
    /// </summary>
    public static bool CanConnect(IConnectionPoint first, ref UnitQuaternion firstOrientation, IConnectionPoint second,
        ref UnitQuaternion secondOrientation)
    {
        var firstDirection = firstOrientation.ZAxis();
        if (!first.GeometryEquals(second) || !firstDirection.IsCodirectional(-secondOrientation.ZAxis(), 1e-5))
        {
            return false;
        }

        var availableAngles = first.GetAvailableAngles(second);
        return availableAngles is null
            || IsTurnAvailable(availableAngles.Value, firstOrientation.XAxis(), -secondOrientation.XAxis(), firstDirection);
    }

    private static bool IsTurnAvailable(ConstantList<Angle> availableAngles, Vector3 firstSide, Vector3 secondSide, Vector3 direction)
    {
        var turn = Math.Atan2(firstSide.CrossProduct(secondSide).DotProduct(direction), firstSide.DotProduct(secondSide));
        var angle = new Angle(turn < 0 ? turn + 2 * Math.PI : turn);
        foreach (var availableAngle in availableAngles)
        {
            if (angle.Equals(availableAngle, Angle.Epsilon) || (angle - Angle.TwoPi).Equals(availableAngle, Angle.Epsilon))
            {
                return true;
            }
        }

        return false;
    }
}
