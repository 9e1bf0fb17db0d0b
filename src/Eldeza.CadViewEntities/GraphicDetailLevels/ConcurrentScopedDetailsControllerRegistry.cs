/*
 * Hands out one details controller per ClipReferenceViewportKey. Each controller is created in its
 * own nested lifetime under the parent and writes through a sink bound to its key in the shared
 * collector. Provide and Remove are serialised by _syncRoot. Remove deactivates a controller at
 * once but queues its scope disposal on a chain of continuations, and the parent lifetime's
 * dispose action waits for that chain to finish.
 */
using Eldeza.Container;
using Eldeza.Core.Container.Attributes;
using Eldeza.Core.Container.LifetimeScopes;
using Eldeza.CadViewEntities.GraphicDetailLevels;
using Eldeza.Functional;
using Eldeza.Infrastructure.Model.Exceptions;

namespace Eldeza.CadViewEntities.GraphicDetailLevels;

/// <summary>
/// Хранит контроллеры в разрезе вьюпортов в привязке к жизни вьюпорта
/// </summary>
internal sealed class ConcurrentScopedDetailsControllerRegistry
{
    public ConcurrentScopedDetailsControllerRegistry(IConcurrentViewportsInformationCollector<ClipReferenceViewportKey> clipReferenceViewportsInformationCollector,
                                                     ILifetime parentLifetime,
                                                     IConcurrentSceneObjectsController sceneObjectsController,
                                                     IFactory<IConcurrentSceneObjectsController, IViewportInformationSink,
                                                             IConcurrentResettableGraphicDetailsController> controllerFactory,
                                                     IConcurrentExceptionLogger exceptionLogger)
    {
        Guard.ThrowIf.Argument.IsNull(clipReferenceViewportsInformationCollector);
        Guard.ThrowIf.Argument.IsNull(parentLifetime);
        Guard.ThrowIf.Argument.IsNull(sceneObjectsController);
        Guard.ThrowIf.Argument.IsNull(controllerFactory);
        Guard.ThrowIf.Argument.IsNull(exceptionLogger);

        _clipReferenceViewportsInformationCollector = clipReferenceViewportsInformationCollector;
        _parentLifetime                             = parentLifetime;
        _sceneObjectsController                     = sceneObjectsController;
        _controllerFactory                          = controllerFactory;
        _exceptionLogger                            = exceptionLogger;

        // Registered once, so that disposing the parent lifetime waits for the scope disposals
        // that Remove deferred.
        parentLifetime.AddDisposeAction(WaitPendingDisposals);
    }

    /// <summary>
    /// Предоставляет контроллер, отображающий сцену во вьюпорте благодаря предоставленному ключу
    /// </summary>
    /// <param name="key"> Ключ вьюпорта, требующего контроллер детализации </param>
    /// <returns> Контроллер детализации, отображающий сцену во вьюпорте </returns>
    public IConcurrentGraphicDetailsController Provide(ClipReferenceViewportKey key)
    {
        lock (_syncRoot)
        {
            // Runs even for a known key, adding a default entry if the collector no longer has
            // one.
            _clipReferenceViewportsInformationCollector.EnsureContains(key);

            if (_controllers.TryGetValue(key, out var controller))
                return controller.Controller;

            // Each controller gets its own nested scope; disposing that scope later is how Remove
            // releases it.
            var controllerScope = _parentLifetime.CreateLifetime();

            try
            {
                // The sink ties this controller's output to its key in the collector.
                var newlyCreatedController
                    = _controllerFactory.Create(controllerScope,
                                                _sceneObjectsController,
                                                new ViewportInformationSink<ClipReferenceViewportKey>(key,
                                                    _clipReferenceViewportsInformationCollector));

                _controllers.Add(key, new ScopedController(controllerScope, newlyCreatedController));

                return newlyCreatedController;
            }
            catch
            {
                // A failed creation must not leave an orphan scope; a disposal error is only
                // logged, so the original exception is what is rethrown.
                DisposeScopeAndLog(controllerScope);
                throw;
            }
        }
    }

    /// <summary>
    /// Вызывает освобождения контроллера детализации, отображающего сцену во вьюпорте благодаря предоставленному ключу
    /// </summary>
    /// <param name="key"> Ключ вьюпорта, требующего контроллер детализации </param>
    public void Remove(ClipReferenceViewportKey key)
    {
        lock (_syncRoot)
        {
            if (_controllers.Remove(key, out var entry))
            {
                // Deactivate runs at once, under the lock, so the controller stops scheduling
                // work; the slower scope disposal is deferred.
                entry.Controller.Deactivate();
                // Chaining each disposal onto the previous task runs them one at a time, in Remove
                // order, off the caller's thread; ContinueWith runs even after a faulted link, and
                // DisposeScopeAndLog catches its own errors.
                _pendingDisposals = _pendingDisposals.ContinueWith(_ => DisposeScopeAndLog(entry.Scope), TaskScheduler.Default);
            }

            // Runs even when no controller existed, so the collector drops the key either way.
            _clipReferenceViewportsInformationCollector.Remove(key);
        }
    }
    
    private void DisposeScopeAndLog(INestedLifetime scope)
    {
        try
        {
            scope.Dispose();
        }
        catch (Exception exception)
        {
            _exceptionLogger.Post(exception);
        }
    }
    
    /// <summary>
    /// Ждёт завершения всех отложенных освобождений контроллеров
    /// </summary>
    private void WaitPendingDisposals()
    {
        try
        {
            // Waits for the whole chain; each link logs its own errors, so this catch covers
            // failures of the wait itself.
            _pendingDisposals.Wait();
        }
        catch (Exception exception)
        {
            _exceptionLogger.Post(exception);
        }
    }

    private readonly object                                  _syncRoot    = new();
    /// <summary>
    /// Tail of the chain of deferred scope disposals; it is replaced only under _syncRoot.
    /// </summary>
    private          Task                                    _pendingDisposals            = Task.CompletedTask;
    private readonly Dictionary<ClipReferenceViewportKey, ScopedController>
                                                             _controllers = new();

    private readonly IConcurrentViewportsInformationCollector<ClipReferenceViewportKey>
                                                             _clipReferenceViewportsInformationCollector;

    private readonly ILifetime                               _parentLifetime;
    private readonly IConcurrentSceneObjectsController       _sceneObjectsController;
    private readonly IFactory<IConcurrentSceneObjectsController, IViewportInformationSink, IConcurrentResettableGraphicDetailsController> _controllerFactory;
    private readonly IConcurrentExceptionLogger              _exceptionLogger;

    private sealed record ScopedController(INestedLifetime Scope,
                                           IConcurrentResettableGraphicDetailsController Controller);
}
