using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Electricity;

/// <summary>
/// Сравнение <see cref="WireResistivity"/> с допуском.
/// </summary>
public static class WireResistivityComparisonExtensions
{
    extension(WireResistivity wireResistivity)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="OhmPerMeter.Epsilon"/>.
        /// </summary>
        public static OhmPerMeter Epsilon => OhmPerMeter.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(WireResistivity other, OhmPerMeter epsilon) => wireResistivity.OhmPerMeter.GreaterThan(other.OhmPerMeter, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this WireResistivity wireResistivity, WireResistivity other, OhmPerMeter epsilon) => wireResistivity.OhmPerMeter.Equals(other.OhmPerMeter, epsilon);
}
