using System;
using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Collections.Enumerators;

/// <summary>
/// Поиск по перечислителю без выделения памяти: перечислитель-структура передаётся по значению,
/// так что вызывающий передаёт новый перечислитель, стоящий перед первым элементом
/// </summary>
public static class EnumeratorHelper
{
    /// <summary>
    /// Возвращает перечислитель-структуру в начало на месте, без упаковки
    /// </summary>
    public static void Reset<TEnumerator>(ref TEnumerator enumerator)
        where TEnumerator : struct, IEnumerator
    {
        enumerator.Reset();
    }

    /// <summary>
    /// Берёт первый элемент; false, если элементов нет
    /// </summary>
    public static bool TryGetFirst<T>(this IEnumerator<T> enumerator, out T value) =>
        TryGetFirst<T, IEnumerator<T>>(enumerator, out value);

    /// <summary>
    /// Берёт первый элемент; false, если элементов нет
    /// </summary>
    public static bool TryGetFirst<T, TEnumerator>(this TEnumerator enumerator, out T value)
        where TEnumerator : IEnumerator<T>
    {
        using (enumerator)
        {
            if (enumerator.MoveNext())
            {
                value = enumerator.Current;
                return true;
            }
        }

        value = default!;
        return false;
    }

    /// <summary>
    /// Берёт первый элемент, удовлетворяющий предикату; false, если такого нет
    /// </summary>
    public static bool TryGetFirst<T, TEnumerator>(this TEnumerator enumerator, Predicate<T> predicate, out T value)
        where TEnumerator : IEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        using (enumerator)
        {
            while (enumerator.MoveNext())
            {
                if (predicate(enumerator.Current))
                {
                    value = enumerator.Current;
                    return true;
                }
            }
        }

        value = default!;
        return false;
    }

    /// <summary>
    /// Берёт последний элемент, пройдя всю последовательность; false, если элементов нет
    /// </summary>
    public static bool TryGetLast<T>(this IEnumerator<T> enumerator, out T value) =>
        TryGetLast<T, IEnumerator<T>>(enumerator, out value);

    /// <summary>
    /// Берёт последний элемент, пройдя всю последовательность; false, если элементов нет
    /// </summary>
    public static bool TryGetLast<T, TEnumerator>(this TEnumerator enumerator, out T value)
        where TEnumerator : IEnumerator<T>
    {
        var found = false;
        value = default!;

        using (enumerator)
        {
            while (enumerator.MoveNext())
            {
                value = enumerator.Current;
                found = true;
            }
        }

        return found;
    }

    /// <summary>
    /// Берёт последний элемент, удовлетворяющий предикату; false, если такого нет
    /// </summary>
    public static bool TryGetLast<T, TEnumerator>(this TEnumerator enumerator, Predicate<T> predicate, out T value)
        where TEnumerator : IEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        var found = false;
        value = default!;

        using (enumerator)
        {
            while (enumerator.MoveNext())
            {
                if (predicate(enumerator.Current))
                {
                    value = enumerator.Current;
                    found = true;
                }
            }
        }

        return found;
    }

    /// <summary>
    /// Берёт единственный элемент, удовлетворяющий предикату; false, если такого нет,
    /// и исключение, если таких больше одного
    /// </summary>
    public static bool TryGetSingle<T, TEnumerator>(this TEnumerator enumerator, Predicate<T> predicate, out T value)
        where TEnumerator : IEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        var found = false;
        value = default!;

        using (enumerator)
        {
            while (enumerator.MoveNext())
            {
                if (!predicate(enumerator.Current))
                {
                    continue;
                }

                if (found)
                {
                    throw new InvalidOperationException("More than one element satisfice the condition in predicate");
                }

                value = enumerator.Current;
                found = true;
            }
        }

        return found;
    }

    /// <summary>
    /// Истина, если все элементы удовлетворяют предикату (и для пустой последовательности)
    /// </summary>
    public static bool All<T, TEnumerator>(this TEnumerator enumerator, Predicate<T> predicate)
        where TEnumerator : IEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(predicate, nameof(predicate));

        using (enumerator)
        {
            while (enumerator.MoveNext())
            {
                if (!predicate(enumerator.Current))
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Наибольшее из значений селектора; исключение для пустой последовательности
    /// </summary>
    public static int Max<T, TEnumerator>(this TEnumerator enumerator, Func<T, int> selector)
        where TEnumerator : IEnumerator<T>
    {
        Guard.ThrowIf.Argument.IsNull(selector, nameof(selector));

        using (enumerator)
        {
            if (!enumerator.MoveNext())
            {
                throw new InvalidOperationException("The source contains no elements");
            }

            var max = selector(enumerator.Current);
            while (enumerator.MoveNext())
            {
                max = Math.Max(max, selector(enumerator.Current));
            }

            return max;
        }
    }
}
