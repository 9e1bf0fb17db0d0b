/*
 * Wraps a notifier object and forwards each OnRaise and Dispose call to it. It writes a debug log
 * entry before and after each call, with the elapsed time, and a warning entry when the call
 * throws. The constructor casts one object to the subscriber interfaces and to IDisposable.
 * OnRaise then goes through __item1 and Dispose through __item2. Log entries carry the name of the
 * ConcurrentOldBuildingsAndLevelsNotifier method, not the name of this wrapper.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading.Tasks;
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Constructions;
using Prisarix.Common.Logging;

#nullable enable

namespace Eldeza.CadConstructions.CadIntegration.OldLevelsConversion
{
    [System.Diagnostics.DebuggerStepThroughAttribute]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentOldBuildingsAndLevelsNotifier : global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::System.IDisposable
    {
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::System.IDisposable __item2;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Both arguments must be non-null. A value that does not implement all three interfaces
        /// fails with InvalidCastException in the casts below, so no half-built wrapper is
        /// returned.
        /// </summary>
        internal CallLoggerForConcurrentOldBuildingsAndLevelsNotifier(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            __item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProjectOldBuildingsAndLevelsData>, global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            __item2 = (global::System.IDisposable)__value;
        }

        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack)
        {
            var methodName = "Eldeza.CadConstructions.CadIntegration.OldLevelsConversion.ConcurrentOldBuildingsAndLevelsNotifier.OnRaise";
            System.Text.StringBuilder argumentsStringBuilder = new System.Text.StringBuilder();
            // The pack is written through its ToString result, so the logged text is whatever
            // EventPack renders for it.
            argumentsStringBuilder.Append($"Eldeza.EventBroker.EventPack<Eldeza.ModelsRepository.DataCache.AnyLevelDataCacheChangedEventArgs> pack = {pack} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());
            // Timing covers only the synchronous call that hands back the Task, not the task's
            // completion, because the result is not awaited here.
            var timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // An exception raised inside the returned task after it is handed back does not
                // reach this catch. Only exceptions thrown while producing the Task are logged as
                // warnings.
                var result = __item1.OnRaise(pack);
                timer.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, timer.ElapsedMilliseconds);
                return result;
            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                // Rethrowing with a bare throw keeps the original stack trace for the caller after
                // the warning is logged.
                throw;
            }
        }

        public void Dispose()
        {
            var methodName = "Eldeza.CadConstructions.CadIntegration.OldLevelsConversion.ConcurrentOldBuildingsAndLevelsNotifier.Dispose";
            System.Text.StringBuilder argumentsStringBuilder = new System.Text.StringBuilder();
            // Dispose takes no parameters, so the argument text is built but stays empty.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsStringBuilder.ToString());
            var timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item2.Dispose();
                timer.Stop();
                // Unlike OnRaise, there is no return value to log, so only the elapsed time is
                // written.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, timer.ElapsedMilliseconds);

            }
            catch (System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
