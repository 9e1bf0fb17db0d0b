using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Плотность: больше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct Density
{
    private Density(KilogramPerCubicMeter kilogramPerCubicMeter)
    {
        KilogramPerCubicMeter = kilogramPerCubicMeter;
    }

    public KilogramPerCubicMeter KilogramPerCubicMeter { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static Density CreateOrThrow(KilogramPerCubicMeter value) =>
        value.Value > 0 ? new Density(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);
}
