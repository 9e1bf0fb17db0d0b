using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Арифметика скоростей для аэродинамических расчётов.
/// </summary>
public static class SpeedCalculationExtensions
{
    extension(Speed speed)
    {
        /// <summary>
        /// Сумма скоростей.
        /// </summary>
        public static Speed operator +(Speed left, Speed right) => Speed.CreateOrThrow(left.MeterPerSecond + right.MeterPerSecond);

        /// <summary>
        /// Разность скоростей.
        /// </summary>
        public static MeterPerSecond operator -(Speed left, Speed right) => left.MeterPerSecond - right.MeterPerSecond;

        /// <summary>
        /// Отношение скоростей.
        /// </summary>
        public static double operator /(Speed left, Speed right) => left.MeterPerSecond / right.MeterPerSecond;

        /// <summary>
        /// Скорость, умноженная на число.
        /// </summary>
        public static MeterPerSecond operator *(Speed left, double scale) => left.MeterPerSecond * scale;

        /// <summary>
        /// Скорость, умноженная на число.
        /// </summary>
        public static MeterPerSecond operator *(double scale, Speed right) => scale * right.MeterPerSecond;

        /// <summary>
        /// Больше ли скорость другой или равна ей с допуском.
        /// </summary>
        public bool GreaterThanOrEqual(Speed other, MeterPerSecond epsilon) => speed.MeterPerSecond.GreaterThanOrEqual(other.MeterPerSecond, epsilon);
    }
}
