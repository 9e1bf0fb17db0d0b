using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Вспомогательные операции над изменяемыми коллекциями и списками.
/// </summary>
public static class CollectionExtensions
{
    /// <summary>
    /// Добавляет в коллекцию все элементы <paramref name="items"/> по порядку.
    /// </summary>
    public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
    {
        ThrowIf.Argument.IsNull(collection, nameof(collection));
        ThrowIf.Argument.IsNull(items, nameof(items));

        foreach (var item in items)
            collection.Add(item);
    }

    /// <summary>
    /// Меняет местами элементы списка с индексами <paramref name="firstIndex"/> и <paramref name="secondIndex"/>.
    /// </summary>
    public static void Swap<T>(this IList<T> list, int firstIndex, int secondIndex)
    {
        ThrowIf.Argument.IsNull(list, nameof(list));

        (list[firstIndex], list[secondIndex]) = (list[secondIndex], list[firstIndex]);
    }
}
