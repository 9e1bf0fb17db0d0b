using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Сравнение <see cref="Temperature"/> с допуском.
/// </summary>
public static class TemperatureComparisonExtensions
{
    extension(Temperature temperature)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Kelvin.Epsilon"/>.
        /// </summary>
        public static Kelvin Epsilon => Kelvin.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Temperature other, Kelvin epsilon) => temperature.Kelvin.GreaterThan(other.Kelvin, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Temperature temperature, Temperature other, Kelvin epsilon) => temperature.Kelvin.Equals(other.Kelvin, epsilon);
}
