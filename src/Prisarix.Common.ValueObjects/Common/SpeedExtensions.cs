using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Нулевая скорость, создание скорости и сравнение скоростей с допуском.
/// </summary>
public static class SpeedExtensions
{
    extension(Speed speed)
    {
        /// <summary>
        /// Допуск сравнения скоростей.
        /// </summary>
        public static MeterPerSecond Epsilon => MeterPerSecond.Epsilon;

        /// <summary>
        /// Нулевая скорость.
        /// </summary>
        public static Speed Zero => Speed.Default;

        /// <summary>
        /// Создаёт значение или бросает <see cref="ArgumentOutOfRangeException"/>, если значение недопустимо.
        /// </summary>
        public static Speed CreateOrThrow(MeterPerSecond value) =>
            Speed.TryCreate(value, out var result) ? result : throw new ArgumentOutOfRangeException(nameof(value), value, null);

        /// <summary>
        /// Больше ли скорость другой более чем на допуск.
        /// </summary>
        public bool GreaterThan(Speed other, MeterPerSecond epsilon) => speed.MeterPerSecond.GreaterThan(other.MeterPerSecond, epsilon);

        /// <summary>
        /// Меньше ли скорость другой более чем на допуск.
        /// </summary>
        public bool LessThan(Speed other, MeterPerSecond epsilon) => speed.MeterPerSecond.LessThan(other.MeterPerSecond, epsilon);
    }
}
