/*
 * Wraps one object that implements six concurrent data-cache interfaces for view drawing
 * representation data, and logs every call made through the wrapper. The constructor casts that
 * single instance to each interface and keeps each cast in its own field. Each member forwards to
 * the field whose interface declares it. Every forwarded call follows one pattern: a Debug line
 * with the formatted arguments, a stopwatch around the inner call only, then either a Debug line
 * with the result and the elapsed whole milliseconds, or a Warning with the exception, which is
 * then rethrown unchanged. The DataCacheEntryRequested event is relayed: the inner cache raises
 * it, and the wrapper re-raises it to its own subscribers.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// With DebuggerStepThrough, the debugger steps over these wrapper bodies, so stepping into a
    /// call lands in the wrapped cache.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentViewDrawingRepresentationDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// The six fields below all hold the same object passed to the constructor, each typed as a
        /// different interface, so each member can reach its target without a cast per call.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// This logger receives the entry, exit and failure lines for every forwarded member and
        /// for event subscription changes.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// This is the wrapper's own subscriber list. Handlers added through the explicit event
        /// below are stored here, not on the inner cache, and are reached only through the relay
        /// method.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// Subscribing through this interface never touches the inner cache's event. The inner
        /// cache sees exactly one handler, the relay method, no matter how many subscribers the
        /// wrapper has.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData>.DataCacheEntryRequested
        {
            add
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.add_DataCacheEntryRequested";
                var stringBuilder = new global::System.Text.StringBuilder();
                // Interpolating a delegate prints its ToString, which is the delegate type name,
                // so the log shows that a handler was passed but not which method it targets.
                stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler)}? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
                global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Adding a null handler changes nothing. Adding the same handler twice makes
                    // it run twice per raise. Field-like event add and remove in C# are atomic, so
                    // concurrent subscribers do not lose each other.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopWatch.Stop();
                    // ElapsedMilliseconds truncates to whole milliseconds, so a subscription that
                    // takes 0.3 ms is logged as 0 ms.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception exception)
                {
                    // When something throws, the stopwatch is left running and no elapsed time is
                    // logged. Only the method name and the exception are written.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // callers see exactly what they would see without the wrapper.
                    throw;
                }
            }
            remove
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.remove_DataCacheEntryRequested";
                var stringBuilder = new global::System.Text.StringBuilder();
                stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler)}? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
                global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was added twice removes only its last occurrence, so
                    // it still runs once. Removing one that was never added, or null, does
                    // nothing.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// This method is the only handler attached to the inner cache's event. It passes the inner
        /// cache's event args, unchanged, to the wrapper's subscribers.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            // If no one has subscribed to the wrapper, the event from the inner cache is dropped.
            // Subscribers run synchronously on the thread that raised the event. An exception from
            // a subscriber goes back to the inner cache without being logged here.
            this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// The constructor takes the wrapped instance as object and stores it once per interface,
        /// typed through the casts below.
        /// </summary>
        internal CallLoggerForConcurrentViewDrawingRepresentationDataCache(global::System.Object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both null checks run before any cast, so a null argument fails with an argument
            // error rather than a null-dereference later.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            // Each explicit cast throws InvalidCastException if the instance lacks that interface.
            // The wrapper can therefore only be built around an object that implements all six
            // interfaces.
            this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData>)__value;
            this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData>)__value;
            this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData>)__value;
            this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // Hooking up the relay here, once, means the wrapper's subscribers receive inner
            // events from construction on. The inner cache also holds a reference to the wrapper
            // for as long as the subscription stays.
            __item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }

        /// <summary>
        /// This explicit implementation serves callers that hold the non-generic
        /// IConcurrentDataCache type. It returns the untyped entry from __item0, while the public
        /// overload below returns the typed entry. Both log the same method name.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.GetCacheEntryOrNull";
            var stringBuilder = new global::System.Text.StringBuilder();
            // InstanceId is formatted through its own ToString, so the log text depends on that
            // type's formatting.
            stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = this.__item0.GetCacheEntryOrNull(instanceId);
                stopWatch.Stop();
                // A null result means no entry for the id, and it is logged as such before being
                // returned.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            // The method name is identical to the explicit overload's, so log lines alone do not
            // show which of the two was called.
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.GetCacheEntryOrNull";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The nullable typed entry comes from __item1. Callers must handle null when no
                // entry exists for instanceId.
                var result = this.__item1.GetCacheEntryOrNull(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.ContainsDataEntry";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // ContainsDataEntry is declared on IConcurrentDataCacheBase, so it forwards
                // through __item2. The answer comes entirely from the inner cache.
                var result = this.__item2.ContainsDataEntry(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.EnsureCacheEntryCreated";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // This call returns nothing, so the exit line carries only the elapsed time.
                // Whether an existing entry is kept or replaced is decided by the inner cache.
                this.__item3.EnsureCacheEntryCreated(id);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.PushData";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
            // The data object is logged through its ToString, so unless that type overrides it,
            // only its type name appears.
            stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData)} dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The entry handed back by the inner cache is returned as is, so callers get the
                // inner cache's own entry object.
                var result = this.__item3.PushData(id, dataCache);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData> entry, global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.UpdateData";
            var stringBuilder = new global::System.Text.StringBuilder();
            // The generic entry type is written as literal text, because interpolating its Type
            // would print the backtick form, for example IDataCacheEntry`1[...].
            stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData> entry = {entry} ");
            stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData)} dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The entry and data pass through untouched. Any check that the entry belongs to
                // this cache is left to the inner cache.
                this.__item3.UpdateData(entry, dataCache);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData> entry)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.ClearData";
            var stringBuilder = new global::System.Text.StringBuilder();
            // This overload clears by entry object. The one below clears by id. Both log the name
            // ClearData, so only the argument text tells them apart.
            stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(entry);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.ClearData";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // This delegates by id to __item3, the same target as the entry overload.
                this.__item3.ClearData(id);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData>> handler, TCallContext callContext)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.ForeachDataBasedOn";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
            stringBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData>> handler = {handler} ");
            // typeof(TCallContext) prints the closed type supplied by the caller at run time. The
            // delegate's type is a fixed string naming TCallContext literally.
            stringBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The handler and context pass through to the inner cache, which decides which
                // entries the handler is invoked with. If a handler exception escapes the inner
                // call, it is logged below as thrown by ForeachDataBasedOn.
                this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopWatch.Stop();
                // The elapsed time covers every handler invocation made during the inner call, not
                // just the cache lookup.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IViewDrawingRepresentationData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.GetOrAddDataCacheEntry";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"{typeof(global::Eldeza.ModelsRepository.DataProvider.InstanceId)} instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // GetOrAddDataCacheEntry is declared on IConcurrentDataCacheWithCreation, so it
                // goes through __item4. Unlike GetCacheEntryOrNull, the result is typed as
                // non-null.
                var result = this.__item4.GetOrAddDataCacheEntry(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        public global::System.Type DataId
        {
            get
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentViewDrawingRepresentationDataCache.get_DataId";
                var stringBuilder = new global::System.Text.StringBuilder();
                // DataId takes no arguments, so the builder stays empty and the Arguments value
                // logs as an empty string.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
                global::System.Diagnostics.Stopwatch stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // DataId is read from __item2 on every access, and every read produces a pair
                    // of Debug lines.
                    var result = this.__item2.DataId;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
