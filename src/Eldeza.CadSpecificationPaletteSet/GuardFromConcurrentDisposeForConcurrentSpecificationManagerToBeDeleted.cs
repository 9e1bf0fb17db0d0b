/*
 * Keeps a wrapped specification manager from being disposed while a call into it is still running.
 * Each forwarding method opens a scope on a per-wrapper DisposeBlockerScopeManager for the length
 * of the call, and the using statement closes it when the call returns or throws. Dispose first
 * tries to mark the manager disposed, then waits for open scopes, and only then disposes the
 * wrapped object. All three forwarding methods share the one manager, so a call in flight through
 * any of them holds off disposal.
 */
#pragma warning disable
using Prisarix.Scaffolding;

namespace Eldeza.CadSpecificationPaletteSet {

    using SpecificationViewManager = Eldeza.EventBroker.IConcurrentEventSubscriber;
    using Eldeza.EventBroker;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.EventBroker.Strategies;
    using ITableViewDataCacheEntry = Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>;

    [Eldeza.Interceptors.InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    internal sealed class GuardFromConcurrentDisposeForConcurrentSpecificationManagerToBeDeleted : System.IDisposable, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, IConcurrentSpecificationManager
    {
        internal GuardFromConcurrentDisposeForConcurrentSpecificationManagerToBeDeleted(object __value)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

            // There is one manager per wrapper instance; its state is what the forwarding methods
            // and Dispose share.
            _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
            __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentSpecificationManager)__value;
            __item3 = (System.IDisposable)__value;
        }

        private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

        private readonly Eldeza.CadSpecificationPaletteSet.IConcurrentSpecificationManager __item2;

        private readonly System.IDisposable __item3;

        public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            // The scope covers only the synchronous part: it closes as soon as the Task is
            // returned, so work still pending in that Task is not counted by
            // WaitForAllScopesToComplete.
            using (var __disposableDisposeBlockerScopeManager = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return __item1.OnRaise(pack);
            }
        }

        public void ShowSpecificationFor(Eldeza.ModelsRepository.DataProvider.ViewId specificationViewId)
        {
            // If opening the scope throws, the wrapped method is never entered.
            using (var __disposableDisposeBlockerScopeManager = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                __item2.ShowSpecificationFor(specificationViewId);
            }
        }

        public void RemoveSpecificationView(Eldeza.ModelsRepository.DataProvider.ViewId specificationViewId)
        {
            using (var __disposableDisposeBlockerScopeManager = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                __item2.RemoveSpecificationView(specificationViewId);
            }
        }

        public void Dispose()
        {
            // When TryMarkDisposed returns false, Dispose returns without waiting or disposing, so
            // only a call that succeeds in marking goes on to the steps below.
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
                return;

            // Waiting before the inner Dispose keeps the wrapped object undisposed until every
            // call that already opened a scope has left it.
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
            __item3.Dispose();
        }
    }
}
