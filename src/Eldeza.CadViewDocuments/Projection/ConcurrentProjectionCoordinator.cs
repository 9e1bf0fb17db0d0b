using System.Diagnostics.CodeAnalysis;
using Eldeza.CadViewEntities;
using Eldeza.EventBroker;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Eldeza.Utils;
using Prisarix.CadInterop;
using Prisarix.Collections.WriteProtected.Constant.Dictionary;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Prisarix.Collections.WriteProtected.ReadOnly.Set;
using Prisarix.Extensions;
using Prisarix.Scaffolding;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Рассчитывает проекцию видовой модели
/// </summary>
internal sealed class ConcurrentProjectionCoordinator : ConcurrentDisposable, IConcurrentProjectionCoordinator
{
    /// <summary>
    /// A rebuild starts only after 300 ms pass with no new ScheduleRebuild call, so a burst of
    /// edits is coalesced into one batch.
    /// </summary>
    private const int QuietPeriodMs = 300;

    private readonly ViewId                                 _viewId;
    private readonly IConcurrentReadOnlyDwgViewDocumentContainer _documentContainer;
    private readonly IConcurrentDrawingProjectionStorage                 _projectionStorage;
    private readonly IConcurrentDrawingProjectionGeometryCollector
                                                            _projectionGraphicPartsCollector;
    private readonly IConcurrentProjectionBuilder           _projectionBuilder;
    private readonly IProjectionBvhUpdater                  _bvhUpdater;
    private readonly IConcurrentExceptionLogger             _exceptionLogger;
    private readonly IConcurrentAuxiliaryGraphicsFilter     _auxiliaryGraphicsFilter;
    private readonly IConcurrentEventPublisher              _eventPublisher;
    
    private readonly CancellationTokenSource                                     _lifetimeCts = new();
    private readonly ManualResetEventSlim                                        _rebuildEvent = new(false);
    private readonly Task                                                        _processingTask;

    // Guards _epoch, _removedAtEpoch
    private readonly object                                                      _syncRoot = new();
    
    // Подсчет эпох
    private          long                                                             _epoch;
    
    /// <summary>
    /// Maps each removed instance to the epoch of its removal; entries are only overwritten, never
    /// cleared, so a later rebuild of the same id is judged against its latest removal.
    /// </summary>
    private readonly Dictionary<InstanceId,long>                                      _removedAtEpoch = new();
    /// <summary>
    /// Replaced by a fresh set when a batch is taken, so the taken set can be handed to the worker
    /// without copying while callers keep adding here.
    /// </summary>
    private          HashSet<InstanceId>                                              _pendingRebuildIds = [];

    /// <summary>
    /// Shared by the running batch and the coordinator; ScheduleRebuild detaches it before
    /// cancelling, so the worker can tell a cancelled source from the current one.
    /// </summary>
    private CancellationTokenSource?      _currentBuildCts;
    /// <summary>
    /// Non-null only while a batch is in flight; ScheduleRebuild uses it to requeue the batch's ids
    /// when it cancels that batch.
    /// </summary>
    private IReadOnlySet<InstanceId>?     _buildingIds;
    private long                          _buildingEpoch;

    public ConcurrentProjectionCoordinator(
        ViewId                                                  viewId,
        IConcurrentReadOnlyDwgViewDocumentContainer                       documentContainer,
        IConcurrentDrawingProjectionStorage                               projectionStorage,
        IConcurrentDrawingProjectionGeometryCollector          projectionGraphicPartsCollector,
        IConcurrentProjectionBuilder                           projectionBuilder,
        IProjectionBvhUpdater                                  bvhUpdater,
        IConcurrentExceptionLogger                 exceptionLogger,
        IConcurrentAuxiliaryGraphicsFilter             auxiliaryGraphicsFilter,
        IConcurrentEventPublisher                              eventPublisher)
    {
        Guard.ThrowIf.Argument.IsNull(eventPublisher,           nameof(eventPublisher));
        Guard.ThrowIf.Argument.IsNull(documentContainer,        nameof(documentContainer));
        Guard.ThrowIf.Argument.IsNull(projectionStorage,        nameof(projectionStorage));
        Guard.ThrowIf.Argument.IsNull(projectionGraphicPartsCollector, nameof(projectionGraphicPartsCollector));
        Guard.ThrowIf.Argument.IsNull(projectionBuilder,        nameof(projectionBuilder));
        Guard.ThrowIf.Argument.IsNull(bvhUpdater,               nameof(bvhUpdater));
        Guard.ThrowIf.Argument.IsNull(exceptionLogger,          nameof(exceptionLogger));
        Guard.ThrowIf.Argument.IsNull(auxiliaryGraphicsFilter, nameof(auxiliaryGraphicsFilter));

        _viewId                      = viewId;
        _documentContainer           = documentContainer;
        _projectionStorage           = projectionStorage;
        _projectionGraphicPartsCollector = projectionGraphicPartsCollector;
        _projectionBuilder           = projectionBuilder;
        _bvhUpdater                  = bvhUpdater;
        _exceptionLogger             = exceptionLogger;
        _auxiliaryGraphicsFilter     = auxiliaryGraphicsFilter;
        _eventPublisher = eventPublisher;
        // The loop runs on its own long-running thread for the whole life of the coordinator and
        // is stopped only by _lifetimeCts in FreeManagedResources.
        _processingTask              = Task.Factory.StartNew(ProcessLoop, TaskCreationOptions.LongRunning);
    }

    /// <summary>
    /// Удаляет проекцию для <paramref name="instanceIds"/> из хранилища,
    /// предварительно исключив их из очереди на перестроение.
    /// </summary>
    /// <param name="instanceIds">Видовые модели, которые не должны выводиться на экране</param>
    public void RemoveProjection(ConstantList<InstanceId> instanceIds)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(instanceIds.IsValid, nameof(instanceIds));
        using var _ = BeginDisposeBlockerScopeOrThrow();
        
        if (instanceIds.IsEmpty) return;

        using var l = NonPumpingScope.Enter();
        lock (_syncRoot)
        {
            // Every removal call gets a new epoch, so a batch taken at epoch N drops results for
            // ids removed at N+1 or later.
            _epoch++;
            foreach (var instanceId in instanceIds)
            {
                _removedAtEpoch[instanceId] = _epoch;
                // Removing from the queue alone does not stop a batch already in flight; the epoch
                // check at write time covers that case.
                _pendingRebuildIds.Remove(instanceId);
            }

            // Storage is cleared under the same lock as the epoch update, so a concurrent write
            // cannot land between the two and bring the graphics back.
            _projectionStorage.RemoveProjections(_viewId, instanceIds);
        }
    }

    /// <summary>
    /// Ставит задачу пересоздать проекцию для <paramref name="instanceIds"/> в фоновом потоке.
    /// </summary>
    /// <param name="instanceIds">Видовые модели, которые необходимо обновить перед выводом на экран</param>
    public void ScheduleRebuild(ConstantList<InstanceId> instanceIds)
    {
        Guard.ThrowIf.Argument.IsStructNotInitialized(instanceIds.IsValid, nameof(instanceIds));
        using var _ = BeginDisposeBlockerScopeOrThrow();

        if (instanceIds.IsEmpty) return;

        CancellationTokenSource? currentBuildCts = null;
        using (var l = NonPumpingScope.Enter())
        lock (_syncRoot)
        {
            foreach (var instanceId in instanceIds)
                _pendingRebuildIds.Add(instanceId);

            // Если проекция уже запущена — отменить её и добавить её области в очередь на перестроение
            if (_buildingIds is not null)
            {
                // The cancelled batch's ids go back into the queue, otherwise their projection
                // would be lost when the cancelled build is discarded.
                foreach (var buildingId in _buildingIds)
                    if (!_removedAtEpoch.TryGetValue(buildingId, out var removedAt) || removedAt <= _buildingEpoch)
                        _pendingRebuildIds.Add(buildingId);
                _buildingIds    = null;
                currentBuildCts = _currentBuildCts;
                _currentBuildCts = null;
            }
        }

        // Cancel runs outside the lock so that callbacks registered on the token cannot run while
        // _syncRoot is held.
        try
        {
            currentBuildCts?.Cancel();
        }
        catch (ObjectDisposedException)
        {
            // The batch had already finished and its source was released by the worker.
        }
        // Each Set restarts the quiet period in WaitForPauseInRebuildRequests.
        _rebuildEvent.Set();
    }

    private void ProcessLoop()
    {
        var cancellationToken = _lifetimeCts.Token;

        while (!cancellationToken.IsCancellationRequested)
        {
            CancellationTokenSource? buildCts = null;
            try
            {
                // ожидаем первого запроса на проекцию с предварительным ожиданием отсутствия входящих задач
                WaitForPauseInRebuildRequests(cancellationToken);
                
                // Published before the queue is checked, so a wake-up with nothing to build still
                // sends a started event; the finally block then sends finished.
                NotifyProjectionStarted();
                
                if(!TryTakeRebuildBatch(out var buildingIds, out var buildEpoch, out buildCts))
                    continue;

                var ct = buildCts.Token;

                // If the view document is closed the batch is dropped; its ids are not requeued.
                if (!_documentContainer.TryGetDocument(_viewId, out var document)) continue;

                var graphicableIds = FilterByRepresentationType(document, buildingIds);
                if (graphicableIds.Count == 0) continue;

                var bvhResult = _bvhUpdater.UpdateBvh(document, graphicableIds, ct);
                // With no updated objects there is nothing to project, and the storage is left
                // untouched.
                if (bvhResult.IsEmpty) continue;
                
                var projectionsByInstance = BuildProjection(bvhResult, ct);

                var saved = WriteProjectionWithEpochCheck(projectionsByInstance, buildEpoch);
                
                if (saved.Any()) ScheduleRedrawIfDocumentAlive(saved.Keys);
            }
            catch (OperationCanceledException)
            {
                // Cancellation of a single batch only ends that pass; the loop exits only when the
                // coordinator's lifetime token is cancelled.
                if (cancellationToken.IsCancellationRequested) break;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and the loop continues, so one bad batch does not
                // stop later rebuilds.
                _exceptionLogger.Post(ex);
            }
            finally
            {
                /* Обновляем информацию о текущей проекции */
                FinalizeBuild(buildCts);
                
                /* Если обновлять больше нечего — посылаем сообщение об окончании проекции */
                bool hasPending;
                using (var l = NonPumpingScope.Enter()) 
                    lock (_syncRoot) 
                        hasPending = _pendingRebuildIds.IsEmpty();
                
                // Despite the name, the flag is true when the queue is empty; finished is
                // published only then.
                if(hasPending)
                {
                    NotifyProjectionFinished();
                }
            }
        }
    }

    /// <summary>
    /// Извлекает из очереди обновления порцию видовых моделей, требующих пересчёта проекции.
    /// </summary>
    /// <param name="buildingIds">Идентификаторы видовых моделей, которые будут пересчитаны</param>
    /// <param name="buildEpoch">Эпоха, в которую начался пересчёт</param>
    /// <param name="buildCts">Токен отмены пересчёта, отдельный для текущей партии</param>
    /// <returns>Признак того, что есть видовые модели, требующие перепроекции</returns>
    private bool TryTakeRebuildBatch(out ReadOnlySet<InstanceId> buildingIds,
        out long                                 buildEpoch,
        [MaybeNullWhen(false)] out CancellationTokenSource buildCts)
    {
        buildingIds = default;
        buildEpoch  = 0;
        buildCts    = null;
        
        lock (_syncRoot)
        {
            // An empty queue means the wake-up came from ids that were removed, or were already
            // taken, before the pause ended.
            if (_pendingRebuildIds.Count == 0) return false;

            // Создаём новую партию, кладём её в качестве текущей
            _buildingIds     = _pendingRebuildIds;
            buildingIds      = _pendingRebuildIds;
            _pendingRebuildIds  = [];
            // The epoch is read in the same lock as the batch is taken, so removals after this
            // point are always newer than buildEpoch.
            buildEpoch          = _epoch;
            _buildingEpoch      = _epoch;

            // The source is reused across batches until ScheduleRebuild detaches it to cancel it.
            if (_currentBuildCts is null)
                _currentBuildCts = CancellationTokenSource.CreateLinkedTokenSource(_lifetimeCts.Token);

            buildCts = _currentBuildCts;
        }

        return true;
    }

    /// <summary>
    /// Выполняет пересчет проекции для запрошенных видовых моделей.
    /// </summary>
    /// <param name="bvhResult">Результат обновления BVH: обновлённые представления и пересечённые фоновые объекты</param>
    /// <param name="cancellationToken">Токен отмены пересчета</param>
    /// <returns>Словарь идентификаторов видовых моделей и их готовыми проекциями</returns>
    private ConstantDictionary<InstanceId, ProjectionWithPrecision> 
        BuildProjection(BvhUpdateResult bvhResult, 
            CancellationToken cancellationToken)
    {
        var allObjects = bvhResult.UpdatedObjects.AsReadOnly()
                            .Concat(bvhResult.IntersectingBackgroundObjects.AsReadOnly());

        var graphicParts = _projectionGraphicPartsCollector.CollectGeometry(_viewId, allObjects, cancellationToken);
        
        // Checked between collecting and building so a cancelled batch skips the projection
        // builder.
        cancellationToken.ThrowIfCancellationRequested();

        var filteredProjection = new FilteredProjectionBuilder(
                _projectionBuilder.Build(graphicParts, cancellationToken));
            
        // Проекция фоновых объектов обязательна, т.к. они могли быть пересечены вырезанным объектом
        filteredProjection.AddFilter(bvhResult.IntersectingBackgroundObjects);

        return filteredProjection.Build();
    }

    /// <summary>
    /// Atomically записывает результат проекции в хранилище под lock'ом с epoch-фильтрацией.
    /// Идентификаторы из <paramref name="projectionsByInstance"/> с <c>_removedAtEpoch &gt; buildEpoch</c>
    /// отбрасываются: значения, подсчитанные по устаревшему геометрическому снимку, восстановили бы графику
    /// только что удалённого объекта
    /// </summary>
    /// <param name="projectionsByInstance">Результат расчета проекции для идентификаторов видовых моделей</param>
    /// <param name="buildEpoch">Эпоха, в которую начался пересчет; значения об объектах, удалённых после неё, отбрасываются</param>
    /// <returns>Фактически записанные в хранилище значения: после отфильтровывания устаревших; пустой словарь, если ничего не записалось</returns>
    private ConstantDictionary<InstanceId, ProjectionWithPrecision>
        WriteProjectionWithEpochCheck(ConstantDictionary<InstanceId, ProjectionWithPrecision> projectionsByInstance, long buildEpoch)
    {
        lock (_syncRoot)
        {
            // Сохраняем только актуальные значения проекции - сопоставляем их с эпохами удаления
            var builder = ConstantDictionary.CreateBuilder<InstanceId, ProjectionWithPrecision>();
            foreach (var (instanceId, projection) in projectionsByInstance)
            {
                // Ids never removed, or removed at or before the batch epoch, are kept: for
                // example with buildEpoch 5, an id removed at 5 is written and one removed at 6 is
                // dropped.
                if (!_removedAtEpoch.TryGetValue(instanceId, out var removedAt) || removedAt <= buildEpoch)
                    builder.Add(instanceId, projection);
            }

            // Записываем проекцию в буфер
            var saved = builder.MoveToConstant();
            if (saved.Any())
                _projectionStorage.UpdateProjection(_viewId, saved);

            // По окончании расчета сбрасываем указатель на партию объектов
            _buildingIds = null;

            return saved;
        }
    }

    /// <summary>
    /// Ждёт появления запросов на проекцию и выдерживает паузу после последнего запроса, перед запуском задачи
    /// </summary>
    /// <param name="cancellationToken">Токен отмены ожидания</param>
    private void WaitForPauseInRebuildRequests(CancellationToken cancellationToken)
    {
        // Blocks until the first request; cancellation of the lifetime token throws
        // OperationCanceledException here.
        _rebuildEvent.Wait(cancellationToken);
        _rebuildEvent.Reset();
        // Each further request within 300 ms resets the timer; the loop ends only after a full
        // quiet period.
        while (_rebuildEvent.Wait(QuietPeriodMs, cancellationToken)) 
            _rebuildEvent.Reset();
    }
    
    /// <summary>
    /// Отбирает те видовые модели, для которых верхним по слоям является представление для расчета графики
    /// </summary>
    /// <param name="document">Читаемый зафиксированный срез документа</param>
    /// <param name="buildingIds">Изначальный список видовых моделей на перерасчет</param>
    /// <returns>Список видовых моделей, для которых необходимо произвести расчёт графики</returns>
    private HashSet<InstanceId> FilterByRepresentationType(DwgViewDocumentReference document, ReadOnlySet<InstanceId> buildingIds)
    {
        var graphicableIds = new HashSet<InstanceId>(buildingIds.Count);

        foreach (var instanceId in buildingIds)
        {
            // Если не можем получить верхнее по слоям представления, то проекция однозначно должна быть расчитана,
            // иначе мы понивелируем её всегда в случае отмены последнего представления
            if (!document.DwgViewDocumentObjectIdMap.TryGetViewRepresentationIfTopmost(instanceId, out var viewRepresentation))
                graphicableIds.Add(instanceId);
            // Если получили верхнее по слоям и оно является служебным - то не расчитываем проекцию
            else if (!_auxiliaryGraphicsFilter.IsAuxiliaryGraphicsRepresentation(viewRepresentation))
                graphicableIds.Add(instanceId);
        }

        return graphicableIds;
    }
    
    /// <summary>
    /// Вызывается в фоновом потоке.
    /// </summary>
    private void NotifyProjectionStarted()
        => _eventPublisher.Publish(
            typeof(object),
            new ViewProjectionEventArgs(_viewId, true));

    private void NotifyProjectionFinished()
        => _eventPublisher.Publish(
            typeof(object),
            new ViewProjectionEventArgs(_viewId, false));
    
    /// <summary>
    /// Финализировать текущее построение, если переданный source отменён — не сбрасываем состояние, а освобождаем его.
    /// </summary>
    private void FinalizeBuild(CancellationTokenSource? buildCts)
    {
        if (buildCts is null) return;

        lock (_syncRoot)
        {
            // A source still current stays for the next batch; a detached one was cancelled by
            // ScheduleRebuild and is disposed here by the worker that used it.
            if (ReferenceEquals(_currentBuildCts, buildCts))
            {
                _buildingIds = null;
            }
            else
            {
                buildCts.Dispose();
            }
        }
    }

    /// <summary>
    /// Перерисовывает объекты той видовой модели, для которой была закончена проекция, если она открыта в документе
    /// </summary>
    /// <param name="instanceIds">Видовые модели, для которых была завершена проекция</param>
    private void ScheduleRedrawIfDocumentAlive(IEnumerable<InstanceId> instanceIds)
    {
        if(!_documentContainer.TryGetDocument(_viewId, out var document)) return;
        
        document.SceneUpdateController.ScheduleRedrawInstances(instanceIds);
    }

    protected override void FreeManagedResources()
    {
        // Order matters: the loop must stop before storage is cleared and the event and sources
        // are disposed, since the loop still uses them.
        _lifetimeCts.Cancel();
        _processingTask.Wait();
        _projectionStorage.RemoveProjections(_viewId);
        _rebuildEvent.Dispose();
        _currentBuildCts?.Dispose();
        _lifetimeCts.Dispose();
        // защита на случай, если проекция не начиналась и финиша ещё не было:
        NotifyProjectionFinished();
    }
}
