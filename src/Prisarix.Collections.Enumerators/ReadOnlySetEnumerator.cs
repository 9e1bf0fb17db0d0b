using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Collections.Enumerators;

/// <summary>
/// Перечислитель множества только для чтения
/// </summary>
/// <typeparam name="T">тип элемента</typeparam>
public struct ReadOnlySetEnumerator<T> : IEnumerator<T>
{
    private readonly IEnumerator<T> _enumerator;

    /// <summary>
    /// Создаёт перечислитель перед первым элементом множества
    /// </summary>
    public ReadOnlySetEnumerator(IReadOnlySet<T> set)
    {
        Guard.ThrowIf.Argument.IsNull(set, nameof(set));

        _enumerator = set.GetEnumerator();
    }

    /// <summary>
    /// Текущий элемент
    /// </summary>
    public T Current => _enumerator.Current;

    object? IEnumerator.Current => Current;

    /// <summary>
    /// Переходит к следующему элементу
    /// </summary>
    public bool MoveNext() => _enumerator.MoveNext();

    /// <summary>
    /// Возвращает перечислитель перед первым элементом
    /// </summary>
    public void Reset() => _enumerator.Reset();

    /// <summary>
    /// Освобождает перечислитель множества
    /// </summary>
    public void Dispose() => _enumerator.Dispose();
}
