/*
 * Puts the same dispose guard around the in-memory cache object that also subscribes to two event
 * kinds. Each cache call and each OnRaise opens a scope on one DisposeBlockerScopeManager, and
 * Dispose waits on that manager before disposing the inner object. Calls are forwarded unchanged
 * and nothing is logged. The five fields are views of the same object, chosen by the interface
 * each method belongs to.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.GraphicSymbol.EventArgs;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.GraphicSymbol
{
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class GuardFromConcurrentDisposeForConcurrentGraphicSymbolDataInMemoryCache : System.IDisposable, global::Eldeza.GraphicSymbol.IConcurrentGraphicSymbolDataInMemoryCache, global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
    {
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
        private readonly global::Eldeza.GraphicSymbol.IConcurrentGraphicSymbolDataInMemoryCache __item3;
        private readonly global::System.IDisposable __item4;
        private readonly global::Prisarix.Scaffolding.DisposeBlockerScopeManager _disposeBlockerScopeManager;

        /// <summary>
        /// Every cast must succeed on __value, so it has to implement all five interfaces; the
        /// manager is created per wrapper, so only calls made through this instance open scopes on
        /// it.
        /// </summary>
        internal GuardFromConcurrentDisposeForConcurrentGraphicSymbolDataInMemoryCache(object __value)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            this._disposeBlockerScopeManager = new global::Prisarix.Scaffolding.DisposeBlockerScopeManager();
            this.__item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            this.__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            this.__item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            this.__item3 = (global::Eldeza.GraphicSymbol.IConcurrentGraphicSymbolDataInMemoryCache)__value;
            this.__item4 = (global::System.IDisposable)__value;
        }

        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs> pack)
        {
            // The scope closes as soon as OnRaise hands back its Task, not when the Task
            // completes, so any work still pending in that Task runs outside the scope.
            using (this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return this.__item1.OnRaise(pack);
            }
        }

        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs> pack)
        {
            using (this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return this.__item2.OnRaise(pack);
            }
        }

        public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.GraphicSymbol.GraphicSymbolData> Provide()
        {
            using (this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                // Provide returns the inner list as is; the scope covers only obtaining it, not
                // the caller's later reading of the list.
                return this.__item3.Provide();
            }
        }

        public bool TryGetGraphicSymbolByPath(string path, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.GraphicSymbol.GraphicSymbolData data)
        {
            using (this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                // The out value is passed straight through; the scope ends when the method
                // returns, even if the caller then keeps using data.
                return this.__item3.TryGetGraphicSymbolByPath(path, out data);
            }
        }

        public void AddOrUpdate(global::Eldeza.GraphicSymbol.GraphicSymbolData data)
        {
            using (this._disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                // The update runs wholly inside its scope, which Dispose waits on before disposing
                // the cache.
                this.__item3.AddOrUpdate(data);
            }
        }

        public void Dispose()
        {
            // Only a call for which TryMarkDisposed returns true goes on; others return at once
            // without waiting, so a second Dispose may return before the first has finished
            // disposing.
            if (this._disposeBlockerScopeManager.TryMarkDisposed() == false)
            {
                return;
            }
            // Order matters: waiting first lets scoped calls finish, while disposing first would
            // leave them running against a disposed cache.
            this._disposeBlockerScopeManager.WaitForAllScopesToComplete();
            this.__item4.Dispose();
        }
    }
}
