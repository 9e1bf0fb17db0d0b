using System.Collections.Generic;

namespace Prisarix.StructLinq;

/// <summary>
/// Перечисляемая последовательность, перечислитель которой известен только через интерфейс
/// </summary>
/// <typeparam name="T">тип элемента</typeparam>
public readonly struct StructEnumerable<T>
{
    private readonly IEnumerable<T> _enumerable;

    /// <summary>
    /// Оборачивает последовательность
    /// </summary>
    /// <param name="enumerable">последовательность</param>
    public StructEnumerable(IEnumerable<T> enumerable)
    {
        Guard.ThrowIf.Argument.IsNull(enumerable, nameof(enumerable));

        _enumerable = enumerable;
    }

    /// <summary>
    /// Возвращает новый перечислитель последовательности
    /// </summary>
    public IEnumerator<T> GetEnumerator() => _enumerable.GetEnumerator();
}
