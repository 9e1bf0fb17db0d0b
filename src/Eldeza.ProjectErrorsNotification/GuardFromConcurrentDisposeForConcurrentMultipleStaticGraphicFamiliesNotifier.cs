/*
 * Wraps a concurrent subscriber for the multiple-static-graphic-families cache entry so that
 * Dispose cannot dispose it while an OnRaise call is still running inside it. Both methods share a
 * DisposeBlockerScopeManager owned by this wrapper. OnRaise opens a scope around its forwarded
 * call. Dispose marks the manager as disposed, waits for open scopes to finish, and only then
 * disposes the wrapped object. Disposing before waiting would let an OnRaise that is already in
 * progress run against a disposed object.
 */
namespace Eldeza.ProjectErrorsNotification;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class GuardFromConcurrentDisposeForConcurrentMultipleStaticGraphicFamiliesNotifier : global::System.IDisposable, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber
{
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    private readonly global::System.IDisposable __item2;

    /// <summary>
    /// Created fresh in the constructor, so the scopes and the disposed mark belong to this wrapper
    /// instance alone.
    /// </summary>
    private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

    internal GuardFromConcurrentDisposeForConcurrentMultipleStaticGraphicFamiliesNotifier(object __value)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value, "__value");

        _disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();

        // The three explicit casts throw InvalidCastException if __value lacks any of the
        // interfaces, so a mismatched object fails at construction.
        __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item2 = (global::System.IDisposable)__value;
    }

    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // The using declaration closes the scope when this method returns the Task, not when the
        // Task completes. Dispose therefore waits only for the synchronous part of the inner
        // OnRaise. As the method name says, opening a scope throws once the manager is marked
        // disposed, so the call never reaches the wrapped object.
        using var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return this.__item1.OnRaise(pack);
    }

    public void Dispose()
    {
        // When TryMarkDisposed reports false, the method returns without waiting or disposing, so
        // a repeated Dispose does not reach the wrapped object again.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // Marking happens before waiting, so no new scope can open during the wait. The wrapped
        // object is disposed only after every open scope has closed.
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        __item2.Dispose();
    }
}
