using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Сравнение <see cref="Weight"/> с допуском.
/// </summary>
public static class WeightComparisonExtensions
{
    extension(Weight weight)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Kilogram.Epsilon"/>.
        /// </summary>
        public static Kilogram Epsilon => Kilogram.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Weight other, Kilogram epsilon) => weight.Kilogram.GreaterThan(other.Kilogram, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Weight weight, Weight other, Kilogram epsilon) => weight.Kilogram.Equals(other.Kilogram, epsilon);
}
