using Prisarix.Common.InternationalSystemOfUnits;

namespace Prisarix.Common.ValueObjects.Common;

/// <summary>
/// Арифметика и сравнение длин для расчётов сечений.
/// </summary>
public static class LengthCalculationExtensions
{
    extension(Length length)
    {
        /// <summary>
        /// Сумма длин.
        /// </summary>
        public static Length operator +(Length left, Length right) => Length.CreateOrThrow(left.Meter + right.Meter);

        /// <summary>
        /// Разность длин.
        /// </summary>
        public static Meter operator -(Length left, Length right) => left.Meter - right.Meter;

        /// <summary>
        /// Произведение длин: площадь.
        /// </summary>
        public static SquareMeter operator *(Length left, Length right) => left.Meter * right.Meter;

        /// <summary>
        /// Меньше ли длина другой более чем на допуск.
        /// </summary>
        public bool LessThan(Length other, Meter epsilon) => length.Meter.LessThan(other.Meter, epsilon);
    }
}
