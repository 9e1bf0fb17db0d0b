using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Сопротивление: не меньше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Resistance : IEquatable<Resistance>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Resistance Default = new(new Ohm(0));

    private Resistance(Ohm ohm)
    {
        Ohm = ohm;
    }

    public Ohm Ohm { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static Resistance CreateOrThrow(Ohm value) =>
        value.Value >= 0 ? new Resistance(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    public bool Equals(Resistance other) => Ohm.Equals(other.Ohm);

    public override bool Equals(object? obj) => obj is Resistance other && Equals(other);

    public override int GetHashCode() => Ohm.GetHashCode();

    public override string ToString() => Ohm.ToString();
}
