using System;
using System.Linq;
using NaturalSort.Extension;

namespace Prisarix.Common.StringFormatUtils
{
    /// <summary>
    /// Сравнение строк с числами по значению чисел: "A2" идёт раньше "A10".
    /// </summary>
    public static class StringWithNumbersComparerHelper
    {
        private static readonly NaturalSortComparer[] Comparers =
            Enum.GetValues<StringComparison>().Select(comparison => new NaturalSortComparer(comparison)).ToArray();

        /// <summary>
        /// Сравнивает строки, числа в которых сравниваются как числа, остальное — по
        /// <paramref name="comparison" />.
        /// </summary>
        public static int Compare(string? x, string? y, StringComparison comparison)
        {
            return Comparers[(int)comparison].Compare(x, y);
        }
    }
}
