using Prisarix.Common.InternationalSystemOfUnits.Access;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.MeshGeometry;

/// <summary>
/// Provides arithmetic extensions for <see cref="Position3D"/> instances.
/// </summary>
#pragma warning disable CA1307
public static class Position3DExtensions
{
    /// <summary>
    /// Returns vector formed by subtracting second point from first one.
    /// </summary>
    /// <param name="first">First point.</param>
    /// <param name="second">Second point.</param>
    /// <returns><see cref="Vector3"/> from second to first point.</returns>
    public static Vector3 Subtract(in this Position3D first, in Position3D second)
    {
        // Each coordinate is converted to meters before subtracting, so the vector components are
        // plain doubles in meters whatever unit the positions carry.
        double x = ValueObjectsAccess.Meter.ValueInMeter(first.X) - ValueObjectsAccess.Meter.ValueInMeter(second.X);
        double y = ValueObjectsAccess.Meter.ValueInMeter(first.Y) - ValueObjectsAccess.Meter.ValueInMeter(second.Y);
        double z = ValueObjectsAccess.Meter.ValueInMeter(first.Z) - ValueObjectsAccess.Meter.ValueInMeter(second.Z);

        // The result points from second to first, so the order of the two arguments sets its sign.
        return new Vector3(x, y, z);
    }
}
