/*
 * Keeps the wrapped outdated linear volume notifier from being disposed while an OnRaise call is
 * being forwarded to it. OnRaise opens a scope on the wrapper's own DisposeBlockerScopeManager
 * around the forward. Dispose marks the manager disposed, waits for open scopes to close and then
 * disposes the wrapped object.
 */
#pragma warning disable
using Eldeza.EventBroker;
using Eldeza.Interceptors;
using Prisarix.Scaffolding;
using Prisarix.Common.Logging;
using System;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Ventilation.Notification
{
    /// <summary>
    /// Обертка для <see cref="Eldeza.Ventilation.Notification.ConcurrentOutdatedLinearVolumeNotifier"/>,
    /// Следит за вызовом <see cref="Dispose"/> для блокировки.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class GuardFromConcurrentDisposeForConcurrentOutdatedLinearVolumeNotifier : 
        IConcurrentEventSubscriber<IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OutdatedLinearVolumeData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
        IDisposable
    {
        /// <summary>
        /// Owned by this wrapper, it links the scopes opened in OnRaise with the wait in Dispose.
        /// </summary>
        private readonly DisposeBlockerScopeManager _disposeBlockerScopeManager;
        private readonly IConcurrentEventSubscriber __item0;
            private readonly IConcurrentEventSubscriber<IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OutdatedLinearVolumeData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly IDisposable __item2;

        /// <param name="__value">Объект к которому будут перенаправлены базовые вызовы.</param>
        internal GuardFromConcurrentDisposeForConcurrentOutdatedLinearVolumeNotifier(object __value)
        {
            // Only the target is checked, since no logger is taken.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        
            _disposeBlockerScopeManager = new DisposeBlockerScopeManager();
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OutdatedLinearVolumeData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (IDisposable)__value;
        }

        /// <See cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TSender, TEventArgs, TStrategy0, TStrategy1}.OnRaise(EventPack{TEventArgs})"/>
        public Task OnRaise(EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            // If opening the scope throws, the inner OnRaise is never reached. Otherwise using
            // closes the scope on return or exception.
            using(_disposeBlockerScopeManager.BeginDisposeBlockerScopeOrThrow())
            {
                return      __item1.OnRaise(pack);
            }
    }
        


        /// <See cref="System.IDisposable.Dispose"/>
        public void Dispose()
        {
            // When marking fails, Dispose returns without waiting or disposing the wrapped object.
            if (!_disposeBlockerScopeManager.TryMarkDisposed())
            {
                return ;
            }
            // Waiting first means __item2.Dispose runs only after this wait returns.
            _disposeBlockerScopeManager.WaitForAllScopesToComplete();
        __item2.Dispose();
        }
    }
}
#pragma warning restore
