using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.HVAC;

/// <summary>
/// Сравнение <see cref="VolumetricFlow"/> с допуском.
/// </summary>
public static class VolumetricFlowComparisonExtensions
{
    extension(VolumetricFlow volumetricFlow)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="CubicMeterPerSecond.Epsilon"/>.
        /// </summary>
        public static CubicMeterPerSecond Epsilon => CubicMeterPerSecond.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(VolumetricFlow other, CubicMeterPerSecond epsilon) => volumetricFlow.CubicMeterPerSecond.GreaterThan(other.CubicMeterPerSecond, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this VolumetricFlow volumetricFlow, VolumetricFlow other, CubicMeterPerSecond epsilon) => volumetricFlow.CubicMeterPerSecond.Equals(other.CubicMeterPerSecond, epsilon);
}
