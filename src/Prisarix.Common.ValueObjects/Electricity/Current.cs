using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Сила тока: не меньше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Current : IEquatable<Current>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Current Default = new(Ampere.Zero);

    private Current(Ampere ampere)
    {
        Ampere = ampere;
    }

    public Ampere Ampere { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static Current CreateOrThrow(Ampere value) =>
        value.Value >= 0 ? new Current(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    public bool Equals(Current other) => Ampere.Equals(other.Ampere);

    public override bool Equals(object? obj) => obj is Current other && Equals(other);

    public override int GetHashCode() => Ampere.GetHashCode();

    public override string ToString() => Ampere.ToString();
}
