using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Время: не меньше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Time : IEquatable<Time>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly Time Default = new(Second.Zero);

    private Time(Second second)
    {
        Second = second;
    }

    public Second Second { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static Time CreateOrThrow(Second value) =>
        value.Value >= 0 ? new Time(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    public bool Equals(Time other) => Second.Equals(other.Second);

    public override bool Equals(object? obj) => obj is Time other && Equals(other);

    public override int GetHashCode() => Second.GetHashCode();

    public override string ToString() => Second.ToString();
}
