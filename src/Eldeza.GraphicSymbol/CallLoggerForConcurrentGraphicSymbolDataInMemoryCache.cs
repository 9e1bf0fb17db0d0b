/*
 * Wraps one object that serves as the in-memory graphic symbol cache, as a subscriber to two event
 * kinds and as an IDisposable, and forwards every call to it while logging. Each forward writes a
 * debug entry with the arguments and times the inner call. It then logs the return value, if any,
 * and whole milliseconds, or logs a warning with the exception and rethrows it. Cache reads and
 * writes go through __item3, the two OnRaise overloads through __item1 and __item2, and Dispose
 * through __item4, and all of these refer to the same object. No locking is added, so thread
 * safety is whatever the wrapped object provides.
 */
using Eldeza.EventBroker;
using Eldeza.EventBroker.Strategies;
using Eldeza.GraphicSymbol.EventArgs;
using System.Diagnostics.CodeAnalysis;

namespace Eldeza.GraphicSymbol
{
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentGraphicSymbolDataInMemoryCache : System.IDisposable, global::Eldeza.GraphicSymbol.IConcurrentGraphicSymbolDataInMemoryCache, global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>, global::Eldeza.EventBroker.IConcurrentEventSubscriber, global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>
    {
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber __item0;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item1;
        private readonly global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy> __item2;
        private readonly global::Eldeza.GraphicSymbol.IConcurrentGraphicSymbolDataInMemoryCache __item3;
        private readonly global::System.IDisposable __item4;
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    
        /// <summary>
        /// All five casts run on the same __value, so it must implement every listed interface; a
        /// missing one throws InvalidCastException here, before any logging happens. Both arguments
        /// are checked for null before any field is assigned.
        /// </summary>
        internal CallLoggerForConcurrentGraphicSymbolDataInMemoryCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber)__value;
            this.__item1 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            this.__item2 = (global::Eldeza.EventBroker.IConcurrentEventSubscriber<object, global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs, global::Eldeza.EventBroker.Strategies.IPublicationByTimerStrategy, global::Eldeza.EventBroker.Strategies.IAnyThreadExecutorStrategy>)__value;
            this.__item3 = (global::Eldeza.GraphicSymbol.IConcurrentGraphicSymbolDataInMemoryCache)__value;
            this.__item4 = (global::System.IDisposable)__value;
        }

        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs> pack)
        {
            // Both OnRaise overloads log under the same method name, so the prefix of the argument
            // text, which names the event args type, is what tells the metadata-update event from
            // the removal event in the log.
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.OnRaise";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            __argumentsForInterceptor.Append("Eldeza.EventBroker.EventPack<Eldeza.GraphicSymbol.EventArgs.GraphicSymbolMetaDataCacheEntryUpdatedEventArgs> pack = ");
            // The pack is appended through its ToString; unless EventPack overrides it, this shows
            // only the type name, not the event contents.
            __argumentsForInterceptor.Append(pack);
            __argumentsForInterceptor.Append(" ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // OnRaise returns a Task, so only a synchronous throw reaches the catch below; if
                // the returned Task faults later, nothing here logs it.
                var returnValue = this.__item1.OnRaise(pack);
                __stopwatchForInterceptor.Stop();
                // The elapsed time covers only the time until the Task was handed back, not until
                // it completes, and the logged return value is the Task object itself rather than
                // any outcome.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, global::System.Threading.Tasks.Task, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameForInterceptor, returnValue, __stopwatchForInterceptor.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                // The catch covers only the forward itself; the call entry at the top is written
                // outside the try, so a failure while building or writing it is not logged as the
                // method's exception.
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }

        public global::System.Threading.Tasks.Task OnRaise(global::Eldeza.EventBroker.EventPack<global::Eldeza.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs> pack)
        {
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.OnRaise";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            __argumentsForInterceptor.Append("Eldeza.EventBroker.EventPack<Eldeza.GraphicSymbol.EventArgs.GraphicSymbolRemovedEventArgs> pack = ");
            __argumentsForInterceptor.Append(pack);
            __argumentsForInterceptor.Append(" ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Removal events go to __item2, the view typed for GraphicSymbolRemovedEventArgs;
                // overload resolution on the pack type picks this method, so the two handlers
                // cannot be mixed up at the call site.
                var returnValue = this.__item2.OnRaise(pack);
                __stopwatchForInterceptor.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, global::System.Threading.Tasks.Task, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameForInterceptor, returnValue, __stopwatchForInterceptor.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }

        public global::System.Collections.Generic.IReadOnlyList<global::Eldeza.GraphicSymbol.GraphicSymbolData> Provide()
        {
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.Provide";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            // Provide takes no arguments, so the logged argument text is empty.
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = this.__item3.Provide();
                __stopwatchForInterceptor.Stop();
                // The returned list is handed to the logger as is, so every Provide call passes
                // the whole list to this debug entry.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, global::System.Collections.Generic.IReadOnlyList<global::Eldeza.GraphicSymbol.GraphicSymbolData>, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameForInterceptor, returnValue, __stopwatchForInterceptor.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }

        public bool TryGetGraphicSymbolByPath(string path, [global::System.Diagnostics.CodeAnalysis.MaybeNullWhen(false)] out global::Eldeza.GraphicSymbol.GraphicSymbolData data)
        {
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.TryGetGraphicSymbolByPath";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            __argumentsForInterceptor.Append("string path = ");
            // A null path appends nothing, so a call with null and a call with an empty path log
            // the same text.
            __argumentsForInterceptor.Append(path);
            __argumentsForInterceptor.Append(" ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The out argument is filled directly by the inner cache and passed through
                // untouched; only the bool is logged, so the found symbol data never appears in
                // the log.
                var returnValue = this.__item3.TryGetGraphicSymbolByPath(path, out data);
                __stopwatchForInterceptor.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, bool, long>(this._logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameForInterceptor, returnValue, __stopwatchForInterceptor.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }

        public void AddOrUpdate(global::Eldeza.GraphicSymbol.GraphicSymbolData data)
        {
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.AddOrUpdate";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            __argumentsForInterceptor.Append("Eldeza.GraphicSymbol.GraphicSymbolData data = ");
            // The symbol data is logged through its ToString before the inner update, so the entry
            // shows the input even when AddOrUpdate then throws.
            __argumentsForInterceptor.Append(data);
            __argumentsForInterceptor.Append(" ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.AddOrUpdate(data);
                __stopwatchForInterceptor.Stop();
                // AddOrUpdate returns nothing, so the success entry carries only the elapsed time.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, long>(this._logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameForInterceptor, __stopwatchForInterceptor.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }

        public void Dispose()
        {
            const string __methodNameForInterceptor = @"Eldeza.GraphicSymbol.ConcurrentGraphicSymbolDataInMemoryCache.Dispose";
            var __argumentsForInterceptor = new global::System.Text.StringBuilder();
            // Dispose has no arguments and logs an empty argument text.
            global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, string>(this._logger, "{MethodName} is called {Arguments}", __methodNameForInterceptor, __argumentsForInterceptor.ToString());
            var __stopwatchForInterceptor = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Disposal goes to __item4, the same object as the cache and subscriber views;
                // this wrapper keeps no disposed state of its own, so whether later calls fail is
                // up to the wrapped object.
                this.__item4.Dispose();
                __stopwatchForInterceptor.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug<string, long>(this._logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameForInterceptor, __stopwatchForInterceptor.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exceptionForInterceptor)
            {
                // A failure in the inner Dispose is logged as a warning and rethrown, so the
                // exception still reaches the caller of Dispose.
                global::Prisarix.Common.Logging.LoggerExtensions.Warning<string, global::System.Exception>(this._logger, "{MethodName} throws {@Exception}", __methodNameForInterceptor, __exceptionForInterceptor);
                throw;
            }
        }
    }
}
