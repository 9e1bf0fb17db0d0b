using Eldeza.ModelsRepository.DataProvider;
using System;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// Контейнер кэша данных объектов
/// </summary>
internal sealed class ConcurrentObjectDataCacheContainer<TData> where TData : class {
    /// <summary>
    /// Компаратор данных
    /// </summary>
    private readonly Func<TData, TData, bool> _dataEqualityComparer;

    /// <summary>
    /// Контейнер данных
    /// </summary>
    private readonly ConcurrentContextTree<IDataCacheEntry<TData>> _dataContainer = new();

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentObjectDataCacheContainer{TData}"/>
    /// </summary>
    /// <param name="dataEqualityComparer">Компаратор данных</param>
    /// <exception cref="ArgumentNullException"></exception>
    public ConcurrentObjectDataCacheContainer(Func<TData, TData, bool> dataEqualityComparer) {
        Guard.ThrowIf.Argument.IsNull(dataEqualityComparer);

        _dataEqualityComparer = dataEqualityComparer;
    }

    /// <summary>
    /// Обновляет данные в контейнере, если они отличаются
    /// </summary>
    /// <param name="entry">Запись данных кэша</param>
    /// <param name="data">Новые данные</param>
    /// <returns><see langword="true"/>, если данные были обновлены, в ином случае - <see langword="false"/></returns>
    public bool UpdateData(IDataCacheEntry<TData> entry, TData data) {
        Guard.ThrowIf.Argument.IsNull(data);
        Guard.ThrowIf.Argument.IsNull(entry);

        // The cast assumes the entry was created by this container as a DataCacheEntry and throws
        // InvalidCastException otherwise.
        var cacheEntry = (DataCacheEntry<TData>)entry;
        var currentData = cacheEntry.GetData();

        // An empty entry always takes the new data, so the comparer only ever receives two
        // non-null values.
        if (currentData is not null && _dataEqualityComparer(currentData, data)) {
            return false;
        }

        cacheEntry.SetData(data);

        return true;
    }

    /// <summary>
    /// Очищает данные в записи контейнера
    /// </summary>
    /// <param name="entry">Запись данных кэша</param>
    /// <returns><see langword="true"/>, если данные были очищены, в ином случае - <see langword="false"/></returns>
    public bool ClearData(IDataCacheEntry<TData> entry) {
        Guard.ThrowIf.Argument.IsNull(entry);

        var cacheEntry = (DataCacheEntry<TData>)entry;
        // Clearing an entry that is already empty reports false and changes nothing.
        if (cacheEntry.GetData() is null) {
            return false;
        }

        cacheEntry.ClearData();

        return true;
    }

    /// <summary>
    /// Создает запись данных кэша, если она не существует
    /// </summary>
    /// <param name="id">Идентификатор записи</param>
    /// <param name="onInnerEntryChanged">Действие при вложенной записи, которая изменилась</param>
    /// <returns><see langword="true"/>, если запись создана, в ином случае - <see langword="false"/></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public bool CreateIfNotExists(InstanceId id, Action<InstanceId> onInnerEntryChanged) {
        Guard.ThrowIf.Argument.IsNull(onInnerEntryChanged);

        // State goes through a tuple instead of closure capture, and the decision is made inside
        // the tree update for this id.
        return _dataContainer.UpdateContextDataWithPossibleCreating(ref id, (context, entry) => {
            if (entry is not null) {
                return (false, entry);
            }

            // The new entry starts without data, so the first UpdateData on it always stores.
            entry = new DataCacheEntry<TData>(context.id, null, context.onInnerEntryChanged);
            return (true, entry);
        }, (_dataEqualityComparer, id, onInnerEntryChanged));
    }

    /// <summary>
    /// Добавляет данные объекта в кеш
    /// </summary>
    /// <param name="id">Идентификатор примичара объекта</param>
    /// <param name="data">Данные объекта для сохранения</param>
    /// <param name="onInnerEntryChanged">Действие при вложенной записи, которая изменилась</param>
    /// <returns><see cref="PushResult"/></returns>
    /// <exception cref="ArgumentNullException"></exception>
    public PushResult PushData(InstanceId id, TData data, Action<InstanceId> onInnerEntryChanged) {
        Guard.ThrowIf.Argument.IsNull(data);
        Guard.ThrowIf.Argument.IsNull(onInnerEntryChanged);

        return _dataContainer.UpdateContextDataWithPossibleCreating(ref id, (context, entry) => {
            if (entry is not null) {
                var cachedEntry = (DataCacheEntry<TData>)entry;
                // An existing entry that holds no data is always overwritten, without calling the
                // comparer.
                if (cachedEntry.TryGetData(out var currentData) && context._dataEqualityComparer(currentData, context.data)) {
                    return (PushResult.NothingChanged, entry);
                }

                cachedEntry.SetData(context.data);

                return (PushResult.DataEntryUpdated, entry);
            }

            // A created entry reports DataEntryCreated, not DataEntryUpdated, so callers can tell
            // a new entry from a change to an existing one.
            entry = new DataCacheEntry<TData>(context.id, context.data, context.onInnerEntryChanged);
            return (PushResult.DataEntryCreated, entry);
        }, (_dataEqualityComparer, data, id, onInnerEntryChanged));
    }

    /// <summary>
    /// Пытается получить запись кэша данных объекта
    /// </summary>
    /// <param name="instanceId">Идентификатор экземпляра объекта</param>
    /// <returns><see cref="IDataCacheEntry{TData}"/></returns>
    public IDataCacheEntry<TData>? TryGetData(InstanceId instanceId) {
        // Returns null both when the id is unknown and when the tree holds nothing for it.
        return _dataContainer.TryGetData(ref instanceId, out var value)
                ? value
                : null;
    }

    /// <summary>
    /// Перебирает поддерево с данными
    /// </summary>
    /// <param name="instanceId">Идентификатор экземпляра объекта</param>
    /// <param name="action">Действие</param>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<TData>> action, TCallContext callContext) {
        Guard.ThrowIf.Argument.IsNull(action);

        // The action runs only for nodes in the subtree of instanceId that carry data.
        _dataContainer.TraverseSubtreeWithData(ref instanceId, (ctx, _,  data) => {
            ctx.action(ctx.callContext, data);
        }, (action, callContext));
    }
}
