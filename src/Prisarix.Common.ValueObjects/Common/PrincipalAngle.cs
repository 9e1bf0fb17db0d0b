using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Главное значение угла: больше -π и не больше π.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct PrincipalAngle : IEquatable<PrincipalAngle>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly PrincipalAngle Default = new(Radian.Zero);

    /// <summary>
    /// Наименьшее главное значение: ближайшее к -π число больше -π.
    /// </summary>
    public static readonly PrincipalAngle MinValue = CreateOrThrow(new Radian(Math.BitIncrement(-Radian.Pi.Value)));

    /// <summary>
    /// Наибольшее главное значение: π.
    /// </summary>
    public static readonly PrincipalAngle MaxValue = CreateOrThrow(Radian.Pi);

    private PrincipalAngle(Radian radian)
    {
        Radian = radian;
    }

    public Radian Radian { get; }

    /// <summary>
    /// Создаёт значение; false, если угол вне (-π, π].
    /// </summary>
    public static bool TryCreate(Radian value, out PrincipalAngle result)
    {
        if (value.Value > -Radian.Pi.Value && value.Value <= Radian.Pi.Value)
        {
            result = new PrincipalAngle(value);
            return true;
        }

        result = Default;
        return false;
    }

    /// <summary>
    /// Создаёт значение или бросает <see cref="ArgumentOutOfRangeException"/>, если угол вне (-π, π].
    /// </summary>
    public static PrincipalAngle CreateOrThrow(Radian value) =>
        TryCreate(value, out var result) ? result : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    /// <summary>
    /// Главное значение угла как угол: та же величина.
    /// </summary>
    public static implicit operator Angle(PrincipalAngle angle) => new(angle.Radian);

    public bool Equals(PrincipalAngle other) => Radian.Equals(other.Radian);

    public override bool Equals(object? obj) => obj is PrincipalAngle other && Equals(other);

    public override int GetHashCode() => Radian.GetHashCode();

    public override string ToString() => Radian.ToString();
}
