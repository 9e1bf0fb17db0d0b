using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Удаление из словаря с возвратом удалённого значения.
/// </summary>
public static class DictionaryRemoveAndGetExtensions
{
    /// <summary>
    /// Удаляет ключ и возвращает его значение; отсутствующий ключ даёт <see cref="KeyNotFoundException"/>.
    /// </summary>
    public static TValue RemoveAndGet<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
        where TKey : notnull
    {
        ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));

        if (!dictionary.Remove(key, out var value))
        {
            throw new KeyNotFoundException($"The key '{key}' was not found.");
        }

        return value;
    }
}
