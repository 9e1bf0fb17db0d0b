using System;
using System.Collections.Generic;
using Prisarix.Common.Guard;

namespace Prisarix.Extensions;

/// <summary>
/// Вспомогательные операции над словарями.
/// </summary>
public static class DictionaryExtensions
{
    /// <summary>
    /// Возвращает значение по ключу; если его нет, создаёт его через <paramref name="valueFactory"/>,
    /// добавляет в словарь и возвращает.
    /// </summary>
    public static TValue GetOrAdd<TKey, TValue>(
        this IDictionary<TKey, TValue> dictionary,
        TKey key,
        Func<TValue> valueFactory)
    {
        ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));
        ThrowIf.Argument.IsNull(valueFactory, nameof(valueFactory));

        if (!dictionary.TryGetValue(key, out var value))
        {
            value = valueFactory();
            dictionary.Add(key, value);
        }

        return value;
    }

    /// <summary>
    /// Returns the value of the key; when there is none, creates it from the key through
    /// <paramref name="valueFactory"/>, adds it and returns it.
    /// </summary>
    public static TValue GetOrAdd<TKey, TValue>(
        this IDictionary<TKey, TValue> dictionary,
        TKey key,
        Func<TKey, TValue> valueFactory)
    {
        ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));
        ThrowIf.Argument.IsNull(valueFactory, nameof(valueFactory));

        if (!dictionary.TryGetValue(key, out var value))
        {
            value = valueFactory(key);
            dictionary.Add(key, value);
        }

        return value;
    }
}
