using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Вектор смещения в пространстве модели: три составляющие в метрах.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct SpaceVector : IEquatable<SpaceVector>
{
    /// <summary>
    /// Нулевой вектор.
    /// </summary>
    public static readonly SpaceVector Zero = new(Meter.Zero, Meter.Zero, Meter.Zero);

    public SpaceVector(Meter x, Meter y, Meter z)
    {
        X = x;
        Y = y;
        Z = z;
    }

    public Meter X { get; }

    public Meter Y { get; }

    public Meter Z { get; }

    /// <summary>
    /// Единичный вектор направления; с нулевым вектором поступают по <paramref name="zeroVectorStrategy"/>.
    /// </summary>
    public Vector3 Normalize(ZeroVectorStrategy zeroVectorStrategy) =>
        new Vector3(X.Value, Y.Value, Z.Value).Normalize(zeroVectorStrategy);

    public bool Equals(SpaceVector other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);

    public override bool Equals(object? obj) => obj is SpaceVector other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(X, Y, Z);

    public override string ToString() => $"({X}; {Y}; {Z})";
}
