/*
 * Immutable plane point of two Meter coordinates, compared by value: two points are equal only
 * when both X and Y match.
 */
using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Точка на плоскости: две координаты в метрах.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Position2D : IEquatable<Position2D>
{
    /// <summary>
    /// Начало координат.
    /// </summary>
    public static readonly Position2D Zero = new(Meter.Zero, Meter.Zero);

    public Position2D(Meter x, Meter y)
    {
        X = x;
        Y = y;
    }

    public Meter X { get; }

    public Meter Y { get; }

    public bool Equals(Position2D other) => X.Equals(other.X) && Y.Equals(other.Y);

    /// <summary>
    /// Null or a boxed value of any other type compares unequal.
    /// </summary>
    public override bool Equals(object? obj) => obj is Position2D other && Equals(other);

    /// <summary>
    /// Hashes the same two fields that Equals compares, so equal points share a hash code.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(X, Y);

    public override string ToString() => $"({X}; {Y})";
}
