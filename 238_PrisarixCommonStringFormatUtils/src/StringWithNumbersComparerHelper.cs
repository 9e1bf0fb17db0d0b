using System;
using NaturalSort.Extension;

namespace Prisarix.Common.StringFormatUtils
{
    /// <summary>
    /// Сравнение строк с числами по значению чисел: "A2" идёт раньше "A10".
    /// </summary>
    public static class StringWithNumbersComparerHelper
    {
        /// <summary>
        /// Сравнивает строки, числа в которых сравниваются как числа, остальное — по
        /// <paramref name="comparison" />.
        /// </summary>
        public static int Compare(string? x, string? y, StringComparison comparison)
        {
            return new NaturalSortComparer(comparison).Compare(x, y);
        }
    }
}
