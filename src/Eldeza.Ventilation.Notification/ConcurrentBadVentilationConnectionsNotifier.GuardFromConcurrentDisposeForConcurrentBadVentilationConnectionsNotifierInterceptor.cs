/*
 * Keeps Dispose from reaching the wrapped object while an OnRaise call is being forwarded to it.
 * Each of the two OnRaise implementations opens a scope on a DisposeBlockerScopeManager owned by
 * this wrapper and forwards the pack inside that scope. Dispose asks the same manager to mark the
 * wrapper disposed and returns at once if that fails. Otherwise it waits for all open scopes and
 * only then disposes the wrapped object.
 */
#pragma warning disable
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Prisarix.Scaffolding;
using Prisarix.Common.Logging;
using System;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Prisarix.Common.BIM.ValueObjects;
using Prisarix.Common.InternationalSystemOfUnits.Access;

namespace Eldeza.Ventilation.Notification
{
    /// <summary>
    /// Обертка для <see cref="Eldeza.Ventilation.Notification.ConcurrentBadVentilationConnectionsNotifier"/>,
    /// Следит за вызовом <see cref="Dispose"/> для блокировки.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class GuardFromConcurrentDisposeForConcurrentBadVentilationConnectionsNotifier : 
        IConcurrentEventSubscriber<IDataCacheEntry<IProductVentilationConnectionBadRootData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
                    IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
        IDisposable
    {
        /// <summary>
        /// Created per wrapper in the constructor, so this instance's scopes and wait are never
        /// mixed with another wrapper's.
        /// </summary>
        private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;
        private readonly IConcurrentEventSubscriber __item0;
            private readonly IConcurrentEventSubscriber<IDataCacheEntry<IProductVentilationConnectionBadRootData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item1;
        private readonly IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item2;
        private readonly IDisposable __item3;

        /// <param name="__value">Объект к которому будут перенаправлены базовые вызовы.</param>
        internal GuardFromConcurrentDisposeForConcurrentBadVentilationConnectionsNotifier(object __value)
        {
            // Only __value is checked, because this wrapper takes no logger.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        
            _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<IDataCacheEntry<IProductVentilationConnectionBadRootData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
            __item3 = (IDisposable)__value;
        }

        /// <See cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TSender, TEventArgs, TStrategy0, TStrategy1}.OnRaise(EventPack{TEventArgs})"/>
        Task IConcurrentEventSubscriber<IDataCacheEntry<IProductVentilationConnectionBadRootData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            // BeginDisposeBlockerScopeOrThrow may throw instead of returning a scope, and then the
            // inner OnRaise is not called. Otherwise using closes the scope on both normal return
            // and exception.
            using(_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                // The scope is left when this Task is returned, not when the Task completes.
                return      __item1.OnRaise(pack);
            }
    }
        
        
        /// <See cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TSender, TEventArgs, TStrategy0, TStrategy1}.OnRaise(EventPack{TEventArgs})"/>
        Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            // Same guarded forward as the TopLevel handler, routed through __item2.
            using(_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return      __item2.OnRaise(pack);
            }
    }
        


        /// <See cref="System.IDisposable.Dispose"/>
        public void Dispose()
        {
            // When TryMarkDisposed returns false, Dispose returns without waiting and without
            // disposing the wrapped object.
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
            {
                return ;
            }
            // The order matters: waiting before __item3.Dispose keeps the wrapped object
            // undisposed until the scopes opened by OnRaise calls have closed.
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        __item3.Dispose();
        }
    }
}
#pragma warning restore
