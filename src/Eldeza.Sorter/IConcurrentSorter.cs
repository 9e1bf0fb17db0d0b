namespace Eldeza.Sorter;

/// <summary>
/// Выполняет сортировку переданной коллекции элементов. 
/// </summary>
/// <typeparam name="T">Тип сортируемого элемента</typeparam>
public interface IConcurrentSorter<T>
{
    /// <summary>
    /// Сортирует переданный список элементов.
    /// </summary>
    /// <param name="items">Список элементов</param>
    /// <returns>Список отсортированных элементов.</returns>
    IReadOnlyList<T> Sort(IReadOnlyList<T> items);
}
