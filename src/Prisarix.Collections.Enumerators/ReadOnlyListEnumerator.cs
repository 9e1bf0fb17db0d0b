using System.Collections;
using System.Collections.Generic;

namespace Prisarix.Collections.Enumerators;

/// <summary>
/// Перечислитель списка только для чтения по индексу, без выделения памяти
/// </summary>
/// <typeparam name="T">тип элемента</typeparam>
public struct ReadOnlyListEnumerator<T> : IEnumerator<T>
{
    private readonly IReadOnlyList<T> _list;
    private int _index;

    /// <summary>
    /// Создаёт перечислитель перед первым элементом списка
    /// </summary>
    public ReadOnlyListEnumerator(IReadOnlyList<T> list)
    {
        Guard.ThrowIf.Argument.IsNull(list, nameof(list));

        _list = list;
        _index = -1;
    }

    /// <summary>
    /// Текущий элемент
    /// </summary>
    public T Current => _list[_index];

    object? IEnumerator.Current => Current;

    /// <summary>
    /// Переходит к следующему элементу
    /// </summary>
    public bool MoveNext() => ++_index < _list.Count;

    /// <summary>
    /// Возвращает перечислитель перед первым элементом
    /// </summary>
    public void Reset() => _index = -1;

    /// <summary>
    /// Перечислитель не держит ресурсов; после освобождения он стоит за последним элементом
    /// </summary>
    public void Dispose() => _index = _list.Count;
}
