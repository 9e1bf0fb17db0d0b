using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Functional;
using Eldeza.Pipeline;
using Eldeza.Pipeline.BimBlocks;
using Eldeza.Pipeline.Building;
using Eldeza.Pipeline.Diagnostics;
using Prisarix.Common.Guard;
using System.Diagnostics;
using PipelineInvalidation = System.ValueTuple<
    System.Collections.Generic.List<Eldeza.Pipeline.BimBlocks.RepositoryEvent>,
    System.Collections.Generic.HashSet<Eldeza.Pipeline.Building.IRegistration>,
    int>;

namespace Eldeza.DescriptionRouters.PipelineImplementation;

/// <summary>
/// <inheritdoc cref="IConcurrentRepositoryPipelineController"/>
/// </summary>
/// <remarks>
/// Уведомляет внутренние блоки и формирует сообщения об их обновлениях.
/// </remarks>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentRepositoryPipelineController :
    IConcurrentRepositoryPipelineController,
    IConcurrentEventSubscriber<
        ConcurrentRepositoryPipelineController,
        InvalidatePipelineEventArgs,
        ILoopWithoutPausePublishStrategy,
        IAnyThreadExecutorStrategy>
{
    /// <summary>
    /// This is the upper bound on how long a bus thread is held while it waits for a busy pipeline;
    /// after it expires, the events are queued regardless.
    /// </summary>
    private static readonly TimeSpan MaxIdleWait = TimeSpan.FromSeconds(1);

    /// <summary>
    /// Ожидающие доставки пакеты уведомлений.
    /// </summary>
    private readonly PendingInvalidations _pendingInvalidations = new();

    private readonly IPipelineController _pipelineController;
    private readonly IRegistration<IConcurrentRepoLastEventsProvider, None, IReadOnlyList<RepositoryEvent>> _lastEventsRegistration;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IExternallyInvalidatedRegistrationsStorage _externallyInvalidatedRegistrationsStorage;
    private readonly IConcurrentPipelineDiagnosticsListener? _diagnosticsListener;

    /// <summary>
    /// These flags are read and written on bus threads without locks; they are only hints for
    /// whether to deliver now or defer.
    /// </summary>
    private bool _isDeliveryRequested = false;
    private bool _wasPublishedDuringLastDelivery = false;
    private long _publicationCount = 0;

    public ConcurrentRepositoryPipelineController(
        IPipelineController pipelineController,
        IRegistration<IConcurrentRepoLastEventsProvider, None, IReadOnlyList<RepositoryEvent>> lastEventsRegistration,
        IConcurrentEventPublisher eventPublisher,
        IExternallyInvalidatedRegistrationsStorage externallyInvalidatedRegistrationsStorage,
        IReadOnlyCollection<IConcurrentPipelineDiagnosticsListener> diagnosticsListeners)
    {
        ThrowIf.Argument.IsNull(externallyInvalidatedRegistrationsStorage);
        ThrowIf.Argument.IsNull(eventPublisher);
        ThrowIf.Argument.IsNull(lastEventsRegistration);
        ThrowIf.Argument.IsNull(pipelineController);
        ThrowIf.Argument.IsNull(diagnosticsListeners);

        _diagnosticsListener = PipelineDiagnosticsListenerSelector.SelectSingleOrNull(diagnosticsListeners);
        _pipelineController = pipelineController;
        _lastEventsRegistration = lastEventsRegistration;
        _eventPublisher = eventPublisher;
        _externallyInvalidatedRegistrationsStorage = externallyInvalidatedRegistrationsStorage;

        // при изменении внешних блоков конвейера сообщаем об этом контроллеру для локальной обработки
        _externallyInvalidatedRegistrationsStorage.OnRegistrationInvalidated += (_, _) =>
            OnExternalRegistrationInvalidated();

        // этот вызов нужен для корректной обработки случая когда обновления внешних блоков произошли до создания конвейера
        OnExternalRegistrationInvalidated();
    }

    /// <summary>
    /// <inheritdoc cref="IConcurrentEventSubscriber{TSender, TEventArgs, TPublishingStrategy, TExecutorStrategy}.OnRaise"/>
    /// </summary>
    /// <remarks>
    /// Слушает события как локально сгенерированные, так и полученные из внешних блоков конвейера.
    /// </remarks>
    public Task OnRaise(EventPack<InvalidatePipelineEventArgs> pack)
    {
        ThrowIf.Argument.IsNull(pack);

        // Delivery happens at once when an earlier pass asked for it, when new publications
        // arrived during the last delivery, or when the pipeline is idle right now; otherwise the
        // pack is merged into the next delivery.
        if (_isDeliveryRequested || _wasPublishedDuringLastDelivery || IsPipelineIdle())
        {
            Deliver(pack);
        }
        else
        {
            // Конвейер занят — доставка идёт в другом потоке. Дожидаемся окончания его текущего прохода
            // и объединяем уведомления в одну доставку.
            LetRunningBuildFinish();
            _pendingInvalidations.Add(pack);
            // The empty publication only makes the bus call OnRaise again; on that call
            // _isDeliveryRequested is true, so the pending packs are delivered even if the
            // pipeline is still busy.
            RequestDelivery();
        }

        return Task.CompletedTask;
    }

    /// <summary>
    /// <inheritdoc cref="IConcurrentRepositoryPipelineController.PutNewRepositoryEvents(IReadOnlyList{RepositoryEvent})"/>
    /// </summary>
    public void PutNewRepositoryEvents(IReadOnlyList<RepositoryEvent> repositoryEvents)
    {
        ThrowIf.Argument.IsNull(repositoryEvents);

        Publish(new InvalidatePipelineEventArgs(repositoryEvents), PipelineInvalidationSource.RepositoryEvents);
    }

    /// <summary>
    /// Проверяет без ожидания, свободен ли конвейер в данный момент.
    /// </summary>
    private bool IsPipelineIdle()
    {
        // With a zero timeout this is only a non-blocking check of the current state.
        return _pipelineController.WaitIdle(TimeSpan.Zero);
    }

    /// <summary>
    /// Ждет, пока текущий проход конвейера на другом потоке закончит пересборку блоков,
    /// но не дольше <see cref="MaxIdleWait"/>.
    /// </summary>
    private void LetRunningBuildFinish()
    {
        // The result is ignored: after the timeout the caller continues even if the pipeline is
        // still busy.
        _pipelineController.WaitIdle(MaxIdleWait);
    }

    /// <summary>
    /// Планирует доставку накопленных событий отдельной публикацией.
    /// </summary>
    private void RequestDelivery()
    {
        // The flag is set before publishing, so the OnRaise that this publication triggers always
        // takes the Deliver branch.
        _isDeliveryRequested = true;
        Publish(
            new InvalidatePipelineEventArgs(Array.Empty<RepositoryEvent>()),
            PipelineInvalidationSource.RepositoryEvents
        );
    }

    /// <summary>
    /// Доставляет конвейеру все накопленные события и уведомления внешних блоков одной операцией.
    /// </summary>
    private void Deliver(EventPack<InvalidatePipelineEventArgs> pack)
    {
        var sourceTimestamp = _diagnosticsListener == null
            ? 0
            : Stopwatch.GetTimestamp();
        // This snapshot is compared in the finally block to detect publications that happened
        // while this delivery was running.
        var publicationCount = Interlocked.Read(in _publicationCount);

        _isDeliveryRequested = false;

        // добавляем текущий пакет к ожидающим доставки
        _pendingInvalidations.Add(pack);

        // снимаем весь накопленный за это время снимок событий одной операцией
        var (events, registrations, messageCount) = _pendingInvalidations.TakeAll();
        // The number of bus messages merged into this batch doubles as the delivery's diagnostic
        // identifier, so the value is not unique across deliveries.
        var deliveryId = messageCount;
        var registrationCount = registrations.Count;

        _diagnosticsListener?.OnInvalidationDeliveryStarted(new PipelineInvalidationDelivery(
            sourceTimestamp,
            deliveryId,
            events.Count,
            registrationCount
        ));

        try
        {
            // The last-events block is refreshed and marked changed only when there are repository
            // events; a batch with only external changes leaves the block's previous events in
            // place.
            if (events.Count > 0)
            {
                // обязательно обновляем блок последних событий для использования считающими блоками
                registrations.Add(_lastEventsRegistration);
                _pipelineController.GetCalculationBlock(_lastEventsRegistration)
                                   .SetNewEvents(events);
            }

            // отсылаем этот проход для уведомлений зависимых блоков
            // обновление блоков может произойти позже или в другом потоке
            _pipelineController.NotifyExternalBlockChanged(registrations);
        }
        finally
        {
            // если во время доставки были новые публикации, следующая доставка пройдёт без ожидания конвейера
            _wasPublishedDuringLastDelivery = Interlocked.Read(in _publicationCount) != publicationCount;

            _diagnosticsListener?.OnInvalidationDeliveryFinished(new PipelineInvalidationDelivery(
                Stopwatch.GetTimestamp(),
                deliveryId,
                events.Count,
                registrationCount
            ));
        }
    }

    /// <summary>
    /// Инициирует обновление конвейера для нового набора событий
    /// </summary>
    private void Publish(InvalidatePipelineEventArgs eventArgs, PipelineInvalidationSource source)
    {
        // The counter is incremented before publishing, so a delivery already running sees the
        // change even if this event is handled later.
        Interlocked.Increment(ref _publicationCount);

        _diagnosticsListener?.OnInvalidationPublished(new PipelineInvalidationPublished(
            Stopwatch.GetTimestamp(),
            source
        ));

        _eventPublisher.Publish(typeof(ConcurrentRepositoryPipelineController), eventArgs);
    }

    /// <summary>
    /// Обрабатывает сигнал об изменении внешнего блока: сообщает об этом локально всем блокам для пересчета.
    /// </summary>
    private void OnExternalRegistrationInvalidated()
    {
        // Each changed registration is published as a separate message; the bus may merge them
        // into one pack, and the HashSet in PendingInvalidations then removes duplicates.
        foreach (var registration in _externallyInvalidatedRegistrationsStorage.GetAndClearChangedRegistrations())
        {
            Publish(
                new InvalidatePipelineEventArgs(registration),
                PipelineInvalidationSource.ExternalInvalidation
            );
        }
    }

    /// <summary>
    /// Хранилище уведомлений об обновлении блоков конвейера
    /// </summary>
    private sealed class PendingInvalidations
    {
        /// <summary>
        /// The count of merged bus messages; for example, three packs of 2, 1 and 4 messages give
        /// 7.
        /// </summary>
        private int _messageCount;

        private readonly object _sync = new();

        /// <summary>
        /// События репозитория, ожидающие доставки.
        /// </summary>
        private List<RepositoryEvent> _events = new();

        /// <summary>
        /// Регистрации блоков, изменённых извне; каждая учитывается один раз.
        /// </summary>
        private HashSet<IRegistration> _registrations = new();

        /// <summary>
        /// Добавляет пакет входящих событий <paramref name="pack"/> в ожидающие доставки.
        /// </summary>
        public void Add(EventPack<InvalidatePipelineEventArgs> pack)
        {
            ThrowIf.Argument.IsNull(pack);

            lock (_sync)
            {
                foreach (var message in pack)
                {
                    _events.AddRange(message.EventArgs.Events);
                    var registration = message.EventArgs.ExternallyChangedBlock;
                    if (registration != null)
                    {
                        _registrations.Add(registration);
                    }
                }

                _messageCount += pack.Count;
            }
        }

        /// <summary>
        /// Изымает все ожидающие доставку данные и отдает их на доставку, так что события и уведомления
        /// из пакета приходят одной и той же доставкой.
        /// </summary>
        public PipelineInvalidation TakeAll()
        {
            // The current collections are handed over as they are and replaced with new ones, so
            // the caller owns the returned objects and later Add calls do not change them.
            lock (_sync)
            {
                var takenData = (_events, _registrations, _messageCount);

                _events = new();
                _registrations = new();
                _messageCount = 0;

                return takenData;
            }
        }
    }
}
