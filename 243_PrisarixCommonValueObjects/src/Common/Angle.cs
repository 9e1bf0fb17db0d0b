using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Угол в радианах.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Angle : IEquatable<Angle>
{
    /// <summary>
    /// Нулевой угол.
    /// </summary>
    public static readonly Angle Zero = new(0.0);

    public Angle(double radians)
    {
        Radians = radians;
    }

    /// <summary>
    /// Угол, заданный в единицах СИ.
    /// </summary>
    public Angle(Radian radian)
        : this(radian.Value)
    {
    }

    public double Radians { get; }

    public Radian Radian => new(Radians);

    public bool Equals(Angle other) => Radians.Equals(other.Radians);

    public override bool Equals(object? obj) => obj is Angle other && Equals(other);

    public override int GetHashCode() => Radians.GetHashCode();

    public override string ToString() => $"{Radians} rad";
}
