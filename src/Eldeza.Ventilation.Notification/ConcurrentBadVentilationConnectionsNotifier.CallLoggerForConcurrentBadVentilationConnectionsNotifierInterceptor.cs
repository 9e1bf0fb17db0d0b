/*
 * Logs every call to the two OnRaise event handlers and to Dispose, then forwards the call to the
 * object passed in. The constructor keeps one reference to that object for each interface it
 * implements, and each method forwards through the matching reference. Around the inner call, a
 * method writes a Debug entry with the method name and arguments and times the call with a
 * Stopwatch. It then writes a second Debug entry with the result and the elapsed milliseconds, or
 * writes a Warning with the exception and rethrows it unchanged.
 */
#pragma warning disable
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.Interceptors;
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
    /// Вызывающая логгирование методов.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    public sealed class CallLoggerForConcurrentBadVentilationConnectionsNotifier : 
        IConcurrentEventSubscriber<IDataCacheEntry<IProductVentilationConnectionBadRootData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
        IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>,
        IDisposable
    {
        /// <summary>
        /// Receives every Debug and Warning entry that the three forwarding methods write.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IConcurrentEventSubscriber __item0;
        /// <summary>
        /// Target of the OnRaise for TopLevel changes. It is the same object as the other __item
        /// fields, seen through a different interface.
        /// </summary>
        private readonly IConcurrentEventSubscriber<IDataCacheEntry<IProductVentilationConnectionBadRootData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item1;
        private readonly IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy> __item2;
        private readonly IDisposable __item3;

        /// <param name="__value">Объект к которому будут перенаправлены базовые вызовы.</param>
        /// <param name="logger">Логгер из зависимостей</param>
        internal CallLoggerForConcurrentBadVentilationConnectionsNotifier(object __value, ILogger logger)
        {
            // Both arguments go through the Guard null checks before any field is assigned.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
  
            _logger = logger;
            // Each cast throws InvalidCastException if __value lacks that interface. The
            // constructor therefore completes only for an object that implements all four
            // interfaces.
            __item0 = (IConcurrentEventSubscriber)__value;
            __item1 = (IConcurrentEventSubscriber<IDataCacheEntry<IProductVentilationConnectionBadRootData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
            __item2 = (IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>)__value;
            __item3 = (IDisposable)__value;
        }

        /// <See cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TSender, TEventArgs, TStrategy0, TStrategy1}.OnRaise(EventPack{TEventArgs})"/>
        Task IConcurrentEventSubscriber<IDataCacheEntry<IProductVentilationConnectionBadRootData>, TopLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<TopLevelDataCacheChangedEventArgs> pack)
        {
            // The logged name is the wrapped notifier's method, not this wrapper's. Both OnRaise
            // implementations use the same text, so their entries differ only in the argument type
            // written below.
            var __methodName = "Eldeza.Ventilation.Notification.ConcurrentBadVentilationConnectionsNotifier.OnRaise";
            var __arguments = new System.Text.StringBuilder();
            // The pack is formatted through its ToString, and the trailing space is part of the
            // logged argument text.
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // The stopwatch starts after the "is called" entry, so the elapsed time leaves out the
            // cost of writing that entry.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try 
            {
                // Only the call that returns the Task is timed. Exceptions thrown before the Task
                // is returned reach the catch below, while a Task that faults later is returned
                // and logged as a normal result.
                var __returnValue = __item1.OnRaise(pack);
                stopwatch.Stop();
                // The Task object itself is logged as ReturnValue, not the outcome it later
                // produces.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            } 
            catch (Exception ex) 
            {
                // throw; rethrows the same exception with its original stack trace, so callers see
                // exactly what the inner call threw.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        
        
        /// <See cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TSender, TEventArgs, TStrategy0, TStrategy1}.OnRaise(EventPack{TEventArgs})"/>
        Task IConcurrentEventSubscriber<IDataCacheEntry<IProjectVentilationErrorsData>, AnyLevelDataCacheChangedEventArgs, IPublicationByTimerStrategy, IAnyThreadExecutorStrategy>.OnRaise(EventPack<AnyLevelDataCacheChangedEventArgs> pack)
        {
            var __methodName = "Eldeza.Ventilation.Notification.ConcurrentBadVentilationConnectionsNotifier.OnRaise";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try 
            {
                // Same flow as the TopLevel handler, but it forwards through the reference cast to
                // the AnyLevel interface.
                var __returnValue = __item2.OnRaise(pack);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            } 
            catch (Exception ex) 
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        


        /// <See cref="System.IDisposable.Dispose"/>
        public void Dispose()
        {
            var __methodName = "Eldeza.Ventilation.Notification.ConcurrentBadVentilationConnectionsNotifier.Dispose";
            var __arguments = new System.Text.StringBuilder();
            // Dispose has no parameters, so the builder stays empty and the entry ends with an
            // empty Arguments value.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try 
            {
                // There is no return value here, so the success entry logs only the elapsed time.
                __item3.Dispose();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
            } 
            catch (Exception ex) 
            {
                // A failing inner Dispose is logged and rethrown, so the caller still receives the
                // exception.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }
}
#pragma warning restore
