using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.HVAC;

/// <summary>
/// Динамическая вязкость: больше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct DynamicViscosity
{
    private DynamicViscosity(PascalSecond pascalSecond)
    {
        PascalSecond = pascalSecond;
    }

    public PascalSecond PascalSecond { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static DynamicViscosity CreateOrThrow(PascalSecond value) =>
        value.Value > 0 ? new DynamicViscosity(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);
}
