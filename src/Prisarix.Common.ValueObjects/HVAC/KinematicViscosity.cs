using JetBrains.Annotations;

using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.HVAC;

/// <summary>
/// Кинематическая вязкость: больше нуля.
/// </summary>
[PublicAPI]
[Serializable]
public readonly struct KinematicViscosity
{
    private KinematicViscosity(SquareMeterPerSecond squareMeterPerSecond)
    {
        SquareMeterPerSecond = squareMeterPerSecond;
    }

    public SquareMeterPerSecond SquareMeterPerSecond { get; }

    /// <summary>
    /// Создаёт значение; исключение, если значение вне допустимого диапазона.
    /// </summary>
    public static KinematicViscosity CreateOrThrow(SquareMeterPerSecond value) =>
        value.Value > 0 ? new KinematicViscosity(value) : throw new ArgumentOutOfRangeException(nameof(value), value, null);
}
