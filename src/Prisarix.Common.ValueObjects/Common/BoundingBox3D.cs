using JetBrains.Annotations;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Габаритный параллелепипед, выровненный по осям: наибольшая и наименьшая точки.
/// Значение по умолчанию — пустой габарит (<see cref="None"/>).
/// </summary>
[PublicAPI]
[Serializable]
public readonly partial struct BoundingBox3D : IEquatable<BoundingBox3D>
{
    /// <summary>
    /// Пустой габарит: не содержит ни одной точки.
    /// </summary>
    public static readonly BoundingBox3D None = default;

    private readonly bool _isSet;

    public BoundingBox3D(in Position3D max, in Position3D min)
    {
        Max = max;
        Min = min;
        _isSet = true;
    }

    public Position3D Max { get; }

    public Position3D Min { get; }

    /// <summary>
    /// Истина для пустого габарита.
    /// </summary>
    public bool IsNone() => !_isSet;

    public bool Equals(BoundingBox3D other) => _isSet == other._isSet && Max.Equals(other.Max) && Min.Equals(other.Min);

    public override bool Equals(object? obj) => obj is BoundingBox3D other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(_isSet, Max, Min);
}
