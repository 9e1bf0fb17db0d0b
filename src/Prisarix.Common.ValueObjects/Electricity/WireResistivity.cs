using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Погонное сопротивление провода: не меньше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct WireResistivity : IEquatable<WireResistivity>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly WireResistivity Default = new(OhmPerMeter.Zero);

    private WireResistivity(OhmPerMeter ohmPerMeter)
    {
        OhmPerMeter = ohmPerMeter;
    }

    public OhmPerMeter OhmPerMeter { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static WireResistivity CreateOrThrow(OhmPerMeter value) =>
        value.Value >= 0 ? new WireResistivity(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    public bool Equals(WireResistivity other) => OhmPerMeter.Equals(other.OhmPerMeter);

    public override bool Equals(object? obj) => obj is WireResistivity other && Equals(other);

    public override int GetHashCode() => OhmPerMeter.GetHashCode();

    public override string ToString() => OhmPerMeter.ToString();
}
