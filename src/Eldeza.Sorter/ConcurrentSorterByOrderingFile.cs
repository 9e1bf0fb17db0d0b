using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Guard;
using Prisarix.Common.Logging;

namespace Eldeza.Sorter;

/// <summary>
/// Выполняет сортировку переданной коллекции элементов по имени и в соответствии с <see cref="IConcurrentMenuGroupedOrderingStorage"/> (возможно, в первую очередь по группе).
/// </summary>
/// <typeparam name="T">Тип сортируемого элемента</typeparam>
public class ConcurrentSorterByOrderingFile<T> : IConcurrentSorter<T>, IConcurrentGroupedSorter<T> where T : class
{
    /// <summary>
    /// Items are matched to stored entries by the string from the identity provider, so that string
    /// must be unique per item and stable between runs.
    /// </summary>
    private readonly IConcurrentMenuGroupedOrderingStorage _menuOrderingStorage;
    private readonly ILogger _logger;
    private readonly Func<T, string> _identityProvider;
    /// <summary>
    /// Supplies the group only for items absent from the file; items found in the file take the
    /// group stored there.
    /// </summary>
    private readonly Func<T, string?> _defaultGroupProvider;
    
    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="ConcurrentSorterByOrderingFile{T}"/>.
    /// </summary>
    /// <param name="menuOrderingStorage">Сервис, отвечающий за сохранение информации о порядке отображения элементов меню</param>
    /// <param name="logger">Журнал событий</param>
    /// <param name="identityProvider">Избранная индетификация</param>
    protected ConcurrentSorterByOrderingFile(
        IConcurrentMenuGroupedOrderingStorage menuOrderingStorage,
        ILogger logger,
        Func<T, string> identityProvider)
        : this(menuOrderingStorage, logger, identityProvider, _ => null)
    {
        // These checks run after the chained constructor, which already performs them.
        ThrowIf.Argument.IsNull(menuOrderingStorage);
        ThrowIf.Argument.IsNull(logger);
        ThrowIf.Argument.IsNull(identityProvider);
    }

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="ConcurrentSorterByOrderingFile{T}"/>.
    /// </summary>
    /// <param name="menuOrderingStorage">Сервис, отвечающий за сохранение информации о порядке отображения элементов меню</param>
    /// <param name="logger">Журнал событий</param>
    /// <param name="identityProvider">Избранная индетификация</param>
    /// <param name="defaultGroupProvider">Провайдер "сырого" имени группы</param>
    protected ConcurrentSorterByOrderingFile(
        IConcurrentMenuGroupedOrderingStorage menuOrderingStorage,
        ILogger logger,
        Func<T, string> identityProvider,
        Func<T, string?> defaultGroupProvider)
    {
        ThrowIf.Argument.IsNull(menuOrderingStorage);
        ThrowIf.Argument.IsNull(logger);
        ThrowIf.Argument.IsNull(identityProvider);
        ThrowIf.Argument.IsNull(defaultGroupProvider);
        _menuOrderingStorage = menuOrderingStorage;
        _logger = logger;
        _identityProvider = identityProvider;
        _defaultGroupProvider = defaultGroupProvider;
    }
    
    #region IConcurrentSorter

    /// <summary>
    /// Сортирует переданный список элементов по имени и в соответствии с <see cref="IConcurrentMenuGroupedOrderingStorage"/> (возможно, в первую очередь по группе).
    /// </summary>
    /// <param name="items">Список элементов</param>
    /// <returns>Список отсортированных элементов.</returns>
    public IReadOnlyList<T> Sort(IReadOnlyList<T> items)
    {
        ThrowIf.Argument.IsNull(items);
        // The flat result drops group names but keeps the same order as SortWithGroups.
        var itemsWithGroups = this.SortWithGroups(items.ToReadOnly());
        return itemsWithGroups.ToList(groupedItem => groupedItem.Item);
    }
    
    #endregion

    #region IConcurrentGroupedSorter

    /// <summary>
    /// Сортирует переданный список элементов по имени и в соответствии с <see cref="IConcurrentMenuGroupedOrderingStorage"/> (возможно, в первую очередь по группе).
    /// </summary>
    /// <param name="items">Список элементов</param>
    /// <returns>Конкатенация отсортированных групп и объекта без группы</returns>
    public ConstantList<GroupedItem<T>> SortWithGroups(ReadOnlyList<T> items)
    {
        ThrowIf.Argument.IsStructNotInitialized(items.IsValid, nameof(items));
        try
        {
            // With no file, every item counts as new, so the file is created on the first call.
            var entries = _menuOrderingStorage.IsFileExists() ? _menuOrderingStorage.LoadEntries() : Array.Empty<MenuGroupedOrderingEntry>();
            // Two items with the same identity make ToDictionary throw; the catch then returns the
            // input order unchanged.
            var itemsByName = items.AsReadOnly().ToDictionary(this.Format, item => item);
            var needRebuildOrderingFile = false;
            var groupedItemsBuilder = ConstantList.CreateBuilder<GroupedItem<T>>(items.Count);

            foreach (var entry in entries)
            {
                // Remove both finds the item and prevents it from being matched twice; an entry
                // with no matching item marks the file as outdated.
                if (!itemsByName.Remove(entry.Name, out var item))
                {
                    needRebuildOrderingFile = true;
                    continue;
                }
            
                var groupedItem = new GroupedItem<T>(item, entry.Group); 
                groupedItemsBuilder.Add(groupedItem);
            }

            // Any items left in the dictionary are new; they go after all known items, in input
            // order.
            if (groupedItemsBuilder.Count != items.Count)
            {
                needRebuildOrderingFile = true;
                foreach (var item in itemsByName.Values)
                {
                    var groupedItem = new GroupedItem<T>(item, _defaultGroupProvider(item));
                    groupedItemsBuilder.Add(groupedItem);
                }
            }

            var sortedItems = groupedItemsBuilder.MoveToConstant();
            if (needRebuildOrderingFile)
            {
                // Regrouping runs only when the file is rewritten, because new items with a
                // default group may have landed away from the rest of their group. For example,
                // A(g1), B(none), new C(g1) becomes A, C, B.
                sortedItems = GroupByFirstOccurrence(sortedItems);
                var newEntries = sortedItems.ToList(groupedItem => new MenuGroupedOrderingEntry(this.Format(groupedItem.Item), groupedItem.Group));
                _menuOrderingStorage.SaveEntries(newEntries);
            }

            return sortedItems;
        }
        catch (Exception ex)
        {
            // Any failure, including a bad file or a failed save, is logged as a warning, and the
            // items come back in input order with their default groups.
            if (!string.IsNullOrEmpty(ex.Message))
            {
                _logger.Warning(ex.Message);
            }
            return items.ToConstantList(item => new GroupedItem<T>(item, _defaultGroupProvider(item)));
        }
    }
    
    #endregion

    #region Надстройки
    
    /// <summary>
    /// Выполняет идентификацию элемента.
    /// </summary>
    /// <param name="item">Элемент</param>
    /// <returns>Идентификатор элемента</returns>
    private string Format(T item) => _identityProvider(item);

    /// <summary>
    /// Each group is moved to where its first member appears, keeping member order, while ungrouped
    /// items keep their places.
    /// </summary>
    private static ConstantList<GroupedItem<T>> GroupByFirstOccurrence(ConstantList<GroupedItem<T>> items)
    {
        var groupBuckets = CollectGroups(items);
            
        return BuildGroupedResult(items, groupBuckets);
    }

    private static ConstantDictionary<string, ConstantList<GroupedItem<T>>> CollectGroups(ConstantList<GroupedItem<T>> items)
    {
        var groupBuckets = new Dictionary<string, ConstantList<GroupedItem<T>>.Builder>();
        foreach (var item in items)
        {
            if (item.Group is null)
            {
                continue;
            }

            if (!groupBuckets.TryGetValue(item.Group, out var bucket))
            {
                // Buckets start empty, because group sizes are not known in advance.
                bucket = ConstantList.CreateBuilder<GroupedItem<T>>(capacity: 0);
                groupBuckets[item.Group] = bucket;
            }
            bucket.Add(item);
        }
            
        return groupBuckets.ToConstantDictionary(bucket => bucket.Key, bucket => bucket.Value.MoveToConstant());
    }

    private static ConstantList<GroupedItem<T>> BuildGroupedResult(
        ConstantList<GroupedItem<T>> items,
        ConstantDictionary<string, ConstantList<GroupedItem<T>>> groupBuckets)
    {
        var groupedItemsBuilder = ConstantList.CreateBuilder<GroupedItem<T>>(items.Count);
        var processedGroups = new HashSet<string>();
        foreach (var item in items)
        {
            if (item.Group is null)
            {
                groupedItemsBuilder.Add(item);
                continue;
            }
            
            if (!processedGroups.Add(item.Group))
            {
                continue;
            }

            // The whole group is emitted at its first member; later members are skipped by the
            // processed set.
            groupedItemsBuilder.AddRangeReadOnly(groupBuckets[item.Group]);
        }
            
        return groupedItemsBuilder.MoveToConstant();
    }

    #endregion
}
