using System;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.StructLinq.Enumerators;

/// <summary>
/// Перечислитель, отображающий каждый элемент исходного перечислителя селектором
/// </summary>
/// <typeparam name="T">тип исходного элемента</typeparam>
/// <typeparam name="TResult">тип результата</typeparam>
/// <typeparam name="TEnumerator">тип исходного перечислителя</typeparam>
public struct SelectEnumerator<T, TResult, TEnumerator> : IEnumerator<TResult>
    where TEnumerator : IEnumerator<T>
{
    private TEnumerator _enumerator;
    private readonly Func<T, TResult> _selector;

    /// <summary>
    /// Создаёт перечислитель
    /// </summary>
    /// <param name="enumerator">исходный перечислитель</param>
    /// <param name="selector">селектор</param>
    public SelectEnumerator(TEnumerator enumerator, Func<T, TResult> selector)
    {
        Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));

        _enumerator = enumerator;
        _selector = selector;
        Current = default!;
    }

    /// <summary>
    /// Текущий отображённый элемент
    /// </summary>
    public TResult Current { get; private set; }

    object? IEnumerator.Current => Current;

    /// <summary>
    /// Переходит к следующему элементу и отображает его
    /// </summary>
    public bool MoveNext()
    {
        if (!_enumerator.MoveNext())
        {
            return false;
        }

        Current = _selector(_enumerator.Current);
        return true;
    }

    /// <summary>
    /// Возвращает исходный перечислитель в начало
    /// </summary>
    public void Reset()
    {
        _enumerator.Reset();
        Current = default!;
    }

    /// <summary>
    /// Освобождает исходный перечислитель
    /// </summary>
    public void Dispose() => _enumerator.Dispose();
}
