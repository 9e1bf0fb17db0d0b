/*
 * Represents a point as three Meter coordinates, with exact per-coordinate equality and a
 * straight-line distance to another point.
 */
using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Точка в пространстве модели: три координаты в метрах.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Position3D : IEquatable<Position3D>
{
    /// <summary>
    /// Начало координат.
    /// </summary>
    public static readonly Position3D Zero = new(Meter.Zero, Meter.Zero, Meter.Zero);

    public Position3D(Meter x, Meter y, Meter z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public Meter X { get; }

    public Meter Y { get; }

    public Meter Z { get; }

    /// <summary>
    /// Расстояние до другой точки по прямой.
    /// </summary>
    public Distance DistanceTo(in Position3D other)
    {
        // Each coordinate difference becomes a raw meter count so the squares can be summed as
        // doubles; points (0;0;0) and (3;4;0) give sqrt(9+16+0) = 5 m.
        var dx = ValueObjectsAccess.Meter.ValueInMeter(X - other.X);
        var dy = ValueObjectsAccess.Meter.ValueInMeter(Y - other.Y);
        var dz = ValueObjectsAccess.Meter.ValueInMeter(Z - other.Z);
        return Distance.CreateOrThrow(ValueObjectsAccess.Meter.FromMeter(Math.Sqrt(dx * dx + dy * dy + dz * dz)));
    }

    /// <summary>
    /// Exact comparison; Position3DComparisonExtensions.Equals takes an epsilon when a tolerance is
    /// needed.
    /// </summary>
    public bool Equals(Position3D other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);

    public override bool Equals(object? obj) => obj is Position3D other && Equals(other);

    /// <summary>
    /// Combines the same three coordinates Equals checks.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(X, Y, Z);

    public override string ToString() => $"({X}; {Y}; {Z})";
}
