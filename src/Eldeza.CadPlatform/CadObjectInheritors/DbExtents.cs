/*
 * An axis-aligned box in meters that only grows. Each added point widens Min and Max per axis, and
 * adding another box adds its two corners.
 */
using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.ValueObjects.Common;

namespace Eldeza.CadPlatform.CadObjectInheritors;

public sealed class DbExtents
{
    public DbExtents(Position3D max, Position3D min)
    {
        Max = max;
        Min = min;
    }

    public Position3D Max { get; private set; }
    public Position3D Min { get; private set; }

    /// <summary>
    /// Example: with Min (0,0,0) and Max (1,1,1), adding the point (2,-1,0.5) gives Min (0,-1,0)
    /// and Max (2,1,1).
    /// </summary>
    public void AddPoint(Position3D value)
    {
        Meter minX = Meter.Min(value.X, Min.X);
        Meter minY = Meter.Min(value.Y, Min.Y);
        Meter minZ = Meter.Min(value.Z, Min.Z);
        Min = new Position3D(minX, minY, minZ);

        Meter maxX = Meter.Max(value.X, Max.X);
        Meter maxY = Meter.Max(value.Y, Max.Y);
        Meter maxZ = Meter.Max(value.Z, Max.Z);
        Max = new Position3D(maxX, maxY, maxZ);
    }
    public void AddExtents(DbExtents src)
    {
        Guard.ThrowIf.Argument.IsNull(src, nameof(src));
        AddPoint(src.Max);
        AddPoint(src.Min);
    }
}
