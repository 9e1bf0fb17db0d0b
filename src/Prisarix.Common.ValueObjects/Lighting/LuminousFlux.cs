using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Lighting;

/// <summary>
/// Световой поток: не меньше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct LuminousFlux : IEquatable<LuminousFlux>
{
    /// <summary>
    /// Значение по умолчанию: ноль.
    /// </summary>
    public static readonly LuminousFlux Default = new(Lumen.Zero);

    private LuminousFlux(Lumen lumen)
    {
        Lumen = lumen;
    }

    public Lumen Lumen { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static LuminousFlux CreateOrThrow(Lumen value) =>
        value.Value >= 0 ? new LuminousFlux(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);

    public bool Equals(LuminousFlux other) => Lumen.Equals(other.Lumen);

    public override bool Equals(object? obj) => obj is LuminousFlux other && Equals(other);

    public override int GetHashCode() => Lumen.GetHashCode();

    public override string ToString() => Lumen.ToString();
}
