using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Сравнение последовательностей без учёта порядка.
/// </summary>
public static class SequenceComparisonExtensions
{
    /// <summary>
    /// Содержат ли две последовательности одни и те же элементы, каждый столько же раз, в любом
    /// порядке: [a, b, a] и [a, a, b] - да, [a, b] и [a, b, b] - нет.
    /// </summary>
    public static bool SequenceContainsSameElements<T>(
        this IEnumerable<T> sequence,
        IEnumerable<T> sequenceToCompare,
        IEqualityComparer<T>? comparer = null)
    {
        ThrowIf.Argument.IsNull(sequence, nameof(sequence));
        ThrowIf.Argument.IsNull(sequenceToCompare, nameof(sequenceToCompare));

        var counts = new Dictionary<T, int>(comparer ?? EqualityComparer<T>.Default);
        var nullCount = 0;

        foreach (var item in sequence)
        {
            if (item is null)
            {
                nullCount++;
                continue;
            }

            counts.TryGetValue(item, out var count);
            counts[item] = count + 1;
        }

        foreach (var item in sequenceToCompare)
        {
            if (item is null)
            {
                if (--nullCount < 0)
                {
                    return false;
                }

                continue;
            }

            if (!counts.TryGetValue(item, out var count) || count == 0)
            {
                return false;
            }

            counts[item] = count - 1;
        }

        if (nullCount != 0)
        {
            return false;
        }

        foreach (var count in counts.Values)
        {
            if (count != 0)
            {
                return false;
            }
        }

        return true;
    }
}
