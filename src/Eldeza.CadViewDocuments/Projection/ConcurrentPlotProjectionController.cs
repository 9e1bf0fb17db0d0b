/*
 * Builds and holds the projections needed to plot one view. StartProjectionBuild asks the views
 * resolver which views need projections for the plotted view and opens a build session for each of
 * them that has a document. Each session collects graphic parts on the calling thread, then builds
 * the projection in a background task that writes it to the export projection storage.
 * WaitProjectionAndGetProvider blocks until a view's session has finished, then returns the export
 * projection provider. EndProjectionPlot cancels and disposes all sessions, and disposing a
 * session removes its projections from storage. Calls go in this order: Start, any number of
 * Waits, then End before the next Start.
 */
using Eldeza.AsyncEx;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewDocuments.Projection.GraphicPartsCollector;
using Eldeza.CadViewEntities;
using Eldeza.CadViewEntities.Projection;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Projection;
using Eldeza.Utils;
using Prisarix.Collections.WriteProtected.Constant.List;
using Prisarix.Scaffolding;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Eldeza.CadViewDocuments.Projection;

/// <summary>
/// Контроллер проекций для плоттинга в виде с кэшированием данных.
/// </summary>
[InstancePerMatchingLifetimeScope(typeof(IProjectLifetimeTag))]
internal sealed class ConcurrentPlotProjectionController : IConcurrentPlotProjectionController, IConcurrentPlotProjectionAwaiter
{
    private readonly IConcurrentProjectionGraphicPartsCollector _projectionGraphicPartsCollector;
    private readonly IConcurrentDwgViewDocumentContainer _dwgViewDocumentContainer;
    private readonly IConcurrentProjectionBuilder _projectionBuilder;
    private readonly IConcurrentExportProjectionStorage _exportProjectionStorage;
    private readonly IConcurrentExportProjectionProvider _exportProjectionProvider;
    private readonly IConcurrentExceptionLogger _exceptionLogger;
    private readonly IConcurrentPlotProjectionViewsResolver _viewsResolver;

    /// <summary>
    /// Конструктор.
    /// </summary>
    /// <param name="exportProjectionStorage">Хранилище проекций для экспорта.</param>
    /// <param name="exportProjectionProvider">Провайдер проекций.</param>
    /// <param name="projectionGraphicPartsCollector">Коллектор геометрии для проекций.</param>
    /// <param name="dwgViewDocumentContainer">Контейнер документов чертежей.</param>
    /// <param name="projectionBuilder">Построитель проекций.</param>
    /// <param name="exceptionLogger">Журнал ошибок.</param>
    /// <param name="viewsResolver">Сервис выбора видов, по которым нужно строить проекции.</param>
    public ConcurrentPlotProjectionController(
        IConcurrentExportProjectionStorage exportProjectionStorage,
        IConcurrentExportProjectionProvider exportProjectionProvider,
        IConcurrentProjectionGraphicPartsCollector projectionGraphicPartsCollector,
        IConcurrentDwgViewDocumentContainer dwgViewDocumentContainer,
        IConcurrentProjectionBuilder projectionBuilder,
        IConcurrentExceptionLogger exceptionLogger,
        IConcurrentPlotProjectionViewsResolver viewsResolver)
    {
        Guard.ThrowIf.Argument.IsNull(projectionBuilder);
        Guard.ThrowIf.Argument.IsNull(exportProjectionStorage);
        Guard.ThrowIf.Argument.IsNull(exportProjectionProvider);
        Guard.ThrowIf.Argument.IsNull(projectionGraphicPartsCollector);
        Guard.ThrowIf.Argument.IsNull(dwgViewDocumentContainer);
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);
        Guard.ThrowIf.Argument.IsNull(viewsResolver);

        _projectionBuilder = projectionBuilder;
        _exportProjectionStorage = exportProjectionStorage;
        _exportProjectionProvider = exportProjectionProvider;
        _projectionGraphicPartsCollector = projectionGraphicPartsCollector;
        _dwgViewDocumentContainer = dwgViewDocumentContainer;
        _exceptionLogger = exceptionLogger;
        _viewsResolver = viewsResolver;
    }

    /// <summary>
    /// Sessions of the current plot, keyed by view id. The dictionary is empty between plots, which
    /// is the condition the precondition in StartProjectionBuild checks.
    /// </summary>
    private readonly Dictionary<ViewId, ProjectionBuildSession> _sessions = [];

    /// <inheritdoc />
    public void StartProjectionBuild(ViewId plottedViewId)
    {
        // В плоттинг может прийти только 1 вид, который будет плоттиться
        Guard.ThrowIf.Precondition.Failed(_sessions.Count == 0, "Cannot start projection build for plot while the previous build has not completed.");

        try
        {
            // Dictionary.Add below throws if the resolver returns the same view id twice, and that
            // exception goes to the catch like any other failure.
            ConstantList<ViewId> viewIdsForPlot = _viewsResolver.ResolveViewsNeedingProjection(plottedViewId);
            foreach (ViewId viewId in viewIdsForPlot)
            {
                // Views with no document get no session, so a later wait on them returns at once.
                if (_dwgViewDocumentContainer.TryGetDocument(viewId, out var document))
                {
                    _sessions.Add(viewId, new ProjectionBuildSession(viewId, document.DwgViewDocumentObjectIdMap, _projectionBuilder, _exportProjectionStorage, _projectionGraphicPartsCollector, _exceptionLogger));
                }
            }
        }
        catch
        {
            // Sessions already started are disposed before the exception is rethrown, so a failed
            // start leaves no running tasks and the next start can pass the precondition.
            EndProjectionPlot();
            throw;
        }
    }

    /// <inheritdoc />
    public IConcurrentProjectionProvider WaitProjectionAndGetProvider(ViewId viewId)
    {
        // A view without a session is not waited for, and the same provider is returned for every
        // view id.
        if (_sessions.TryGetValue(viewId, out var session))
        {
            session.NonPumpingWaitForBuildCompletion();
        }

        return _exportProjectionProvider;
    }

    /// <inheritdoc />
    public void EndProjectionPlot()
    {
        List<Exception>? exceptions = null;

        // Every session is disposed even if an earlier one throws. Errors are gathered and raised
        // together only after the dictionary is cleared, so the controller is ready for a new plot
        // either way.
        foreach (ProjectionBuildSession session in _sessions.Values)
        {
            try
            {
                session.Dispose();
            }
            catch (Exception ex)
            {
                (exceptions ??= []).Add(ex);
            }
        }

        _sessions.Clear();

        if (exceptions is not null)
        {
            throw new AggregateException(exceptions);
        }
    }

    private static IEnumerable<ViewRepresentationWithDrawSettings> EnumerateRepresentationsWithSettings(IConcurrentDwgViewDocumentObjectIdMap objectIdMap)
    {
        // Every representation in the map is taken, each with the plotting draw context. This
        // differs from the per-object visualization precision used in
        // ConcurrentDrawingProjectionGeometryCollector.
        return objectIdMap.ViewRepresentations.Select(
            viewRepresentation =>
                new ViewRepresentationWithDrawSettings(
                    viewRepresentation,
                    EntityDrawContext.Plotting()));
    }

    /// <summary>
    /// Процесс сборки геометрии проекций.
    /// </summary>
    private sealed class ProjectionBuildSession : Disposable
    {
        /// <summary>
        /// Background build of this view's projection; it is awaited on demand and again before
        /// disposal.
        /// </summary>
        private readonly Task _projectionBuildTask;
        private readonly CancellationTokenSource _cancellationTokenSource = new();
        private readonly IConcurrentExportProjectionStorage _exportProjectionStorage;
        private readonly ViewId _viewId;

        public ProjectionBuildSession(
            ViewId viewId,
            IConcurrentDwgViewDocumentObjectIdMap dwgViewDocumentObjectIdMap,
            IConcurrentProjectionBuilder worldProjectionBuilder,
            IConcurrentExportProjectionStorage exportProjectionStorage,
            IConcurrentProjectionGraphicPartsCollector projectionGraphicPartsCollector,
            IConcurrentExceptionLogger exceptionLogger)
        {
            Guard.ThrowIf.Argument.IsNull(dwgViewDocumentObjectIdMap);
            Guard.ThrowIf.Argument.IsNull(worldProjectionBuilder);
            Guard.ThrowIf.Argument.IsNull(exportProjectionStorage);
            Guard.ThrowIf.Argument.IsNull(projectionGraphicPartsCollector);
            Guard.ThrowIf.Argument.IsNull(exceptionLogger);

            _exportProjectionStorage = exportProjectionStorage;
            _viewId = viewId;


            // Получаем геометрию до запуска задачи для корректных работы в многопоточной среде
            ProjectionGraphicParts geometryResult = projectionGraphicPartsCollector.CollectForViewRepresentations(EnumerateRepresentationsWithSettings(dwgViewDocumentObjectIdMap), default);

            // Токен берётся заранее, чтобы задача не обращалась к источнику токена после его освобождения
            CancellationToken cancellationToken = _cancellationTokenSource.Token;
            // Exceptions other than cancellation are posted to the logger inside the task. The
            // task therefore does not fault because of the build, and waiting on it does not
            // rethrow those exceptions.
            _projectionBuildTask = Task.Run(() =>
            {
                try
                {
                    var projection = worldProjectionBuilder.Build(geometryResult, cancellationToken);

                    // A projection that finishes after cancellation is dropped, so a session being
                    // disposed does not leave a stored projection behind.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    exportProjectionStorage.UpdateProjection(viewId, projection);
                }
                catch (OperationCanceledException)
                {
                    // Нормально выходим из задачи в случае отмены
                }
                catch (Exception ex)
                {
                    exceptionLogger.Post(ex);
                }
            }, default); // Токен отмены не передаётся, чтобы задача всегда запускалась и завершалась штатно.
        }

        /// <summary>
        /// Blocks the caller until the build task ends, holding the scope returned by
        /// NonPumpingScope.Enter for the whole wait.
        /// </summary>
        public void NonPumpingWaitForBuildCompletion()
        {
            using var _ = NonPumpingScope.Enter();
            _projectionBuildTask.WaitAndUnwrapException();
        }

        protected override void FreeManagedResources()
        {
            // The build is cancelled first so it stops early, then awaited so the task can no
            // longer call UpdateProjection. Removing the projection before the task ended could
            // let a late update store it again, and the same wait keeps the token source from
            // being disposed while the task still runs.
            _cancellationTokenSource.Cancel();
            NonPumpingWaitForBuildCompletion();
            _cancellationTokenSource.Dispose();
            _exportProjectionStorage.RemoveProjections(_viewId);
        }
    }
}
