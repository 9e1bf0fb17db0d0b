using System.Collections.Generic;

namespace Prisarix.StructLinq;

/// <summary>
/// Перечисляемая последовательность поверх перечислителя-структуры: перечисление идёт без
/// выделения памяти, пока перечислитель не приводится к интерфейсу.
/// </summary>
/// <typeparam name="T">тип элемента</typeparam>
/// <typeparam name="TEnumerator">тип перечислителя</typeparam>
public readonly struct StructEnumerable<T, TEnumerator>
    where TEnumerator : IEnumerator<T>
{
    private readonly TEnumerator _enumerator;

    /// <summary>
    /// Оборачивает перечислитель, стоящий перед первым элементом
    /// </summary>
    /// <param name="enumerator">перечислитель</param>
    public StructEnumerable(TEnumerator enumerator) => _enumerator = enumerator;

    /// <summary>
    /// Возвращает копию перечислителя, так что каждое перечисление начинается с начала
    /// </summary>
    public TEnumerator GetEnumerator() => _enumerator;

    /// <summary>
    /// Перечисляет последовательность в новый массив
    /// </summary>
    public T[] ToArray()
    {
        var result = new List<T>();
        using var enumerator = GetEnumerator();
        while (enumerator.MoveNext())
        {
            result.Add(enumerator.Current);
        }

        return result.ToArray();
    }
}
