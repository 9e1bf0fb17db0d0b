using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Сравнение <see cref="Pressure"/> с допуском.
/// </summary>
public static class PressureComparisonExtensions
{
    extension(Pressure pressure)
    {
        /// <summary>
        /// Допуск сравнения: <see cref="Pascal.Epsilon"/>.
        /// </summary>
        public static Pascal Epsilon => Pascal.Epsilon;

        /// <summary>
        /// Больше ли значение другого более чем на допуск.
        /// </summary>
        public bool GreaterThan(Pressure other, Pascal epsilon) => pressure.Pascal.GreaterThan(other.Pascal, epsilon);
    }

    /// <summary>
    /// Истина, если значения отличаются не больше чем на <paramref name="epsilon"/>.
    /// </summary>
    public static bool Equals(this Pressure pressure, Pressure other, Pascal epsilon) => pressure.Pascal.Equals(other.Pascal, epsilon);
}
