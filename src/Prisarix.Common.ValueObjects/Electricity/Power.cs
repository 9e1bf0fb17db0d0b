using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Мощность: не меньше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Power : IEquatable<Power>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Power Default = new(Watt.Zero);

    private Power(Watt watt)
    {
        Watt = watt;
    }

    public Watt Watt { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static Power CreateOrThrow(Watt value) =>
        value.Value >= 0 ? new Power(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    public bool Equals(Power other) => Watt.Equals(other.Watt);

    public override bool Equals(object? obj) => obj is Power other && Equals(other);

    public override int GetHashCode() => Watt.GetHashCode();

    public override string ToString() => Watt.ToString();
}
