/*
 * Coordinates event delivery with disposal for one wrapped id violation subscriber through a
 * DisposeBlockerScopeManager that this object creates and owns. Each of the three OnRaise methods
 * opens a scope from the manager, forwards the pack to the matching typed view of the wrapped
 * object, and closes the scope when the inner call returns. Dispose goes through the same manager.
 * It first calls TryMarkDisposed, then waits for open scopes, and only then disposes the wrapped
 * object. The manager is the only state shared between the event path and the disposal path.
 */
namespace Eldeza.ProjectErrorsNotification;

/// <summary>
/// Tells the debugger to step over these members, since each one only wraps the forwarded call in a
/// scope.
/// </summary>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class GuardFromConcurrentDisposeForConcurrentIdViolationsNotifier : System.IDisposable, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
{
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

    /// <summary>
    /// The three typed fields hold the same object, one for each event interface, and each field is
    /// used only by its matching OnRaise.
    /// </summary>
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;

    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item3;

    private readonly System.IDisposable __item4;

    /// <summary>
    /// Created here, so each guard instance has its own manager, and scopes opened through one
    /// guard never block another guard's Dispose.
    /// </summary>
    private readonly Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

    /// <summary>
    /// Checks for null and casts __value to every interface. A missing interface throws
    /// InvalidCastException during construction.
    /// </summary>
    internal GuardFromConcurrentDisposeForConcurrentIdViolationsNotifier(object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        this._disposeBlockerScopeManager = new Prisarix.Scaffolding.DisposeBlockerScopeManager();
        this.__item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        this.__item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        this.__item2 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        this.__item3 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        this.__item4 = (System.IDisposable)__value;
    }

    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // Opens a scope before forwarding. This call can throw, in which case the inner OnRaise is
        // not called.
        using (Prisarix.Scaffolding.DisposeBlockerScope scope_1 = this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
        {
            // The using block ends as soon as the inner OnRaise returns its Task. The scope
            // therefore covers only the synchronous part of the call, not the time until the Task
            // completes.
            return this.__item1.OnRaise(pack);
        }
    }

    /// <summary>
    /// Guards the product id violation event in the same way, forwarding through __item2.
    /// </summary>
    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProductUniqueIdViolationData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        using (Prisarix.Scaffolding.DisposeBlockerScope scope_2 = this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
        {
            return this.__item2.OnRaise(pack);
        }
    }

    /// <summary>
    /// Guards the project-level violation event in the same way, forwarding through __item3.
    /// </summary>
    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
    {
        using (Prisarix.Scaffolding.DisposeBlockerScope scope_3 = this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
        {
            return this.__item3.OnRaise(pack);
        }
    }

    public void Dispose()
    {
        // When TryMarkDisposed returns false, Dispose returns at once without waiting and without
        // disposing the wrapped object.
        if (!this._disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // The wait comes before the inner Dispose, so the wrapped object is disposed only after
        // WaitForAllScopesToComplete returns.
        this._disposeBlockerScopeManager.WaitForAllScopesToComplete();
        // Disposal reaches the wrapped object only on the path where TryMarkDisposed returned
        // true.
        this.__item4.Dispose();
    }
}
