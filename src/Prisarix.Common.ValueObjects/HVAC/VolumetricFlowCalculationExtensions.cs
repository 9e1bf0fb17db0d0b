using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.HVAC;

/// <summary>
/// Нулевой расход, арифметика и сравнение расходов для аэродинамических расчётов.
/// </summary>
public static class VolumetricFlowCalculationExtensions
{
    extension(VolumetricFlow volumetricFlow)
    {
        /// <summary>
        /// Нулевой расход.
        /// </summary>
        public static VolumetricFlow Zero => VolumetricFlow.Default;

        /// <summary>
        /// Сумма расходов.
        /// </summary>
        public static VolumetricFlow operator +(VolumetricFlow left, VolumetricFlow right) => VolumetricFlow.CreateOrThrow(left.CubicMeterPerSecond + right.CubicMeterPerSecond);

        /// <summary>
        /// Разность расходов.
        /// </summary>
        public static CubicMeterPerSecond operator -(VolumetricFlow left, VolumetricFlow right) => left.CubicMeterPerSecond - right.CubicMeterPerSecond;

        /// <summary>
        /// Отношение расходов.
        /// </summary>
        public static double operator /(VolumetricFlow left, VolumetricFlow right) => left.CubicMeterPerSecond / right.CubicMeterPerSecond;

        /// <summary>
        /// Меньше ли расход другого более чем на допуск.
        /// </summary>
        public bool LessThan(VolumetricFlow other, CubicMeterPerSecond epsilon) => volumetricFlow.CubicMeterPerSecond.LessThan(other.CubicMeterPerSecond, epsilon);
    }
}
