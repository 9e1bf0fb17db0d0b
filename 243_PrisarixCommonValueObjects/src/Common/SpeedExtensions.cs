using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Сравнение скоростей с допуском.
/// </summary>
public static class SpeedExtensions
{
    private static readonly Speed SpeedEpsilon = Speed.TryCreate(MeterPerSecond.Epsilon, out var epsilon) ? epsilon : Speed.Default;

    extension(Speed speed)
    {
        /// <summary>
        /// Допуск сравнения скоростей (<see cref="MeterPerSecond.Epsilon"/>).
        /// </summary>
        public static Speed Epsilon => SpeedEpsilon;

        /// <summary>
        /// Больше ли скорость другой более чем на допуск.
        /// </summary>
        public bool GreaterThan(Speed other, Speed epsilon) => speed.MeterPerSecond.GreaterThan(other.MeterPerSecond, epsilon.MeterPerSecond);

        /// <summary>
        /// Меньше ли скорость другой более чем на допуск.
        /// </summary>
        public bool LessThan(Speed other, Speed epsilon) => speed.MeterPerSecond.LessThan(other.MeterPerSecond, epsilon.MeterPerSecond);
    }
}
