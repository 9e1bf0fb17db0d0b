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
}
