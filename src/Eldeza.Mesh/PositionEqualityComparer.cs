/*
 * Treats positions as equal when their coordinates in metres match after rounding to five decimals
 * with midpoints away from zero; hashing uses the same rounding.
 */
using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.Mesh;

public sealed class PositionEqualityComparer : IEqualityComparer<Position3D>
{
    private const int Accuracy = 5;

    public bool Equals(Position3D first, Position3D second)
    {
        Position3D roundedFirst = Round(first);
        Position3D roundedSecond = Round(second);

        // Rounding splits nearby values at grid boundaries: 1.000004 and 1.000001 match, but
        // 1.000004 and 1.000006 do not.
        return roundedFirst.Equals(roundedSecond);
    }

    public int GetHashCode(Position3D obj)
    {
        var roundedObj = Round(obj);
        // Mixes the rounded coordinates with multiply-by-397 and XOR, so the hash stays consistent
        // with Equals.
        return (roundedObj.X.GetHashCode() * 397 ^ roundedObj.Y.GetHashCode()) * 397 ^ roundedObj.Z.GetHashCode();
    }

    public Position3D Round(Position3D obj)
    {
        var roundedX = Math.Round(obj.X.ValueInMeter(), Accuracy, MidpointRounding.AwayFromZero);
        var roundedY = Math.Round(obj.Y.ValueInMeter(), Accuracy, MidpointRounding.AwayFromZero);
        var roundedZ = Math.Round(obj.Z.ValueInMeter(), Accuracy, MidpointRounding.AwayFromZero);
        return new Position3D(
            ValueObjectsAccess.Meter.FromMeter(roundedX),
            ValueObjectsAccess.Meter.FromMeter(roundedY),
            ValueObjectsAccess.Meter.FromMeter(roundedZ));
    }
}
