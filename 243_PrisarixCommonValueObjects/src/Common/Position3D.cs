using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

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

    public bool Equals(Position3D other) => X.Equals(other.X) && Y.Equals(other.Y) && Z.Equals(other.Z);

    public override bool Equals(object? obj) => obj is Position3D other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(X, Y, Z);

    public override string ToString() => $"({X}; {Y}; {Z})";
}
