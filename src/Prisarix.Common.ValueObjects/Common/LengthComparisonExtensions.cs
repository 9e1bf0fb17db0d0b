using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Сравнение <see cref="Length"/> с допуском.
/// </summary>
public static class LengthComparisonExtensions
{
    extension(Length length)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Meter.Epsilon"/>.
        /// </summary>
        public static Meter Epsilon => Meter.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Length other, Meter epsilon) => length.Meter.GreaterThan(other.Meter, epsilon);

        /// <summary>
        /// Меньше ли значение другого или отличается от него не больше чем на допуск.
        /// </summary>
        public bool LessThanOrEqual(Length other, Meter epsilon) => length.Meter.LessThanOrEqual(other.Meter, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Length length, Length other, Meter epsilon) => length.Meter.Equals(other.Meter, epsilon);
}
