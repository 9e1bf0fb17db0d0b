using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Eldeza.AsyncEx;
using Prisarix.Collections.WriteProtected.Constant.Set;
using Prisarix.Scaffolding;

namespace Eldeza.ProductSelectionSet;

/// <summary>
/// Потокобезопастный совместно используемый объект обеспечивающий доступ к кэшируемым данным наборов выбранных объектов. 
/// Все экземпляры <see cref="ConcurrentSelectedObjectsClient"/> могут использовать данные тех-же наборов выбранных объектов.
/// </summary>
[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentSelectedObjectsClient : BaseDisposableAsync, IConcurrentSelectedObjectsClient,
  IConcurrentEventSubscriber<IDataCacheEntry<SelectedObjectsDescriptionData>, TopLevelDataCacheChangedEventArgs,
  IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
  IConcurrentEventSubscriber<IDataCacheEntry<IPropertiesOrderData>, TopLevelDataCacheChangedEventArgs,
  IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentDataCache<SelectedObjectsDescriptionData> _selectedObjectsDescriptionDataCache;
    private readonly AsyncLock _syncRoot = new AsyncLock();
    /// <summary>
    /// Fresh random id per client, so the cache keys this client's selection entry apart from every
    /// other client sharing the same sets.
    /// </summary>
    private readonly InstanceId _clientId = new InstanceId(new RepositoryObjectId(new ModelId(Guid.NewGuid()),
        new ModelObjectId(Guid.NewGuid())));
    /// <summary>
    /// Replaced wholesale under the lock, never mutated there, so readers of
    /// CurrentSelectionSetTuples see either the old or the new set.
    /// </summary>
    private HashSet<SelectionSetTuple> _currentSelectionSetTuples = new HashSet<SelectionSetTuple>();

    /// <summary>
    /// Событие об изменении данных соответствующих выбранным объектам.
    /// </summary>
    public AsyncEvent<SelectedObjectsDescriptionData?> SelectedObjectsDataChanged { get; } =
        new AsyncEvent<SelectedObjectsDescriptionData?>();

    /// <summary>
    /// Инициализирует новый экземпляр класса <see cref="ConcurrentSelectedObjectsClient"/>.
    /// </summary>
    /// <param name="eventPublisher">Публикатор событий.</param>
    /// <param name="selectedObjectsDescriptionDataCache">Кэш данных с информацией о выбранных объектах.</param>
    public ConcurrentSelectedObjectsClient(IConcurrentEventPublisher eventPublisher, IConcurrentDataCache<SelectedObjectsDescriptionData> selectedObjectsDescriptionDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(selectedObjectsDescriptionDataCache, nameof(selectedObjectsDescriptionDataCache));
        Guard.ThrowIf.Argument.IsNull(eventPublisher, nameof(eventPublisher));
        _eventPublisher = eventPublisher;
        _selectedObjectsDescriptionDataCache = selectedObjectsDescriptionDataCache;
    }

    /// <summary>
    /// Говорит об то, что в объекте <see cref="ConcurrentSelectedObjectsClient"/> установлены наборы выбираемых объектов.
    /// </summary>
    public IReadOnlySet<SelectionSetTuple> CurrentSelectionSetTuples => _currentSelectionSetTuples;

    /// <summary>
    /// Текущие данные об выбранных объектах.
    /// </summary>
    public SelectedObjectsDescriptionData? CurrentData { get; private set; }

    /// <summary>
    /// Асинхронно устанавливает список объектов за изменениями которых необходимо следить.
    /// Ранее установленный список сбрасывается.
    /// Области видимости установленных объектов будут совпадать с областями видимости для которых они были определены.
    /// Более выполнение метода приводит к вызову события <see cref="SelectedObjectsDataChanged"/>.
    /// </summary>
    /// <param name="selectionSetTuples">Наборы кортежей.</param>
    public async Task SetObjectsToMonitorAsync(IReadOnlyCollection<SelectionSetTuple> selectionSetTuples)
    {
        Guard.ThrowIf.Argument.IsNull(selectionSetTuples, nameof(selectionSetTuples));

        // Создается новый HashSet<SelectionSet> уже с обрезанными "хвостиками", чтобы в будущем не тратить время на выполнение TrimExcess с каждым исключением из коллекции
        var newSelectionSetTuples = selectionSetTuples.ToHashSet();
        // Swap, reset and publish happen as one step so a cache update for the old sets cannot
        // slip in between.
        using (await _syncRoot.LockAsync())
        {
            // Проверка на то, что новый список кэшей эквивалентен текущему
            if (_currentSelectionSetTuples.SetEquals(newSelectionSetTuples))
                return;

            _currentSelectionSetTuples = newSelectionSetTuples;
            // Old data describes the previous sets; it is cleared so subscribers get null until
            // the cache answers for the new ones.
            CurrentData = null;
            var eventArgs = new SelectedObjectsChangedEventArgs(_clientId, newSelectionSetTuples);
            // Announces this client's new sets to the cache; the answer comes back later through
            // OnRaise.
            _eventPublisher.Publish(typeof(object), eventArgs);
        }

        // Raised outside the lock so handlers that call back into this client cannot deadlock on
        // it.
        await SelectedObjectsDataChanged.InvokeAsync(this, CurrentData).ConfigureAwait(false);
    }

    /// <summary>
    /// Асинхронно устанавливает список объектов за изменениями которых необходимо следить.
    /// Ранее установленный список сбрасывается.
    /// Области видимости установленных объектов будут совпадать с областями видимости для которых они были определены.
    /// Более выполнение метода приводит к вызову события <see cref="SelectedObjectsDataChanged"/>.
    /// </summary>
    /// <param name="id">Экземпляр объекта информацию о котором необходимо прочитать.</param>
    public Task SetObjectToMonitorAsync(InstanceId id)
    {
        // Wraps a single id as one set holding one tuple; goes through the same equality check as
        // the batch form.
        return SetObjectsToMonitorAsync(new[]{new SelectionSetTuple(ConstantSet.Create(id))});
    }

    async Task IConcurrentEventSubscriber<IDataCacheEntry<SelectedObjectsDescriptionData>, TopLevelDataCacheChangedEventArgs,
      IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        // Получаем новые данные о выбранных объектах только в случае, если произошли изменения в одном из отслеживаемых наборов выбранных объектов
        if(!pack.Select(p => p.EventArgs.InstanceId).Any(id => id.Equals(_clientId)) ||
          !TryGetSelectedObjectsData(out var selectedObjectsData))
            return;

        // The cache was read without the lock, so the sets may have been replaced since.
        using(await _syncRoot.LockAsync().ConfigureAwait(false))
        {
            // После получения новой информации о выбранных объектах мы можем повторно проверить их из-за поточности рантайма.
            if (!_currentSelectionSetTuples.SetEquals(selectedObjectsData.SelectionSetTuples))
                return;

            CurrentData = selectedObjectsData;
        }

        await NotifySelectedDataChangedAsync().ConfigureAwait(false);
    }

    async Task IConcurrentEventSubscriber<IDataCacheEntry<IPropertiesOrderData>, TopLevelDataCacheChangedEventArgs,
      IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack, nameof(pack));

        IReadOnlyList<IDataCacheEntry<IPropertiesOrderData>>? propertiesOrderDataCacheEntries;

        using (await _syncRoot.LockAsync().ConfigureAwait(false))
        {
            // Only the ordering entries referenced by the current data matter; with no data yet
            // there is nothing to refresh.
            propertiesOrderDataCacheEntries = CurrentData?.PropertiesOrderDataCacheEntries;
            if (propertiesOrderDataCacheEntries is null ||
                !propertiesOrderDataCacheEntries
                .Any(e => pack.Any(message => message.EventArgs.InstanceId.Equals(e.Id))))
                return;
        }

        // CurrentData is not replaced here; subscribers are notified so they re-read the ordering
        // through the same data.
        await NotifySelectedDataChangedAsync().ConfigureAwait(false);
    }

    protected override ValueTask FreeManagedResourcesAsync()
    {
        // Publishing an empty set tells the cache this client watches nothing any more.
        var eventArgs = new SelectedObjectsChangedEventArgs(_clientId, ImmutableHashSet<SelectionSetTuple>.Empty);
        _eventPublisher.Publish(typeof(object), eventArgs);
        _currentSelectionSetTuples = new HashSet<SelectionSetTuple>();
        CurrentData = null;
        // Subscribers receive null as the final data.
        return new ValueTask(NotifySelectedDataChangedAsync());
    }

    private Task NotifySelectedDataChangedAsync() => SelectedObjectsDataChanged.InvokeAsync(this, CurrentData);

    /// <summary>
    /// False both when the cache has no entry for this client and when the entry holds no data yet.
    /// </summary>
    private bool TryGetSelectedObjectsData([MaybeNullWhen(false)] out SelectedObjectsDescriptionData selectedObjectsData)
    {
        if (_selectedObjectsDescriptionDataCache.TryGetCacheEntry(_clientId, out var selectedObjectsDataCacheEntry)
            && selectedObjectsDataCacheEntry.TryGetData(out selectedObjectsData))
            return true;

        selectedObjectsData = null;
        return false;
    }
}
