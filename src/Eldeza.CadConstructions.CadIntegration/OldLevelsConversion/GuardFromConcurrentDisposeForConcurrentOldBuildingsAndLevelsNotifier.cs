/*
 * Wraps a notifier so that its Dispose waits for OnRaise calls already in progress, using a
 * DisposeBlockerScopeManager owned by this wrapper. OnRaise forwards through __item1 inside a
 * blocker scope. Dispose forwards through __item2 after marking the manager disposed and waiting
 * for open scopes.
 */
using System;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Prisarix.Scaffolding;

#nullable enable

namespace Eldeza.CadConstructions.CadIntegration.OldLevelsConversion
{
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class GuardFromConcurrentDisposeForConcurrentOldBuildingsAndLevelsNotifier : global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::System.IDisposable
    {
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::System.IDisposable __item2;
        private readonly Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;
        internal GuardFromConcurrentDisposeForConcurrentOldBuildingsAndLevelsNotifier(object __value)
        {
            global::Prisarix.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            _disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();
            __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (global::System.IDisposable)__value;
        }

        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
        {
            // The scope is opened through the manager's OrThrow call, so OnRaise fails here
            // instead of forwarding when the manager refuses a new scope. The scope closes as soon
            // as the wrapped OnRaise returns its Task, so work still running inside that task is
            // not waited for.
            using (var _ = _disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return __item1.OnRaise(pack);
            }
        }

        public void Dispose()
        {
            // When the manager does not accept the mark, Dispose returns without waiting or
            // forwarding.
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
            {
                return;
            }
            // Marking comes first, then waiting, then the wrapped Dispose. The wrapped object is
            // therefore disposed only after the scopes the manager tracks have completed.
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
            __item2.Dispose();
        }
    }
}
