/*
 * Queues requests to push a target view's viewport state to its source viewports, and processes
 * them in batches on the event bus. Callers hand a changed viewport to a per-target
 * CadViewportUpdatePropagator created on demand. If the propagator accepts the change, the
 * (target, viewport) pair goes into a shared dirty set under _pendingLock, and a request event is
 * published. The handler drains the whole set in one step and applies the last accepted state for
 * each pair. Database attach and RequestRepropagationForAllViewports re-queue all live viewports;
 * document detach drops a target's pending pairs and its propagator.
 */
using System.Collections.Concurrent;
using Eldeza.CadPlatform;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataCache.ViewReferences;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Utils;
using Prisarix.CadInterop.Objects.Primitives;
using Prisarix.Collections.WriteProtected.Constant.List;

namespace Eldeza.CadViewDocuments;

/// <summary>
/// Полнопоточный обработчик результатов вычислений, с возможностью агрегации результатов,
/// относящихся к одному целевому viewport-у.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentClipReferenceViewportsChangesPropagator :
    IConcurrentClipReferenceViewportsChangesPropagator, IConcurrentDocumentDetachReactor,
    IConcurrentDatabaseAttachReactor,
    IConcurrentEventSubscriber<ConcurrentClipReferenceViewportsChangesPropagator,
        ClipReferenceViewportPropagationRequestEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>
{
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    private readonly IConcurrentDataCache<IViewClipReferenceStructureData> _structureCache;
    private readonly IConcurrentEventPublisher _eventPublisher;
    private readonly IConcurrentDataCache<ISpaceDwgViewData> _dwgViewDataCache;
    /// <summary>
    /// One propagator per target view; the concurrent dictionary lets lookups, creation and removal
    /// run from any thread without _pendingLock.
    /// </summary>
    private readonly ConcurrentDictionary<ViewId, CadViewportUpdatePropagator> _propagatorByTarget = new();
    /// <summary>
    /// Guarded by _pendingLock. Set semantics collapse repeated requests for the same viewport
    /// between two handler runs into a single apply.
    /// </summary>
    private readonly HashSet<(ViewId targetViewId, nuint viewportId)> _dirtyViewports = new();
    private readonly Object _pendingLock = new();

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="documentContainer">Контейнер загруженных DWG документов к просмотру</param>
    /// <param name="structureCache">Кэш структур референсов</param>
    /// <param name="eventPublisher">Средство доставки событий и сигналов между реакторами</param>
    /// <param name="dwgViewDataCache">Кэш дополнительных данных видового блока</param>
    /// <exception cref="ArgumentNullException">
    /// <paramref name="documentContainer"/> равен <see langword="null"/>
    ///
    /// -or-
    ///
    /// <paramref name="structureCache"/> равен <see langword="null"/>
    ///
    /// -or-
    ///
    /// <paramref name="eventPublisher"/> равен <see langword="null"/>
    ///
    /// -or-
    ///
    /// <paramref name="dwgViewDataCache"/> равен <see langword="null"/>.
    /// </exception>
    public ConcurrentClipReferenceViewportsChangesPropagator(
        IConcurrentReadOnlyDwgViewDocumentContainer documentContainer,
        IConcurrentDataCache<IViewClipReferenceStructureData> structureCache,
        IConcurrentEventPublisher eventPublisher,
        IConcurrentDataCache<ISpaceDwgViewData> dwgViewDataCache)
    {
        Guard.ThrowIf.Argument.IsNull(documentContainer);
        Guard.ThrowIf.Argument.IsNull(structureCache);
        Guard.ThrowIf.Argument.IsNull(eventPublisher);
        Guard.ThrowIf.Argument.IsNull(dwgViewDataCache);

        _documentContainer = documentContainer;
        _structureCache = structureCache;
        _eventPublisher = eventPublisher;
        _dwgViewDataCache = dwgViewDataCache;
    }

    /// <inheritdoc />
    public void
        RequestPropagationToSourceViewports(ViewId targetViewId, CadViewport targetViewport)
    {
        var propagator = EnsurePropagator(targetViewId);
        // Only a viewport the propagator accepts as changed is queued; an unchanged one produces
        // neither a dirty entry nor an event.
        if (!propagator.TryAcceptChangedViewport(targetViewport))
        {
            return; // значение не изменилось
        }

        using (NonPumpingScope.Enter())
        lock (_pendingLock)
        {
            _dirtyViewports.Add((targetViewId, targetViewport.CadViewportId));
        }

        // Published after the lock is released. One drain may serve several publishes, and later
        // runs then find an empty set and return early.
        Publish();
    }

    public void RequestRepropagationForAllViewports()
    {
        // Enumerating the concurrent dictionary does not throw if targets are added or removed
        // meanwhile, but it may miss such concurrent changes.
        foreach (var propagator in _propagatorByTarget.Values)
        {
            RequestRepropagate(propagator);
        }
    }

    /// <inheritdoc />
    public void PruneViewports(ViewId targetViewId, IReadOnlySet<nuint> actualViewPortIds)
    {
        Guard.ThrowIf.Argument.IsNull(actualViewPortIds);

        using (NonPumpingScope.Enter())
        lock (_pendingLock)
        {
            // Drops queued pairs of this target whose viewport id is not in actualViewPortIds. For
            // example, queued (T,1) and (T,2) with actual {1} leave only (T,1); pairs of other
            // targets are untouched.
            _dirtyViewports.RemoveWhere(signal =>
                signal.targetViewId.Equals(targetViewId) && !actualViewPortIds.Contains(signal.viewportId));
        }

        if (_propagatorByTarget.TryGetValue(targetViewId, out var propagator))
        {
            propagator.Prune(actualViewPortIds);
        }
    }

    public void DocumentWillBeDetached(CadEnvironment cadEnvironment, CadDatabaseCookie database, ViewId targetViewId)
    {
        using (NonPumpingScope.Enter())
            lock (_pendingLock)
            {
                // Pending pairs are removed first. If a handler already drained pairs for this
                // target, those pairs are skipped in OnRaise once the dictionary entry is gone.
                _dirtyViewports.RemoveWhere(signal => signal.targetViewId.Equals(targetViewId));
            }

        //если занимаемся документом, то освободим все ресурсы для него
        if (_propagatorByTarget.TryGetValue(targetViewId, out var propagator))
        {
            propagator.Retire();
            _propagatorByTarget.TryRemove(targetViewId, out _);
        }
    }

    public void DatabaseAttached(
        CadEnvironment cadEnvironment,
        CadDatabaseCookie database,
        DwgViewDocumentReference documentReference)
    {
        RequestRepropagationForAllViewports();
    }

    Task IConcurrentEventSubscriber<ConcurrentClipReferenceViewportsChangesPropagator,
            ClipReferenceViewportPropagationRequestEventArgs, ILoopPublishStrategy, IAnyThreadExecutorStrategy>.
        OnRaise(
            EventPack<ClipReferenceViewportPropagationRequestEventArgs> pack)
    {
        // достаём всю работу из-под блокировки
        ConstantList<(ViewId targetViewId, nuint viewportId)> dirty;
        lock (_pendingLock)
        {
            if (_dirtyViewports.Count == 0)
            {
                return Task.CompletedTask; // нечего обрабатывать
            }

            // Copying and clearing under one lock means a pair added concurrently lands either in
            // this batch or in the set for the next run, not in neither.
            dirty = _dirtyViewports.ToConstantList();
            _dirtyViewports.Clear();
        }

        // Обработка каждой цели независимо: ошибка одной цели не должна
        // обрывать обработку остальных (заявки из _dirtyViewports уже
        // сняты и обратно не вернутся).
        List<Exception>? errors = null;
        foreach (var (targetViewId, viewportId) in dirty)
        {
            if (!_propagatorByTarget.TryGetValue(targetViewId, out var propagator))
            {
                continue; // цель уже снята
            }

            try
            {
                propagator.ApplyLastAcceptedToSourceViewports(viewportId);
            }
            catch (Exception ex)
            {
                (errors ??= new List<Exception>()).Add(ex);
            }
        }

        // Collected failures are thrown together only after every drained pair has been tried;
        // with no failures the completed task is returned.
        return errors is null ? Task.CompletedTask : throw new AggregateException(errors);
    }

    /// <summary>
    /// The static lambda takes this as its argument to avoid a closure. Under contention GetOrAdd
    /// can run the factory more than once, but only one created propagator is stored and returned
    /// to all callers.
    /// </summary>
    private CadViewportUpdatePropagator EnsurePropagator(ViewId targetViewId) =>
        _propagatorByTarget.GetOrAdd(targetViewId, static (target, self) => new CadViewportUpdatePropagator(target,
            self._documentContainer,
            self._structureCache,
            self._dwgViewDataCache), this);

    private void RequestRepropagate(CadViewportUpdatePropagator propagator)
    {
        // Takes the propagator's live viewport ids; an empty snapshot queues nothing and publishes
        // no event.
        var snapshot = propagator.SnapshotLiveViewPorts();
        if (snapshot.Count == 0)
        {
            return;
        }

        using (NonPumpingScope.Enter())
        lock (_pendingLock)
        {
            foreach (var viewportId in snapshot)
            {
                // Pairs are keyed by the propagator's own Target, so they match the dictionary key
                // used when the handler looks them up.
                _dirtyViewports.Add((propagator.Target, viewportId));
            }
        }

        Publish();
    }

    private void Publish()
    {
        // The event carries no work; its sender key is this type, and the subscriber reads pending
        // pairs from _dirtyViewports.
        _eventPublisher.Publish(typeof(ConcurrentClipReferenceViewportsChangesPropagator),
            new ClipReferenceViewportPropagationRequestEventArgs());
    }
}

/// <summary>
/// Empty marker arguments that only signal that the dirty set may hold work.
/// </summary>
internal sealed class ClipReferenceViewportPropagationRequestEventArgs : EventArgs
{
}
