/*
 * Coordinates event delivery with disposal for one generic wrapped subscriber whose cache data
 * type is TCacheData. OnRaise opens a scope from a DisposeBlockerScopeManager owned by this object
 * and forwards the pack through the typed view. Dispose calls TryMarkDisposed on the same manager,
 * waits for open scopes, and then disposes the wrapped object.
 */
namespace Eldeza.ProjectErrorsNotification;

/// <summary>
/// The class constraint on TCacheData mirrors the constraint the wrapped subscriber type needs. The
/// event args type and strategy types are fixed, not generic.
/// </summary>
[System.Diagnostics.DebuggerStepThroughAttribute()]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class GuardFromConcurrentDisposeForConcurrentIncorrectProductsNotifier<TKey, TData, TCacheData> : System.IDisposable, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<TCacheData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber
 where TCacheData : class
{
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<TCacheData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

    private readonly System.IDisposable __item2;

    private readonly Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

    /// <summary>
    /// Each cast throws InvalidCastException if __value lacks that interface, so the wrapped object
    /// must implement the subscriber interfaces and IDisposable.
    /// </summary>
    internal GuardFromConcurrentDisposeForConcurrentIncorrectProductsNotifier(object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        this._disposeBlockerScopeManager = new Prisarix.Scaffolding.DisposeBlockerScopeManager();
        this.__item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        this.__item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<TCacheData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        this.__item2 = (System.IDisposable)__value;
    }

    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<TCacheData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // The scope ends when the inner call returns its Task, not when that Task completes. If
        // opening the scope throws, the wrapped subscriber is not called.
        using (Prisarix.Scaffolding.DisposeBlockerScope scope_4 = this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
        {
            return this.__item1.OnRaise(pack);
        }
    }

    public void Dispose()
    {
        // A false result from TryMarkDisposed ends Dispose without waiting or disposing the
        // wrapped object.
        if (!this._disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // The wait runs before the inner Dispose, so the wrapped object is disposed only after
        // WaitForAllScopesToComplete returns.
        this._disposeBlockerScopeManager.WaitForAllScopesToComplete();
        this.__item2.Dispose();
    }
}
