/*
 * Guards the wrapped ventilation errors notifier against disposal while either of its two event
 * handlers is being called. One handler receives TopLevel cache changes for entries of
 * TProductData, and the other receives AnyLevel changes for project ventilation errors entries.
 * Both handlers open a scope on the wrapper's DisposeBlockerScopeManager and forward the pack.
 * Dispose marks the manager disposed, waits for open scopes and then disposes the wrapped object.
 */
#pragma warning disable
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
using Prisarix.Scaffolding;
using Prisarix.Common.Logging;
using System;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Prisarix.Common.BIM.ValueObjects;

namespace Eldeza.Ventilation.Notification
{
    /// <summary>
    /// Обертка для <see cref="Eldeza.Ventilation.Notification.ConcurrentVentilationErrorsNotifier"/>,
    /// Следит за вызовом <see cref="Dispose"/> для блокировки.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class GuardFromConcurrentDisposeForConcurrentVentilationErrorsNotifier<TData, TProductData, TId>  : 
                    IConcurrentEventSubscriber<IDataCacheEntry<TProductData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
                    IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
        IDisposable
            where TProductData : class
    {
        /// <summary>
        /// One manager per wrapper, shared by both OnRaise implementations and by Dispose.
        /// </summary>
        private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;
        private readonly IConcurrentEventSubscriber __item0;
        /// <summary>
        /// Field numbering does not follow the interface order: __item1 serves the AnyLevel handler
        /// and __item2 serves the TopLevel handler.
        /// </summary>
        private readonly IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item1;
            private readonly IConcurrentEventSubscriber<IDataCacheEntry<TProductData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item2;
        private readonly IDisposable __item3;

        /// <param name="__value">Объект к которому будут перенаправлены базовые вызовы.</param>
        internal GuardFromConcurrentDisposeForConcurrentVentilationErrorsNotifier(object __value)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        
            _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
            // The cast is to the interface closed over TProductData, so the wrapped object must
            // implement it for the same type argument this wrapper was created with, or the
            // constructor throws InvalidCastException.
            __item2 = (IConcurrentEventSubscriber<IDataCacheEntry<TProductData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
            __item3 = (IDisposable)__value;
        }

        /// <See cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TSender, TEventArgs, TStrategy0, TStrategy1}.OnRaise(EventPack{TEventArgs})"/>
        Task IConcurrentEventSubscriber<IDataCacheEntry<TProductData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            // If opening the scope throws, the pack is not forwarded. Otherwise the using closes
            // the scope on both return and exception.
            using(_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return      __item2.OnRaise(pack);
            }
    }
        
        
        /// <See cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TSender, TEventArgs, TStrategy0, TStrategy1}.OnRaise(EventPack{TEventArgs})"/>
        Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            // Same guarded forward as the TopLevel handler, routed through __item1.
            using(_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return      __item1.OnRaise(pack);
            }
    }
        


        /// <See cref="System.IDisposable.Dispose"/>
        public void Dispose()
        {
            // When marking fails, Dispose returns early and the wrapped object is not disposed by
            // this call.
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
            {
                return ;
            }
            // One wait covers the scopes opened by both handlers, and __item3.Dispose runs only
            // after it returns.
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        __item3.Dispose();
        }
    }
}
#pragma warning restore
