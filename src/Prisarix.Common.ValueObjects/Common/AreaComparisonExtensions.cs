using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Сравнение <see cref="Area"/> с допуском.
/// </summary>
public static class AreaComparisonExtensions
{
    extension(Area area)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="SquareMeter.Epsilon"/>.
        /// </summary>
        public static SquareMeter Epsilon => SquareMeter.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Area other, SquareMeter epsilon) => area.SquareMeter.GreaterThan(other.SquareMeter, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Area area, Area other, SquareMeter epsilon) => area.SquareMeter.Equals(other.SquareMeter, epsilon);
}
