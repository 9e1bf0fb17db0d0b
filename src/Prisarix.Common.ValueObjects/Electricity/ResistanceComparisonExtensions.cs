using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Сравнение <see cref="Resistance"/> с допуском.
/// </summary>
public static class ResistanceComparisonExtensions
{
    extension(Resistance resistance)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Ohm.Epsilon"/>.
        /// </summary>
        public static Ohm Epsilon => Ohm.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Resistance other, Ohm epsilon) => resistance.Ohm.GreaterThan(other.Ohm, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Resistance resistance, Resistance other, Ohm epsilon) => resistance.Ohm.Equals(other.Ohm, epsilon);
}
