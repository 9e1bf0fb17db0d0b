/*
 * Wraps a data-cache change subscriber that is also disposable, so that disposing it waits for
 * OnRaise calls in progress. Each OnRaise opens a dispose-blocker scope that lasts until the inner
 * call returns. Dispose first marks the object disposed, then waits for open scopes to finish, and
 * only then disposes the wrapped object.
 */
#nullable enable



namespace Eldeza.CadSpecificationPaletteSet;


using Prisarix.Scaffolding;
using System;

[global::System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class GuardFromConcurrentDisposeForConcurrentSpecificationManager : global::System.IDisposable, global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectData>,global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs,global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>{
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
    private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectData>,global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs,global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
    private readonly global::System.IDisposable __item2;
    private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

    internal GuardFromConcurrentDisposeForConcurrentSpecificationManager(object __value)
    {
        global::Eldeza.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

        _disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();
        // The same object is cast to three interfaces. A value lacking any of them throws
        // InvalidCastException here, before any event arrives.
        __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
        __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProjectData>,global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs,global::Eldeza.EventBroker.Strategies.IStraightPublishStrategy,global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
        __item2 = (global::System.IDisposable)__value;
    }

    public System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
    {
        using global::Prisarix.Scaffolding.DisposeBlockerScope __ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow();
        // The scope is released when this method returns the inner Task. Because that Task is
        // returned rather than awaited, any work the inner handler continues asynchronously is not
        // covered by the scope.
        return __item1.OnRaise(pack);
    }

    public void Dispose()
    {
        // A call in which TryMarkDisposed returns false returns at once, without waiting or
        // disposing anything.
        if (!_disposeBlockerScopeManager.TryMarkDisposed())
        {
            return;
        }

        // The wait comes before the inner Dispose, so OnRaise calls still holding a scope finish
        // before the wrapped manager frees its palette resources.
        _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        __item2.Dispose();
    }
}
