using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Денежная сумма в условных единицах: не меньше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Money : IEquatable<Money>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Money Default = new(ConventionalUnits.Zero);

    private Money(ConventionalUnits conventionalUnits)
    {
        ConventionalUnits = conventionalUnits;
    }

    public ConventionalUnits ConventionalUnits { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static Money CreateOrThrow(ConventionalUnits value) =>
        value.Value >= 0 ? new Money(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    public bool Equals(Money other) => ConventionalUnits.Equals(other.ConventionalUnits);

    public override bool Equals(object? obj) => obj is Money other && Equals(other);

    public override int GetHashCode() => ConventionalUnits.GetHashCode();

    public override string ToString() => ConventionalUnits.ToString();
}
