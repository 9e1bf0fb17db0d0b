using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.ConnectionTree;

/// <summary>
/// Методы расширения для <see cref="Position3D" />.
/// </summary>
internal static class Position3DExtensions
{
    public static Voxel GetVoxel(this Position3D position)
    {
        var xNumber = GetCoordinateNumber(position.X);
        var yNumber = GetCoordinateNumber(position.Y);
        var zNumber = GetCoordinateNumber(position.Z);
        return new Voxel(xNumber, yNumber, zNumber);
    }

    private static long GetCoordinateNumber(Meter coordinate)
    {
        // A coordinate is divided into whole multiples of Meter.Epsilon and rounded down,
        // so every cell, including cell 0, has the same width.
        var number = Math.Floor(coordinate / Meter.Epsilon);

        // Out-of-range values are clamped so the cast to long does not overflow.
        if (number > long.MaxValue)
        {
            return long.MaxValue;
        }

        if (number < long.MinValue)
        {
            return long.MinValue;
        }

        return (long)number;
    }
}
