using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Lighting;

/// <summary>
/// Сравнение <see cref="Luminance"/> с допуском.
/// </summary>
public static class LuminanceComparisonExtensions
{
    extension(Luminance luminance)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="CandelaPerSquareMeter.Epsilon"/>.
        /// </summary>
        public static CandelaPerSquareMeter Epsilon => CandelaPerSquareMeter.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Luminance other, CandelaPerSquareMeter epsilon) => luminance.CandelaPerSquareMeter.GreaterThan(other.CandelaPerSquareMeter, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Luminance luminance, Luminance other, CandelaPerSquareMeter epsilon) => luminance.CandelaPerSquareMeter.Equals(other.CandelaPerSquareMeter, epsilon);
}
