using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Сравнение <see cref="Voltage"/> с допуском.
/// </summary>
public static class VoltageComparisonExtensions
{
    extension(Voltage voltage)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Volt.Epsilon"/>.
        /// </summary>
        public static Volt Epsilon => Volt.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Voltage other, Volt epsilon) => voltage.Volt.GreaterThan(other.Volt, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Voltage voltage, Voltage other, Volt epsilon) => voltage.Volt.Equals(other.Volt, epsilon);
}
