using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Габаритный прямоугольник на плоскости, выровненный по осям: наибольшая и наименьшая точки.
/// Значение по умолчанию — пустой габарит (<see cref="None"/>).
/// </summary>
[PublicAPI]
public readonly partial struct BoundingBox2D : IEquatable<BoundingBox2D>
{
    /// <summary>
    /// Пустой габарит: не содержит ни одной точки.
    /// </summary>
    public static readonly BoundingBox2D None = default;

    private readonly bool _isSet;

    private BoundingBox2D(in Position2D max, in Position2D min)
    {
        Max = max;
        Min = min;
        _isSet = true;
    }

    public Position2D Max { get; }

    public Position2D Min { get; }

    /// <summary>
    /// Габарит двух точек, заданных в любом порядке.
    /// </summary>
    public static BoundingBox2D Create(Position2D first, Position2D second) =>
        new(new Position2D(Meter.Max(first.X, second.X), Meter.Max(first.Y, second.Y)),
            new Position2D(Meter.Min(first.X, second.X), Meter.Min(first.Y, second.Y)));

    /// <summary>
    /// Истина для пустого габарита.
    /// </summary>
    public bool IsNone() => !_isSet;

    /// <summary>
    /// Лежит ли точка внутри габарита или на его границе; в пустом габарите точек нет.
    /// </summary>
    public bool IsInside(Position2D point) =>
        _isSet && point.X >= Min.X && point.X <= Max.X && point.Y >= Min.Y && point.Y <= Max.Y;

    public bool Equals(BoundingBox2D other) => _isSet == other._isSet && Max.Equals(other.Max) && Min.Equals(other.Min);

    public override bool Equals(object? obj) => obj is BoundingBox2D other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(_isSet, Max, Min);
}
