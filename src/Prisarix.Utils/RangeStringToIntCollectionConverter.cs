/*
 * Formats a set of integers as a comma-separated list in which runs of consecutive values collapse
 * to "start-end".
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Prisarix.Utils
{
    /// <summary>
    /// Запись набора целых чисел диапазонами: 1, 2, 3, 5 → «1-3, 5».
    /// </summary>
    public static class RangeStringToIntCollectionConverter
    {
        /// <summary>
        /// Запись набора чисел диапазонами (по возрастанию, без повторов).
        /// </summary>
        public static string IntCollectionToRangeString(IEnumerable<int> values, IFormatProvider? provider)
        {
            Guard.ThrowIf.Argument.IsNull(values, nameof(values));
            provider ??= CultureInfo.InvariantCulture;
            // Removes duplicates and sorts first, so {5, 3, 2, 1, 2} becomes 1, 2, 3, 5. An empty
            // input gives an empty string.
            int[] sorted = values.Distinct().OrderBy(v => v).ToArray();
            var parts = new List<string>();
            for (int i = 0; i < sorted.Length;)
            {
                int start = sorted[i];
                int end = start;
                // Extends the run while the next value is exactly one more. For 1, 2, 3, 5 it
                // stops at 3, and the i++ below moves on to 5, giving "1-3, 5".
                while (i + 1 < sorted.Length && sorted[i + 1] == end + 1)
                {
                    end = sorted[++i];
                }
                i++;
                parts.Add(start == end ? start.ToString(provider) : $"{start.ToString(provider)}-{end.ToString(provider)}");
            }
            return string.Join(", ", parts);
        }
    }
}
