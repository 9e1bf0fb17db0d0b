/*
 * Stops Dispose from disposing a wrapped multiple-ventilation-families cache subscriber while an
 * OnRaise forwarded through this wrapper is still inside it. Both members share one
 * DisposeBlockerScopeManager. OnRaise holds a scope from the manager around its forwarded call.
 * Dispose first marks the manager, then blocks until all scopes have closed, and only then
 * disposes the wrapped object. The mark-then-wait order is what keeps new calls out while
 * in-flight ones finish.
 */
namespace Eldeza.ProjectErrorsNotification;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class GuardFromConcurrentDisposeForConcurrentMultipleVentilationFamiliesNotifier : global::System.IDisposable, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber
{
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    private readonly global::System.IDisposable __item2;

    /// <summary>
    /// One manager per wrapper instance, so its scope count and disposed mark are not shared with
    /// other wrappers.
    /// </summary>
    private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

    internal GuardFromConcurrentDisposeForConcurrentMultipleVentilationFamiliesNotifier(object __value)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value, "__value");

        _disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();

        // Every cast must succeed for construction to complete; an object missing one of the
        // interfaces raises InvalidCastException here.
        __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item2 = (global::System.IDisposable)__value;
    }

    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // The scope ends when this method hands back the Task, so asynchronous work after that
        // return is not covered by the wait in Dispose. The OrThrow call rejects new calls once
        // Dispose has marked the manager.
        using var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return this.__item1.OnRaise(pack);
    }

    public void Dispose()
    {
        // A false result ends Dispose at once, so a second call neither waits nor disposes the
        // wrapped object again.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // The wrapped object is disposed only after the wait returns, so no OnRaise that opened a
        // scope before the mark is still inside it.
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        __item2.Dispose();
    }
}
