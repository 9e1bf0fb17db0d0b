using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Collections.Enumerators;

/// <summary>
/// Перечислитель пар словаря только для чтения
/// </summary>
/// <typeparam name="TKey">тип ключа</typeparam>
/// <typeparam name="TValue">тип значения</typeparam>
public struct ReadOnlyDictionaryEnumerator<TKey, TValue> : IEnumerator<KeyValuePair<TKey, TValue>>
{
    private readonly IEnumerator<KeyValuePair<TKey, TValue>> _enumerator;

    /// <summary>
    /// Создаёт перечислитель перед первой парой словаря
    /// </summary>
    public ReadOnlyDictionaryEnumerator(IReadOnlyDictionary<TKey, TValue> dictionary)
    {
        Guard.ThrowIf.Argument.IsNull(dictionary, nameof(dictionary));

        _enumerator = dictionary.GetEnumerator();
    }

    /// <summary>
    /// Текущая пара
    /// </summary>
    public KeyValuePair<TKey, TValue> Current => _enumerator.Current;

    object? IEnumerator.Current => Current;

    /// <summary>
    /// Переходит к следующей паре
    /// </summary>
    public bool MoveNext() => _enumerator.MoveNext();

    /// <summary>
    /// Возвращает перечислитель перед первой парой
    /// </summary>
    public void Reset() => _enumerator.Reset();

    /// <summary>
    /// Освобождает перечислитель словаря
    /// </summary>
    public void Dispose() => _enumerator.Dispose();
}
