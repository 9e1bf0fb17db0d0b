using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Напряжение: не меньше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Voltage : IEquatable<Voltage>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Voltage Default = new(Volt.Zero);

    private Voltage(Volt volt)
    {
        Volt = volt;
    }

    public Volt Volt { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static Voltage CreateOrThrow(Volt value) =>
        value.Value >= 0 ? new Voltage(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    public bool Equals(Voltage other) => Volt.Equals(other.Volt);

    public override bool Equals(object? obj) => obj is Voltage other && Equals(other);

    public override int GetHashCode() => Volt.GetHashCode();

    public override string ToString() => Volt.ToString();
}
