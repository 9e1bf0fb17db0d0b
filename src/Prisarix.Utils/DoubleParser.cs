using System;
using System.Globalization;

namespace Prisarix.Utils
{
    /// <summary>
    /// Текстовая форма чисел с плавающей точкой.
    /// </summary>
    public static class DoubleParser
    {
        /// <summary>
        /// Кратчайшая точная запись числа; без формата — в инвариантной культуре.
        /// </summary>
        public static string ToString(double value, IFormatProvider? provider)
        {
            return value.ToString("R", provider ?? CultureInfo.InvariantCulture);
        }
    }
}
