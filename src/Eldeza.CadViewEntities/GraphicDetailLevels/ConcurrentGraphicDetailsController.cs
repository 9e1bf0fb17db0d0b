/*
 * Keeps one long-running background task that finds the objects in view for the latest viewport
 * geometry and scene-objects revision, then writes them, with the geometry's precision, to the
 * viewport information sink. Update and scene-change events build a CalculationRequest under
 * _syncRoot. ScheduleRequest drops duplicate requests, and StartCalculation replaces the current
 * CalculationContext, cancelling the old one, then wakes the worker. The worker waits on _syncRoot
 * for a context it has not yet processed, runs the scan outside the lock, and writes the result
 * only if that context was not cancelled meanwhile. Deactivate unsubscribes, sets _disposing and
 * wakes the worker so it returns; disposal then waits for the task.
 */
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.Functional;
using Eldeza.Infrastructure.Model.Exceptions;
using Eldeza.MeshDecimation;
using Prisarix.Common.ValueObjects.Common;
using Prisarix.Scaffolding;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

/// <summary>
/// Текущая версия определяет граничные точки объектов в первом приближении, чтобы получить целевой список
/// отображаемых объектов
/// </summary>
[InstancePerRequest(typeof(IApplicationLifetimeTag))]
internal sealed class ConcurrentGraphicDetailsController : BaseDisposable, IConcurrentResettableGraphicDetailsController
{
    private readonly IConcurrentSceneObjectsController _sceneObjectsController;
    private readonly IConcurrentExceptionLogger        _exceptionLogger;
    private readonly IViewportInformationSink          _viewportInformationSink;
    /// <summary>
    /// Request whose result was last written to the sink; a new request equal to it is not
    /// recalculated. Reset clears it.
    /// </summary>
    private          CalculationRequest?               _lastCalculatedRequest;
    /// <summary>
    /// Newest scheduled request with its own cancellation source; it is replaced, and the old one
    /// cancelled, whenever a different request is scheduled. It is read and written under
    /// _syncRoot.
    /// </summary>
    private          CalculationContext?               _currentCalculationContext;
    /// <summary>
    /// Volatile because the worker loop also reads it outside the lock, at the top of each pass.
    /// </summary>
    private          volatile bool                     _disposing;

    public ConcurrentGraphicDetailsController(IConcurrentExceptionLogger   exceptionLogger,
                                              IConcurrentSceneObjectsController sceneObjectsController,
                                              IViewportInformationSink     viewportInformationSink)
    {
        Guard.ThrowIf.Argument.IsNull(viewportInformationSink);
        Guard.ThrowIf.Argument.IsNull(sceneObjectsController);
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);

        _exceptionLogger         = exceptionLogger;
        _sceneObjectsController  = sceneObjectsController;
        _viewportInformationSink = viewportInformationSink;

        // Lets a scene change re-run the calculation for the stored geometry; Deactivate removes
        // the handler.
        _sceneObjectsController.ObjectsChanged += OnSceneObjectsChanged;

        // LongRunning hints to the scheduler that the blocking wait loop should get its own thread
        // rather than hold a pool thread.
        _calculationTask = Task.Factory
                               .StartNew(RunCalculateInternalLoop, TaskCreationOptions.LongRunning);
    }

    public void Update(ViewportGeometry geometry)
    {
        ScheduleCalculation(geometry);
    }

    public void Reset()
    {
        lock (_syncRoot)
        {
            // Clearing the last request makes the next Update with the same geometry and revision
            // recalculate instead of being skipped, and disposing the context cancels any scan in
            // flight.
            _lastCalculatedRequest = null;

            _currentCalculationContext?.Dispose();
            _currentCalculationContext = null;
        }
    }

    public void Deactivate()
    {
        // Unsubscribed first so that scene changes stop scheduling work; the handler also checks
        // _disposing for events already in progress.
        _sceneObjectsController.ObjectsChanged -= OnSceneObjectsChanged;
        
        lock (_syncRoot)
        {
            _disposing = true;

            _currentCalculationContext?.Dispose();
            // Wakes the worker if it is blocked in Monitor.Wait, so it sees _disposing and
            // returns.
            Monitor.Pulse(_syncRoot);
        }
    }

    private void ScheduleCalculation(ViewportGeometry geometry)
    {
        lock (_syncRoot)
        {
            if (_disposing)
                return;

            // The revision is read together with the geometry, so each request names both the view
            // and the scene state it was made for.
            ScheduleRequest(new CalculationRequest(geometry, _sceneObjectsController.ObjectsRevision));
        }
    }

    private void OnSceneObjectsChanged(object? sender, EventArgs eventArgs)
    {
        lock (_syncRoot)
        {
            if (_disposing)
                return;

            // Prefers the geometry still being calculated and falls back to the last published
            // one; before the first Update there is none, so nothing is scheduled.
            var storedGeometry = _currentCalculationContext?.Request.Geometry
                                 ?? _lastCalculatedRequest?.Geometry;

            if (!storedGeometry.HasValue)
                return;

            ScheduleRequest(new CalculationRequest(storedGeometry.Value, _sceneObjectsController.ObjectsRevision));
        }
    }

    private readonly record struct CalculationRequest(ViewportGeometry Geometry, long ObjectsRevision);

    private void ScheduleRequest(CalculationRequest request)
    {
        // The request equals what is already published, so a calculation in flight for a different
        // request is cancelled and dropped and the sink keeps its matching result. Example: A is
        // published, B starts, then A comes back; B is cancelled and nothing runs.
        if (_lastCalculatedRequest is { } lastCalculatedRequest
            && request == lastCalculatedRequest)
        {
            _currentCalculationContext?.Dispose();
            _currentCalculationContext = null;

            return;
        }

        // The same request is already running, so it is left to finish rather than restarted.
        if (_currentCalculationContext is { Request: var currentCalculationRequest }
            && request == currentCalculationRequest)
            return;

        StartCalculation(request);
    }
    
    private void StartCalculation(CalculationRequest request)
    {
        // Disposing cancels the token the worker may be scanning with, so the old scan stops early
        // and its result is not written.
        _currentCalculationContext?.Dispose();
        _currentCalculationContext = new CalculationContext(request);
        // The caller holds _syncRoot, which Monitor.Pulse requires.
        Monitor.Pulse(_syncRoot);
    }

    /// <summary>
    /// Запускает цикл вычисления
    /// </summary>
    private void RunCalculateInternalLoop()
    {
        // Context the worker took last; it lets the wait loop tell a new context from one already
        // processed, and it is disposed when the next one is taken.
        CalculationContext? localContext = null;
        
        for (;;)
        {
            // выходим из цикла, когда весь контроллер освобождается
            if (_disposing)
                break;

            lock (_syncRoot)
            {
                // засыпаем, если нет исходных данных для вычисления
                while (_currentCalculationContext is null || ReferenceEquals(_currentCalculationContext, localContext))
                {
                    // Checked inside the wait loop because the pulse from Deactivate can arrive
                    // while the worker is waiting.
                    if (_disposing)
                        return;
                        
                    Monitor.Wait(_syncRoot);
                }

                // Releases the context of the calculation that has just ended before the new one
                // is taken.
                localContext?.Dispose();
                localContext = _currentCalculationContext;
            }

            try
            {
                // Runs outside the lock so Update, Reset and scene events are not blocked during
                // the scan.
                CalculateForContext(localContext);
            }
            catch (OperationCanceledException)
            {
            }
            catch (Exception exception)
            {
                // Cancellations are ignored because a newer request superseded them; other
                // failures are logged, and the loop goes back to waiting.
                _exceptionLogger.Post(exception);
            }
        }
    }

    private void CalculateForContext(CalculationContext calculationContext)
    {
        var cancellationToken = calculationContext.CancellationToken;
        var request           = calculationContext.Request;

        // The scan reads the scene-objects map without _syncRoot; the token lets a newer request
        // stop it.
        var frustumCullingResult = FindObjects(_sceneObjectsController, request.Geometry.Frame, cancellationToken);

        // к этому моменту параметры расчета могли измениться, обновляем только если параметры не устарели
        lock (_syncRoot)
        {
            // Checked under the lock because a request scheduled after the scan began has already
            // disposed this context and cancelled its token; an outdated result must not be
            // written.
            if (cancellationToken.IsCancellationRequested || _disposing)
                return;

            // Recorded before writing, so ScheduleRequest can recognise the published state.
            _lastCalculatedRequest = request;
            _viewportInformationSink.Write(request.Geometry.GetPrecision(), frustumCullingResult);
        }
    }
    
    private static IFrustumCullingResult FindObjects(IConcurrentSceneObjectsController sceneObjectsController,
                                                     in ViewportFrame frame,
                                                     CancellationToken cancellationToken)
    {
        // Passes the frame's world-to-eye transform and its device corners; the callee throws
        // OperationCanceledException once the token is cancelled.
        return sceneObjectsController.FindObjectsInView(frame.WorldToEyeTransformation,
                                                        frame.LowerLeftDcCorner,
                                                        frame.UpperRightDcCorner,
                                                        cancellationToken);
    }

    protected override void FreeManagedResources()
    {
        Deactivate();
        // Blocks until the worker returns; after Deactivate, the loop exits at its next check of
        // _disposing.
        _calculationTask.Wait();
    }

    private readonly object                        _syncRoot                = new();
    private readonly Task                          _calculationTask;

    private sealed class CalculationContext : Disposable
    {
        /// <summary>
        /// Each context owns its own source, so cancelling one request never affects another.
        /// </summary>
        private readonly CancellationTokenSource _cancellationTokenSource = new();

        public CalculationContext(CalculationRequest request)
        {
            Request           = request;
            CancellationToken = _cancellationTokenSource.Token;
        }

        public CalculationRequest Request           { get; }
        public CancellationToken  CancellationToken { get; }

        protected override void FreeManagedResources()
        {
            // Cancelled before disposal so that a scan still holding the token observes the
            // cancellation.
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource.Dispose();
        }
    }
}
