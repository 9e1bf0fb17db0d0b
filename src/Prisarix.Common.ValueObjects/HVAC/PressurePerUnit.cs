using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.HVAC;

/// <summary>
/// Удельные потери давления на единицу длины: неотрицательные.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct PressurePerUnit
{
    private PressurePerUnit(PascalPerMeter pascalPerMeter)
    {
        PascalPerMeter = pascalPerMeter;
    }

    public PascalPerMeter PascalPerMeter { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static PressurePerUnit CreateOrThrow(PascalPerMeter value) =>
        value.Value >= 0 ? new PressurePerUnit(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);
}
