using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ViewReferences;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Реактор, выполняющий просмотр viewport-ов при изменении структуры видовых блоков
/// для раскладок с видовыми блоками (ВВБ).
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentClipReferenceStructureChangePropagationReactor : IConcurrentEventSubscriber<
    IDataCacheEntry<IViewClipReferenceStructureData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy,
    IAnyThreadExecutorStrategy>
{
    /// <summary>
    /// This is the same propagator the view data reactor uses, so both event kinds funnel into one
    /// queue.
    /// </summary>
    private readonly IConcurrentClipReferenceViewportsChangesPropagator _propagator;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="propagator">Обработчик результатов вычислений</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="propagator"/> равен <see langword="null"/>.
    /// </exception>
    public ConcurrentClipReferenceStructureChangePropagationReactor(
        IConcurrentClipReferenceViewportsChangesPropagator propagator)
    {
        Guard.ThrowIf.Argument.IsNull(propagator);

        _propagator = propagator;
    }

    Task IConcurrentEventSubscriber<IDataCacheEntry<IViewClipReferenceStructureData>,
            TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(
        EventPack<TopLevelDataCacheChangedEventArgs> pack)
    {
        // Structure changes can alter any source block, so every tracked viewport is requeued
        // instead of only the affected ones.
        _propagator.RequestRepropagationForAllViewports();

        return Task.CompletedTask;
    }
}
