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

    /// <summary>
    /// Четверть пи (45°), половина пи (90°), пи (180°), полтора пи (270°) и два пи (360°).
    /// </summary>
    public static readonly Angle QuarterPi = new(Radian.QuarterPi);
    public static readonly Angle HalfPi = new(Radian.HalfPi);
    public static readonly Angle Pi = new(Radian.Pi);
    public static readonly Angle PiAndHalf = new(Radian.PiAndHalf);
    public static readonly Angle TwoPi = new(Radian.TwoPi);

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

    /// <summary>
    /// Арксинус: угол от -пи/2 до пи/2, синус которого равен <paramref name="sine"/>.
    /// </summary>
    public static Angle Asin(double sine) => new(Radian.Asin(sine));

    /// <summary>
    /// Арккосинус (от 0 до пи) и арктангенс (от -пи/2 до пи/2).
    /// </summary>
    public static Angle Acos(double cosine) => new(Radian.Acos(cosine));

    public static Angle Atan(double tangent) => new(Radian.Atan(tangent));

    /// <summary>
    /// Угол точки (<paramref name="x"/>, <paramref name="y"/>), от -пи до пи (знаки обоих аргументов учитываются).
    /// </summary>
    public static Angle Atan2(double y, double x) => new(Radian.Atan2(y, x));

    /// <summary>
    /// Синус, косинус и тангенс угла.
    /// </summary>
    public static double Sin(Angle angle) => Radian.Sin(angle.Radian);

    public static double Cos(Angle angle) => Radian.Cos(angle.Radian);

    public static double Tan(Angle angle) => Radian.Tan(angle.Radian);

    public static Angle operator +(Angle left, Angle right) => new(left.Radians + right.Radians);

    public static Angle operator -(Angle left, Angle right) => new(left.Radians - right.Radians);

    public static Angle operator -(Angle angle) => new(-angle.Radians);

    public static Angle operator *(Angle angle, double scalar) => new(angle.Radians * scalar);

    public static Angle operator *(double scalar, Angle angle) => new(scalar * angle.Radians);

    public static Angle operator /(Angle angle, double scalar) => new(angle.Radians / scalar);

    public bool Equals(Angle other) => Radians.Equals(other.Radians);

    public override bool Equals(object? obj) => obj is Angle other && Equals(other);

    public override int GetHashCode() => Radians.GetHashCode();

    public override string ToString() => $"{Radians} rad";
}
