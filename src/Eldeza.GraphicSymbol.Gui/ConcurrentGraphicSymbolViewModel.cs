/*
 * Wraps one GraphicSymbolData for display and keeps it current. It reloads its data from the
 * in-memory cache when a cache change concerns its path, or when a change carries no data. It
 * republishes hierarchy changes as GraphicSymbolHierarchyChangedEventArgs, which the select view
 * model uses to move the symbol in its tree. It refreshes Category when the categories are
 * reported as updated. Its state is guarded by _syncRoot.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.GraphicSymbol.EventArgs;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Eldeza.GraphicSymbol.Gui;

[InstancePerRequest(typeof(IProjectLifetimeTag))]
public sealed class ConcurrentGraphicSymbolViewModel : IConcurrentGraphicSymbolViewModel,
    IConcurrentEventSubscriber<object, GraphicSymbolDataInMemoryCacheChangedEventArgs, IPublicationByTimerStrategy, IUIThreadRaiseExecutorStrategy>,
    IConcurrentEventSubscriber<object, GraphicSymbolCategoriesUpdatedEventArgs, IStraightPublishStrategy, IUIThreadRaiseExecutorStrategy>
{
    private readonly IConcurrentGraphicSymbolDataInMemoryCache _metaDataCache;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentGraphicSymbolCategoryProvider _categoryProvider;
    private GraphicSymbolData _graphicSymbolData;
    private readonly object _syncRoot = new();

    /// <summary>
    /// Stays empty until the category provider supplies a value; a later failed lookup keeps the
    /// previous value.
    /// </summary>
    public string Category { get; private set; } = string.Empty;

    public ConcurrentGraphicSymbolViewModel(
        GraphicSymbolData data,
        IConcurrentGraphicSymbolDataInMemoryCache metaDataCache,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentGraphicSymbolCategoryProvider categoryProvider)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(metaDataCache);
        Guard.ThrowIf.Argument.IsNull(data);
        Guard.ThrowIf.Argument.IsNull(categoryProvider);

        _metaDataCache = metaDataCache;
        _eventPublisher = eventPublisher;
        _graphicSymbolData = data;
        _categoryProvider = categoryProvider;

        if (categoryProvider.TryProvide(data.Path.Path, out var category))
        {
            Category = category;
        }
    }

    public GraphicSymbolData Data
    {
        get => _graphicSymbolData;
        set
        {
            // Null is rejected before the lock is taken. Setting a value that is equal to the
            // current one raises neither the event nor PropertyChanged.
            Guard.ThrowIf.Argument.IsNull(value);

            lock (_syncRoot)
            {
                if (_graphicSymbolData.Equals(value))
                    return;

                var oldHierarchy = _graphicSymbolData.Hierarchy;
                _graphicSymbolData = value;

                // The comparison ignores case, so a rename that only changes letter case publishes
                // no event, even though the select view model's tree matches category names
                // case-sensitively.
                if (!string.Equals(oldHierarchy, _graphicSymbolData.Hierarchy, StringComparison.OrdinalIgnoreCase))
                    _eventPublisher.Publish(typeof(ConcurrentGraphicSymbolViewModel), new GraphicSymbolHierarchyChangedEventArgs(value, oldHierarchy));

                OnPropertyChanged();
            }
        }
    }

    public Task OnRaise(EventPack<GraphicSymbolDataInMemoryCacheChangedEventArgs> pack)
    {
        Guard.ThrowIf.Argument.IsNull(pack);

        lock (_syncRoot)
        {
            foreach (var message in pack)
            {
                // A message with null Data matches every instance.
                if (message.EventArgs.Data == null || string.Equals(Data.Path.Path, message.EventArgs.Data.Path.Path, StringComparison.Ordinal))
                {
                    // If the cache no longer holds this path, the handler returns and leaves Data
                    // unchanged.
                    if (!_metaDataCache.TryGetGraphicSymbolByPath(Data.Path.Path, out var data))
                        return Task.CompletedTask;

                    // The setter takes _syncRoot again while the lock is held here; this works
                    // because lock is reentrant. At most one reload happens per pack because of
                    // the break.
                    Data = data;
                    break;
                }
            }

            return Task.CompletedTask;
        }
    }

    public Task OnRaise(EventPack<GraphicSymbolCategoriesUpdatedEventArgs> pack)
    {
        lock (_syncRoot)
        {
            // The event carries no data, so the category is looked up again by path.
            if (_categoryProvider.TryProvide(Data.Path.Path, out var category))
            {
                Category = category;
                OnPropertyChanged(nameof(Category));
            }
        }

        return Task.CompletedTask;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
}
