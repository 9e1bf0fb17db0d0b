/*
 * Holds a speed in metres per second, built outside the struct only through TryCreate, which
 * admits only non-negative values. Equality, hash and text all come from the wrapped value.
 */
using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Скорость: неотрицательная.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Speed : IEquatable<Speed>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Speed Default = new(MeterPerSecond.Zero);

    private Speed(MeterPerSecond meterPerSecond)
    {
        MeterPerSecond = meterPerSecond;
    }

    public MeterPerSecond MeterPerSecond { get; }

    /// <summary>
    /// Создаёт значение; false, если значение вне допустимого диапазона.
    /// </summary>
    public static bool TryCreate(MeterPerSecond value, out Speed result)
    {
        // Zero passes, so 0 m/s succeeds while -1 m/s fails.
        if (value.Value >= 0)
        {
            result = new Speed(value);
            return true;
        }

        // On failure the out value is still the zero speed, so callers must check the returned
        // bool rather than the result.
        result = Default;
        return false;
    }

    public bool Equals(Speed other) => MeterPerSecond.Equals(other.MeterPerSecond);

    public override bool Equals(object? obj) => obj is Speed other && Equals(other);

    public override int GetHashCode() => MeterPerSecond.GetHashCode();

    public override string ToString() => MeterPerSecond.ToString();
}
