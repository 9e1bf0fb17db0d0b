/*
 * Coordinates event delivery with disposal for one wrapped documentation-sets subscriber through a
 * DisposeBlockerScopeManager created and owned by this object. OnRaise opens a scope, forwards the
 * pack through the typed view, and closes the scope when the inner call returns. Dispose calls
 * TryMarkDisposed on the same manager, waits for open scopes, and then disposes the wrapped
 * object.
 */
namespace Eldeza.ProjectErrorsNotification;

[System.Diagnostics.DebuggerStepThroughAttribute()]
[Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class GuardFromConcurrentDisposeForConcurrentMixedDocumentationSetsNotifier : System.IDisposable, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber
{
    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

    private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

    private readonly System.IDisposable __item2;

    private readonly Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

    /// <summary>
    /// Checks for null before creating the manager and casting. Each cast throws
    /// InvalidCastException if __value lacks that interface.
    /// </summary>
    internal GuardFromConcurrentDisposeForConcurrentMixedDocumentationSetsNotifier(object __value)
    {
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        this._disposeBlockerScopeManager = new Prisarix.Scaffolding.DisposeBlockerScopeManager();
        this.__item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        this.__item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        this.__item2 = (System.IDisposable)__value;
    }

    System.Threading.Tasks.Task Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData>, Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>.OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
    {
        // If opening the scope throws, the inner OnRaise is skipped. Otherwise the scope lasts
        // only until the inner call returns its Task.
        using (Prisarix.Scaffolding.DisposeBlockerScope scope_5 = this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
        {
            return this.__item1.OnRaise(pack);
        }
    }

    public void Dispose()
    {
        // When TryMarkDisposed returns false, Dispose returns at once and the wrapped object is
        // not disposed on this call.
        if (!this._disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // The wait must stay ahead of the inner Dispose, so that the wrapped object is disposed
        // only after WaitForAllScopesToComplete returns.
        this._disposeBlockerScopeManager.WaitForAllScopesToComplete();
        this.__item2.Dispose();
    }
}
