using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Реактор, выполняющий просмотр viewport-ов при изменении дополнительных данных видов
/// для раскладок с видовыми блоками (ВВБ).
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentClipReferenceSourceViewDataChangePropagationReactor :
    IConcurrentEventSubscriber<IDataCacheEntry<ISpaceDwgViewData>, TopLevelDataCacheChangedEventArgs,
        IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>
{
    /// <summary>
    /// This is shared with the structure reactor; both only ask it to redo every known viewport.
    /// </summary>
    private readonly IConcurrentClipReferenceViewportsChangesPropagator _propagator;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="propagator">Обработчик результатов вычислений</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="propagator"/> равен <see langword="null"/>.
    /// </exception>
    public ConcurrentClipReferenceSourceViewDataChangePropagationReactor(
        IConcurrentClipReferenceViewportsChangesPropagator propagator)
    {
        Guard.ThrowIf.Argument.IsNull(propagator);

        _propagator = propagator;
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<ISpaceDwgViewData>, TopLevelDataCacheChangedEventArgs,
            IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        // Any batch of view data changes, whatever it holds, triggers a full repropagation; the
        // pack contents are not inspected.
        _propagator.RequestRepropagationForAllViewports();

        return Task.CompletedTask;
    }
}
