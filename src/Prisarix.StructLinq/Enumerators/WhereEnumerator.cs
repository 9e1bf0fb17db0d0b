using System;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.StructLinq.Enumerators;

/// <summary>
/// Перечислитель, пропускающий элементы исходного перечислителя, не удовлетворяющие предикату
/// </summary>
/// <typeparam name="T">тип элемента</typeparam>
/// <typeparam name="TEnumerator">тип исходного перечислителя</typeparam>
public struct WhereEnumerator<T, TEnumerator> : IEnumerator<T>
    where TEnumerator : IEnumerator<T>
{
    private TEnumerator _enumerator;
    private readonly Predicate<T> _predicate;

    /// <summary>
    /// Создаёт перечислитель
    /// </summary>
    /// <param name="enumerator">исходный перечислитель</param>
    /// <param name="predicate">предикат</param>
    public WhereEnumerator(TEnumerator enumerator, Predicate<T> predicate)
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        _enumerator = enumerator;
        _predicate = predicate;
    }

    /// <summary>
    /// Текущий элемент
    /// </summary>
    public T Current => _enumerator.Current;

    object? IEnumerator.Current => Current;

    /// <summary>
    /// Переходит к следующему элементу, удовлетворяющему предикату
    /// </summary>
    public bool MoveNext()
    {
        while (_enumerator.MoveNext())
        {
            if (_predicate(_enumerator.Current))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Возвращает исходный перечислитель в начало
    /// </summary>
    public void Reset() => _enumerator.Reset();

    /// <summary>
    /// Освобождает исходный перечислитель
    /// </summary>
    public void Dispose() => _enumerator.Dispose();
}
