/*
 * Holds a mass as a read-only wrapper around a Kilogram whose value is zero or more. The private
 * constructor leaves TryCreate as the public way to build one. Equality, hashing and text all
 * defer to the wrapped Kilogram.
 */
using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Масса: неотрицательная.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Weight : IEquatable<Weight>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Weight Default = new(Kilogram.Zero);

    private Weight(Kilogram kilogram)
    {
        Kilogram = kilogram;
    }

    public Kilogram Kilogram { get; }

    /// <summary>
    /// Создаёт значение; false, если значение вне допустимого диапазона.
    /// </summary>
    public static bool TryCreate(Kilogram value, out Weight result)
    {
        if (value.Value >= 0)
        {
            result = new Weight(value);
            return true;
        }

        // An out parameter must be assigned, so a rejected value yields the zero Default. Callers
        // must read the return value to tell a rejection from a real zero.
        result = Default;
        return false;
    }

    public bool Equals(Weight other) => Kilogram.Equals(other.Kilogram);

    public override bool Equals(object? obj) => obj is Weight other && Equals(other);

    public override int GetHashCode() => Kilogram.GetHashCode();

    public override string ToString() => Kilogram.ToString();
}
