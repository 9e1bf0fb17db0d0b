using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.DescriptionRouters.DescriptionRouters;
using Eldeza.DescriptionRouters.PipelineImplementation.Building;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.Events;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Diagnostics;
using Prisarix.Common.Guard;
using System.Diagnostics;

namespace Eldeza.DescriptionRouters.PipelineImplementation;

/// <summary>
/// Интегратор подписчиков <see cref="IConcurrentRepositoryDescriptionRouterSubscriber"/> и
/// реактивного канала (конвейера) передачи их описаний.
/// </summary>
/// <remarks>
/// За счёт вызова <see cref="IConcurrentRepositoryDescriptionRouterSubscriber.Subscribe"/>
/// все зарегистрированные подписчики подключаются к конвейеру передачи информации для
/// их дальнейшего использования.
/// Вызов состоится в том порядке, который задан в <see cref="IConcurrentRepositoryDescriptionRouterSubscriber.Priority"/>.
/// </remarks>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentRepositoryDescriptionRouterIntegrator :
    IConcurrentEventSubscriber<object, RepositoryChangesEventArgs, ILoopWithoutPausePublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentRepositoryPipelineController _pipelineController;
    private readonly IConcurrentPipelineDiagnosticsListener? _diagnosticsListener;

    /// <summary>
    /// Инициализирует новый экземпляр <see cref="ConcurrentRepositoryDescriptionRouterIntegrator"/>.
    /// </summary>
    /// <param name="pipelineLifetime"><inheritdoc cref="IConcurrentRepositoryPipelineController" path="/param[@name='pipelineLifetime']"/></param>
    /// <param name="rootPipelineBuilder"><inheritdoc cref="IConcurrentRepositoryPipelineController" path="/param[@name='rootBuilder']"/></param>
    /// <param name="subscribers"><inheritdoc cref="IConcurrentRepositoryPipelineController" path="/param[@name='subscribers']"/></param>
    /// <param name="diagnosticsListeners"><inheritdoc cref="IConcurrentRepositoryPipelineController" path="/param[@name='diagnosticsListeners']"/></param>
    public ConcurrentRepositoryDescriptionRouterIntegrator(
        IAsyncLifetime pipelineLifetime,
        IRepositoryRootPipelineBuilder rootPipelineBuilder,
        IReadOnlyCollection<IConcurrentRepositoryDescriptionRouterSubscriber> subscribers,
        IReadOnlyCollection<IConcurrentPipelineDiagnosticsListener> diagnosticsListeners)
    {
        ThrowIf.Argument.IsNull(rootPipelineBuilder);
        ThrowIf.Argument.IsNull(pipelineLifetime);
        ThrowIf.Argument.IsNull(subscribers);
        ThrowIf.Argument.IsNull(diagnosticsListeners);

        _diagnosticsListener = PipelineDiagnosticsListenerSelector.SelectSingleOrNull(diagnosticsListeners);

        // Subscribers are visited from highest to lowest Priority, so higher-priority
        // registrations are added to the builder first; equal priorities keep the order of the
        // injected collection.
        foreach (var subscriber in subscribers.OrderByDescending(subscriber => subscriber.Priority))
        {
            // The priority has to be set before Subscribe, because every registration the
            // subscriber adds during that call is recorded under the priority that is current at
            // that moment.
            rootPipelineBuilder.SetRegistrationsPriority(subscriber.Priority);
            subscriber.Subscribe(rootPipelineBuilder);
        }

        // The pipeline is built only after all subscribers have registered, so registrations added
        // to the builder after this point are not part of it.
        _pipelineController = rootPipelineBuilder.BuildPipeline(pipelineLifetime);
    }

    public Task OnRaise(EventPack<RepositoryChangesEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack);

        // A timestamp is taken only when a diagnostics listener exists; otherwise the value stays
        // 0 and is never reported.
        var sourceTimestamp = _diagnosticsListener == null
            ? 0
            : Stopwatch.GetTimestamp();

        // формируем новый блок событий для конвейера
        var events = new List<RepositoryEvent>(10);
        // A bus pack may merge several messages, and each message may carry several events; all of
        // them are flattened into one list, in order, for a single pipeline call.
        foreach (var message in pack)
        {
            foreach(var item in message.EventArgs.Events)
            {
                events.Add(new RepositoryEvent(item.changeArgs, item.objectType));
            }
        }

        // сообщаем диагностике о полученных событиях
        _diagnosticsListener?.OnRepositoryEventsReceived(new PipelineRepositoryEventsReceived(
            sourceTimestamp,
            pack.Count,
            events.Count
        ));

        // отправляем его конвейеру для использования: рассылка подписчикам
        // не должна останавливать поток оповещений EventBroker
        if (events.Count != 0)
        {
            // An empty pack is still reported to diagnostics but is not forwarded, so a pack with
            // no events causes no publication and no delivery.
            _pipelineController.PutNewRepositoryEvents(events);
        }

        // никакие события об окончании обработки на шине не выдаём во избежание рассинхронизации
        // потока очереди в EventBroker
        return Task.CompletedTask;
    }
}
