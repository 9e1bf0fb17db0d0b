/*
 * Holds a luminance as a read-only wrapper around a CandelaPerSquareMeter whose value is zero or
 * more. It is built through CreateOrThrow, which throws ArgumentOutOfRangeException with the
 * rejected value when that value is below zero. Equality, hashing and text defer to the wrapped
 * value, and LuminanceComparisonExtensions adds the comparison with a tolerance.
 */
using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Lighting;

/// <summary>
/// Яркость: не меньше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Luminance : IEquatable<Luminance>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Luminance Default = new(CandelaPerSquareMeter.Zero);

    private Luminance(CandelaPerSquareMeter candelaPerSquareMeter)
    {
        CandelaPerSquareMeter = candelaPerSquareMeter;
    }

    public CandelaPerSquareMeter CandelaPerSquareMeter { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static Luminance CreateOrThrow(CandelaPerSquareMeter value) =>
        value.Value >= 0 ? new Luminance(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    /// <summary>
    /// This is an exact comparison; for computed values, use the Equals overload that takes an
    /// epsilon.
    /// </summary>
    public bool Equals(Luminance other) => CandelaPerSquareMeter.Equals(other.CandelaPerSquareMeter);

    public override bool Equals(object? obj) => obj is Luminance other && Equals(other);

    public override int GetHashCode() => CandelaPerSquareMeter.GetHashCode();

    public override string ToString() => CandelaPerSquareMeter.ToString();
}
