using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Погонная масса: не меньше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct LinearWeight : IEquatable<LinearWeight>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly LinearWeight Default = new(KilogramPerMeter.Zero);

    private LinearWeight(KilogramPerMeter kilogramPerMeter)
    {
        KilogramPerMeter = kilogramPerMeter;
    }

    public KilogramPerMeter KilogramPerMeter { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static LinearWeight CreateOrThrow(KilogramPerMeter value) =>
        value.Value >= 0 ? new LinearWeight(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    public bool Equals(LinearWeight other) => KilogramPerMeter.Equals(other.KilogramPerMeter);

    public override bool Equals(object? obj) => obj is LinearWeight other && Equals(other);

    public override int GetHashCode() => KilogramPerMeter.GetHashCode();

    public override string ToString() => KilogramPerMeter.ToString();
}
