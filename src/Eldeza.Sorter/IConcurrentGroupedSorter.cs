using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;

namespace Eldeza.Sorter;

/// <summary>
/// Выполняет сортировку переданной коллекции элементов. 
/// </summary>
/// <typeparam name="T">Тип сортируемого элемента</typeparam>
public interface IConcurrentGroupedSorter<T>
{
    /// <summary>
    /// Сортирует переданный список элементов.
    /// </summary>
    /// <param name="items">Список элементов</param>
    /// <returns>Список отсортированных элементов с группами.</returns>
    ConstantList<GroupedItem<T>> SortWithGroups(ReadOnlyList<T> items);
}
