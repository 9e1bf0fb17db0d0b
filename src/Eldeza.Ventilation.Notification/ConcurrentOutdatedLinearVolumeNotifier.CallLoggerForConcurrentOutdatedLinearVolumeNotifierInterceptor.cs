/*
 * Logs each OnRaise and Dispose call and then forwards it to the wrapped object. The constructor
 * casts the one object it is given to the outdated linear volume subscriber interface and to
 * IDisposable, and each public method forwards through the matching field. Around the inner call,
 * a method writes a Debug entry with the method name and arguments and times the call with a
 * Stopwatch. It then writes a Debug entry with the result and elapsed milliseconds, or a Warning
 * with the exception before rethrowing it.
 */
#pragma warning disable
using Eldeza.EventBroker;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using System;
using System.Threading.Tasks;
using Eldeza.ModelsRepository.DataCache;

namespace Eldeza.Ventilation.Notification
{
    /// <summary>
    /// Обертка для <see cref="Eldeza.Ventilation.Notification.ConcurrentOutdatedLinearVolumeNotifier"/>,
    /// Вызывающая логгирование методов.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentOutdatedLinearVolumeNotifier : 
        IConcurrentEventSubscriber<IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OutdatedLinearVolumeData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>,
        IDisposable
    {
        /// <summary>
        /// Shared by both methods for their Debug and Warning entries.
        /// </summary>
        private readonly ILogger _logger;
        private readonly IConcurrentEventSubscriber __item0;
        private readonly IConcurrentEventSubscriber<IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OutdatedLinearVolumeData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly IDisposable __item2;

        /// <param name="__value">Объект к которому будут перенаправлены базовые вызовы.</param>
        /// <param name="logger">Логгер из зависимостей</param>
        internal CallLoggerForConcurrentOutdatedLinearVolumeNotifier(object __value, ILogger logger)
        {
            // The null checks run first, so no field is set for a null target or logger.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
  
            _logger = logger;
            __item0 = (IConcurrentEventSubscriber)__value;
            // This cast throws InvalidCastException when __value does not implement the subscriber
            // interface, so a mismatched object fails here rather than at the first OnRaise.
            __item1 = (IConcurrentEventSubscriber<IDataCacheEntry<Eldeza.ModelsRepository.DataCache.OutdatedLinearVolumeData>, Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs, Eldeza.EventBroker.Strategies.ILoopPublishStrategy, Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (IDisposable)__value;
        }

        /// <See cref="Eldeza.EventBroker.IConcurrentEventSubscriber{TSender, TEventArgs, TStrategy0, TStrategy1}.OnRaise(EventPack{TEventArgs})"/>
        public Task OnRaise(EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack)
        {
            // Logged under the wrapped notifier's method name, so the entries read as calls on the
            // wrapped class.
            var __methodName = "Eldeza.Ventilation.Notification.ConcurrentOutdatedLinearVolumeNotifier.OnRaise";
            var __arguments = new System.Text.StringBuilder();
            // The pack appears in the log through its ToString.
            __arguments.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.TopLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try 
            {
                // Exceptions thrown before the Task is returned go to the catch below; a Task that
                // faults later is returned and logged as a normal result.
                var __returnValue = __item1.OnRaise(pack);
                stopwatch.Stop();
                // ElapsedMilliseconds covers the inner call only up to the moment it returns its
                // Task.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, stopwatch.ElapsedMilliseconds);
                return __returnValue;
            } 
            catch (Exception ex) 
            {
                // The exception is logged at Warning and then rethrown by throw;, which keeps its
                // original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        


        /// <See cref="System.IDisposable.Dispose"/>
        public void Dispose()
        {
            var __methodName = "Eldeza.Ventilation.Notification.ConcurrentOutdatedLinearVolumeNotifier.Dispose";
            var __arguments = new System.Text.StringBuilder();
            // Arguments is logged as an empty string because Dispose has no parameters.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try 
            {
                // On success the final entry carries only the elapsed time, since Dispose returns
                // nothing.
                __item2.Dispose();
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, stopwatch.ElapsedMilliseconds);
            } 
            catch (Exception ex) 
            {
                // A failing inner Dispose is logged and still propagates to the caller.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }
}
#pragma warning restore
