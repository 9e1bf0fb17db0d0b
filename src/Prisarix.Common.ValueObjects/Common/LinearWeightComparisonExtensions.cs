using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Сравнение <see cref="LinearWeight"/> с допуском.
/// </summary>
public static class LinearWeightComparisonExtensions
{
    extension(LinearWeight linearWeight)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="KilogramPerMeter.Epsilon"/>.
        /// </summary>
        public static KilogramPerMeter Epsilon => KilogramPerMeter.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(LinearWeight other, KilogramPerMeter epsilon) => linearWeight.KilogramPerMeter.GreaterThan(other.KilogramPerMeter, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this LinearWeight linearWeight, LinearWeight other, KilogramPerMeter epsilon) => linearWeight.KilogramPerMeter.Equals(other.KilogramPerMeter, epsilon);
}
