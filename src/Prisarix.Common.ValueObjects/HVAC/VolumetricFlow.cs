/*
 * Holds a volumetric flow as a read-only wrapper around a CubicMeterPerSecond whose value is zero
 * or more. TryCreate is the public way to build one, and the zero Default fills the result when
 * the check fails. Equality, hashing and text defer to the wrapped value, while extension classes
 * add the tolerance-based comparisons and the arithmetic operators.
 */
using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.HVAC;

/// <summary>
/// Объёмный расход: неотрицательный.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct VolumetricFlow : IEquatable<VolumetricFlow>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly VolumetricFlow Default = new(CubicMeterPerSecond.Zero);

    private VolumetricFlow(CubicMeterPerSecond cubicMeterPerSecond)
    {
        CubicMeterPerSecond = cubicMeterPerSecond;
    }

    public CubicMeterPerSecond CubicMeterPerSecond { get; }

    /// <summary>
    /// Создаёт значение; false, если значение вне допустимого диапазона.
    /// </summary>
    public static bool TryCreate(CubicMeterPerSecond value, out VolumetricFlow result)
    {
        // Zero passes, so a still flow is valid; for example, -0.5 fails here and the method
        // returns false with Default.
        if (value.Value >= 0)
        {
            result = new VolumetricFlow(value);
            return true;
        }

        result = Default;
        return false;
    }

    public bool Equals(VolumetricFlow other) => CubicMeterPerSecond.Equals(other.CubicMeterPerSecond);

    public override bool Equals(object? obj) => obj is VolumetricFlow other && Equals(other);

    public override int GetHashCode() => CubicMeterPerSecond.GetHashCode();

    public override string ToString() => CubicMeterPerSecond.ToString();
}
