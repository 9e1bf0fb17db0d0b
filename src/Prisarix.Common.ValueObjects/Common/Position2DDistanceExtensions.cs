using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Расстояние между точками плоскости.
/// </summary>
public static class Position2DDistanceExtensions
{
    /// <summary>
    /// Расстояние до другой точки плоскости.
    /// </summary>
    public static Distance DistanceTo(this Position2D position, Position2D other)
    {
        var dx = ValueObjectsAccess.Meter.ValueInMeter(position.X - other.X);
        var dy = ValueObjectsAccess.Meter.ValueInMeter(position.Y - other.Y);
        return Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(Math.Sqrt(dx * dx + dy * dy)));
    }
}
