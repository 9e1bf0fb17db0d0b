/*
 * Guards a wrapped old-connection-points cache subscriber so that it is never disposed while an
 * OnRaise that passed through this wrapper is still executing in it. A DisposeBlockerScopeManager
 * created per wrapper is the state both methods share. OnRaise runs its forwarded call inside a
 * scope. Dispose marks the manager disposed, waits for every open scope to close, and only then
 * disposes the wrapped object.
 */
namespace Eldeza.ProjectErrorsNotification;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
internal sealed class GuardFromConcurrentDisposeForConcurrentOldConnectionPointsNotifier : global::System.IDisposable, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber
{
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    private readonly global::System.IDisposable __item2;

    /// <summary>
    /// Owned by this wrapper and created in its constructor; it tracks open scopes and whether
    /// Dispose has run.
    /// </summary>
    private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

    internal GuardFromConcurrentDisposeForConcurrentOldConnectionPointsNotifier(object __value)
    {
        global::Guard.ThrowIf.Argument.IsNull(__value, "__value");

        _disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();

        // A failed cast throws InvalidCastException, so construction succeeds only for objects
        // that implement all three interfaces.
        __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item2 = (global::System.IDisposable)__value;
    }

    global::System.Threading.Tasks.Task global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.OldFamilies.IProductsWithOldConnectionPointsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.ILoopPublishStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // The scope closes when the Task is returned, not when it finishes. Once the manager is
        // marked disposed, the OrThrow call rejects the call instead of forwarding it.
        using var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        return this.__item1.OnRaise(pack);
    }

    public void Dispose()
    {
        // Returns early when TryMarkDisposed reports false, so a repeated Dispose does nothing
        // further.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // Waiting after marking lets in-flight calls finish while new ones are refused; disposing
        // only afterwards keeps them off a disposed object.
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        __item2.Dispose();
    }
}
