using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Сравнение <see cref="Power"/> с допуском.
/// </summary>
public static class PowerComparisonExtensions
{
    extension(Power power)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Watt.Epsilon"/>.
        /// </summary>
        public static Watt Epsilon => Watt.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Power other, Watt epsilon) => power.Watt.GreaterThan(other.Watt, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Power power, Power other, Watt epsilon) => power.Watt.Equals(other.Watt, epsilon);
}
