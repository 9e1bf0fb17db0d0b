/*
 * Guards a wrapped table-view manager against disposal while calls into it are in progress.
 * OnRaise, ShowTableViewFor and RemoveTableView each hold a scope from the wrapper's own
 * DisposeBlockerScopeManager while they forward. Dispose marks that manager, waits for held scopes
 * to be released, and only then disposes the wrapped object. Because the scope is released by a
 * using statement, it is released on both normal return and exception.
 */
#pragma warning disable
using Prisarix.Scaffolding;

namespace Eldeza.CadSpecificationPaletteSet {

    using TableViewManager = Eldeza.EventBroker.IConcurrentEventSubscriber;
    using Eldeza.EventBroker;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.EventBroker.Strategies;
    using ITableViewDataCacheEntry = Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>;

    [Eldeza.Interceptors.InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThroughAttribute]
    internal sealed class GuardFromConcurrentDisposeForConcurrentTableViewManagerInDeveloping : System.IDisposable, Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, Eldeza.EventBroker.IConcurrentEventSubscriber, IConcurrentTableViewManager
    {
        internal GuardFromConcurrentDisposeForConcurrentTableViewManagerInDeveloping(object __value)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));

            // Created per wrapper, so scopes opened on one wrapper never delay the disposal of
            // another.
            _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
            __item0 = (Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentTableViewManager)__value;
            __item3 = (System.IDisposable)__value;
        }

        private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;

        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber __item0;

        private readonly Eldeza.EventBroker.IConcurrentEventSubscriber<Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProjectData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.IStraightPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;

        private readonly Eldeza.CadSpecificationPaletteSet.IConcurrentTableViewManager __item2;

        private readonly System.IDisposable __item3;

        public System.Threading.Tasks.Task OnRaise(Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            // The scope ends when the Task is returned, not when it completes, so asynchronous
            // work after the return runs outside the guard.
            using (var __disposableDisposeBlockerScopeManager = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return __item1.OnRaise(pack);
            }
        }

        public void ShowTableViewFor(Eldeza.ModelsRepository.DataProvider.ViewId tableViewId)
        {
            // If opening the scope throws, ShowTableViewFor is not forwarded.
            using (var __disposableDisposeBlockerScopeManager = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                __item2.ShowTableViewFor(tableViewId);
            }
        }

        public void RemoveTableView(Eldeza.ModelsRepository.DataProvider.ViewId tableViewId)
        {
            using (var __disposableDisposeBlockerScopeManager = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                __item2.RemoveTableView(tableViewId);
            }
        }

        public void Dispose()
        {
            // A false result from TryMarkDisposed ends Dispose immediately, so a call that fails
            // to mark neither waits nor disposes the wrapped object.
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
                return;

            // This order matters: marking comes first and the wait comes second, and the inner
            // Dispose runs only after calls that already hold scopes have finished.
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
            __item3.Dispose();
        }
    }
}
