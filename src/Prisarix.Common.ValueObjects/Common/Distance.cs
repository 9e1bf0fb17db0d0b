using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Расстояние (длина со знаком).
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Distance : IEquatable<Distance>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Distance Default = new(Meter.Zero);

    /// <summary>
    /// Нулевое расстояние.
    /// </summary>
    public static readonly Distance Zero = new(Meter.Zero);

    private Distance(Meter meter)
    {
        Meter = meter;
    }

    public Meter Meter { get; }

    /// <summary>
    /// Создаёт значение; допустимо любое конечное значение единицы.
    /// </summary>
    public static bool TryCreate(Meter value, out Distance result)
    {
        result = new Distance(value);
        return true;
    }

    /// <summary>
    /// Создаёт значение или бросает <see cref="ArgumentOutOfRangeException"/>, если значение недопустимо.
    /// </summary>
    public static Distance CreateOrThrow(Meter value) =>
        TryCreate(value, out var result) ? result : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    /// <summary>
    /// Длина как расстояние: та же величина.
    /// </summary>
    public static explicit operator Distance(Length length) => new(length.Meter);

    // The arithmetic formulas do (Eldeza.ExpressionEvaluator.CommonFunctions's repeater formulas, "AxisLength(...) - {BeginOffset}") stands in the type:
    // a formula's expression tree finds only the operators its operands' types declare.
    public static Meter operator +(Meter left, Distance right) => left + right.Meter;

    public static Meter operator -(Meter left, Distance right) => left - right.Meter;

    public static Meter operator -(Distance left, Distance right) => left.Meter - right.Meter;

    /// <summary>
    /// A formula's Meter result taken as a Distance property's value (the repeater's TargetLength formula).
    /// </summary>
    public static explicit operator Distance(Meter meter) => new(meter);

    public bool Equals(Distance other) => Meter.Equals(other.Meter);

    public override bool Equals(object? obj) => obj is Distance other && Equals(other);

    public override int GetHashCode() => Meter.GetHashCode();

    public override string ToString() => Meter.ToString();
}
