using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Арифметика давлений для интерполяции потерь давления.
/// </summary>
public static class PressureCalculationExtensions
{
    extension(Pressure pressure)
    {
        /// <summary>
        /// Разность давлений.
        /// </summary>
        public static Pascal operator -(Pressure left, Pressure right) => left.Pascal - right.Pascal;

        /// <summary>
        /// Давление, увеличенное на приращение.
        /// </summary>
        public static Pascal operator +(Pressure left, Pascal right) => left.Pascal + right;
    }
}
