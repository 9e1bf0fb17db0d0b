using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Длина: неотрицательное расстояние.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Length : IEquatable<Length>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Length Default = new(Meter.Zero);

    /// <summary>
    /// Наименьшая допустимая длина: ноль.
    /// </summary>
    public static readonly Length MinValue = new(Meter.Zero);

    private Length(Meter meter)
    {
        Meter = meter;
    }

    public Meter Meter { get; }

    /// <summary>
    /// Создаёт значение; false, если значение вне допустимого диапазона.
    /// </summary>
    public static bool TryCreate(Meter value, out Length result)
    {
        if (value.Value >= 0)
        {
            result = new Length(value);
            return true;
        }

        result = Default;
        return false;
    }

    /// <summary>
    /// Большая из двух длин.
    /// </summary>
    public static Length Max(Length first, Length second) => first.Meter >= second.Meter ? first : second;

    /// <summary>
    /// Меньшая из двух длин.
    /// </summary>
    public static Length Min(Length first, Length second) => first.Meter <= second.Meter ? first : second;

    public bool Equals(Length other) => Meter.Equals(other.Meter);

    public override bool Equals(object? obj) => obj is Length other && Equals(other);

    public override int GetHashCode() => Meter.GetHashCode();

    public override string ToString() => Meter.ToString();

    // In the type, as formulas multiply a length ("{DistanceBetweenElements} * (SequenceNumber() * 1.0)"): a formula's
    // expression tree finds only the operators its operands' types declare.
    public static Meter operator *(Length length, double factor) => length.Meter * factor;

    public static Meter operator *(double factor, Length length) => factor * length.Meter;
}
