using System;
using System.Globalization;

namespace Prisarix.Extensions
{
    /// <summary>
    /// Операции с числами, которыми пользуются библиотеки объектов (в дополнение к общим расширениям).
    /// </summary>
    public static class PrisarixLibraryDoubleExtensions
    {
        /// <summary>
        /// Точность сравнения чисел
        /// </summary>
        public const double Epsilon = 1e-9;

        /// <summary>
        /// Отрицательно ли число или равно нулю с точностью <see cref="Epsilon"/>.
        /// </summary>
        public static bool NegativeOrZero(this double value) => value < Epsilon;

        /// <summary>
        /// Линейная интерполяция: значение в точке <paramref name="x"/> на прямой через точки
        /// (<paramref name="x1"/>, <paramref name="y1"/>) и (<paramref name="x2"/>, <paramref name="y2"/>).
        /// При совпадающих x1 и x2 — <paramref name="y1"/>.
        /// </summary>
        public static double Interpolate(this double x, double x1, double x2, double y1, double y2)
        {
            double dx = x2 - x1;
            if (Math.Abs(dx) < Epsilon)
            {
                return y1;
            }
            return y1 + (x - x1) * (y2 - y1) / dx;
        }

        /// <summary>
        /// Запись числа в инвариантной культуре; без формата — кратчайшая точная запись.
        /// </summary>
        public static string ToInvariantString(this double value, string? format) =>
            value.ToString(format ?? "R", CultureInfo.InvariantCulture);
    }
}
