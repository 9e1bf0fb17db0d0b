/*
 * Wraps one cache object so that every call made through any of its six cache interfaces is logged
 * and timed, then passed on unchanged. The constructor casts the single wrapped object to each
 * interface and keeps one field per view, and each member forwards through the field whose
 * interface declares it. Every member follows the same pattern: a Debug line with the method name
 * and its argument text, a Stopwatch around the forwarded call, then a Debug line with the result
 * and elapsed milliseconds, or a Warning line with the exception followed by a rethrow. The
 * DataCacheEntryRequested event is relayed: the wrapper subscribes to the inner cache's event and
 * re-raises it to handlers that were registered on the wrapper itself.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    using System;
    using System.Text;
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.ModelsRepository.DataCache.Documentation;
    using Eldeza.ModelsRepository.DataProvider;
    using Prisarix.Common.Guard;
    using Prisarix.Common.Logging;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these logging bodies, so stepping into a
    /// cache call goes straight to the wrapped object's code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentReferenceAndAttachedDocumentsRegisterDataCache :
        global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData>,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData>,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData>,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// All six __item fields point to the same object passed to the constructor, only typed
        /// differently. __item0 serves the non-generic GetCacheEntryOrNull overload.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        /// <summary>
        /// Typed view used by the public generic GetCacheEntryOrNull.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData> __item1;
        /// <summary>
        /// Typed view used by ContainsDataEntry and the DataId getter.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        /// <summary>
        /// Typed view that carries most traffic: the event subscription, EnsureCacheEntryCreated,
        /// PushData, UpdateData, both ClearData overloads and ForeachDataBasedOn.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData> __item3;
        /// <summary>
        /// Typed view used only by GetOrAddDataCacheEntry.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;

        /// <summary>
        /// Receives every Debug and Warning line. The constructor rejects null, so the members
        /// never need to check it.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Holds the handlers that callers register on this wrapper. They are stored here and not
        /// on the inner cache, so they only run when the relay method below re-raises an inner
        /// event.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// Explicit implementation, so the event is reachable only through the
        /// IConcurrentDataCacheInternal interface. Adding and removing handlers is logged in the
        /// same way as a method call.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData>.DataCacheEntryRequested
        {
            add
            {
                // This string becomes the MethodName property on each log line of the accessor. It
                // names the wrapped cache type, not this wrapper class.
                var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.add_DataCacheEntryRequested";
                var __sb = new StringBuilder();
                // The delegate is formatted with its own ToString, so the log shows a type name
                // rather than the target method.
                __sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Registers the handler on the private event only. The inner cache's
                    // subscriber list stays unchanged and still holds just the relay method.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __mName, __stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception)
                {
                    // The @ prefix asks the logger to keep the exception's structure. The bare
                    // throw rethrows it with its original stack trace. On this path the stopwatch
                    // is never stopped and no elapsed time is logged.
                    _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                    throw;
                }
            }
            remove
            {
                // Same pattern as add, with a name that tells the removal apart in the log.
                var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.remove_DataCacheEntryRequested";
                var __sb = new StringBuilder();
                __sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the event unchanged, as with
                    // any C# event.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __mName, __stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Subscribed to the inner cache in the constructor. Each time the inner cache raises
        /// DataCacheEntryRequested, this passes the same event args object to the wrapper's
        /// handlers. The ?. makes it a no-op when none are registered.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
            => this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);

        /// <summary>
        /// The argument is typed as object and cast six times. If it lacks any one of the six
        /// interfaces, an InvalidCastException ends construction before the event subscription is
        /// made.
        /// </summary>
        internal CallLoggerForConcurrentReferenceAndAttachedDocumentsRegisterDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments are checked before the first cast, so a null reaches the caller as an
            // argument error rather than as a failed cast or a later NullReferenceException.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            this._logger = logger;

            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // Subscribing last means the relay is attached only after all casts have succeeded.
            // Nothing shown here ever unsubscribes, so the inner cache keeps a reference to this
            // wrapper for as long as that subscription exists.
            __item3.DataCacheEntryRequested
                += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        /// <summary>
        /// Explicit non-generic overload reached through IConcurrentDataCache. It uses the same
        /// MethodName text as the public generic overload, so the log does not show which of the
        /// two was called.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.GetCacheEntryOrNull";
            var __sb = new StringBuilder();
            // InstanceId is formatted with its own ToString inside the interpolated string.
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The inner call's result is passed back untouched. A null result, meaning no
                // entry, is returned as null.
                var __returnValue = __item0.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();
                // The return value goes to the logger as a structured property. A null entry is
                // logged as null.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __mName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Public generic overload that returns the typed entry or null. It forwards through
        /// __item1 rather than __item0.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.GetCacheEntryOrNull";
            var __sb = new StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The wrapper adds no caching of its own. Each lookup reaches the inner cache.
                var __returnValue = __item1.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __mName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Answers whether the inner cache holds an entry for the id, forwarding through __item2.
        /// The bool result is logged before it is returned.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.ContainsDataEntry";
            var __sb = new StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The wrapper passes on whatever the inner cache answers, including any exception.
                var __returnValue = __item2.ContainsDataEntry(instanceId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __mName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Void forward, so the success line reports only the elapsed time and no return value.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.EnsureCacheEntryCreated";
            var __sb = new StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whether a duplicate id is ignored or rejected depends entirely on the inner
                // cache.
                __item3.EnsureCacheEntryCreated(id);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __mName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards both the id and the data object. The entry that comes back is logged and
        /// returned.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData dataCache)
        {
            var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.PushData";
            var __sb = new StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // Both argument strings are built on every call, before the logger is reached,
            // whatever the logger does with Debug messages. The data object's ToString runs here
            // each time.
            __sb.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The entry returned by the inner cache is the one callers should keep for later
                // UpdateData or ClearData calls.
                var __returnValue = __item3.PushData(id, dataCache);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __mName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Replaces the data of an existing entry through __item3. Both the entry and the new data
        /// are formatted into the argument text first.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData> entry, global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData dataCache)
        {
            var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.UpdateData";
            var __sb = new StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData> entry = {entry} ");
            __sb.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any check that the entry belongs to this cache is left to the inner
                // implementation.
                __item3.UpdateData(entry, dataCache);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __mName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Clears by entry object. It shares its MethodName text with the id overload below, so the
        /// two are told apart only by the argument text.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData> entry)
        {
            var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.ClearData";
            var __sb = new StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Void forward, so success logs only the elapsed time.
                __item3.ClearData(entry);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __mName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Clears by InstanceId, with the same logging and timing as the entry overload.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.ClearData";
            var __sb = new StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The inner cache decides what happens when no entry exists for the id.
                __item3.ClearData(id);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __mName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Generic forward. The inner cache calls handler with callContext for each entry it
        /// selects by instanceId. The measured time includes every handler invocation.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData>> handler, TCallContext callContext)
        {
            var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.ForeachDataBasedOn";
            var __sb = new StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __sb.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData>> handler = {handler} ");
            // typeof(TCallContext) puts the closed type name into the log, for example
            // System.String when TCallContext is string.
            __sb.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // If an exception from the handler propagates out of the inner call, it is logged
                // here as a ForeachDataBasedOn failure and rethrown.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __mName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards through __item4, the creation interface. The entry returned is either the
        /// existing one or a newly added one, as the inner cache decides, and it is logged before
        /// being returned.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IReferenceAndAttachedDocumentsRegisterData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.GetOrAddDataCacheEntry";
            var __sb = new StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Concurrent calls for the same id all pass straight through, so any guarantee of
                // a single entry per id comes from the inner cache.
                var __returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __mName, __returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Even this property read is logged and timed. The Type value is forwarded from __item2.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                var __mName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentReferenceAndAttachedDocumentsRegisterDataCache.get_DataId";
                var __sb = new StringBuilder();
                // Getters take no arguments, so the Arguments text is an empty string.
                _logger.Debug("{MethodName} is called {Arguments}", __mName, __sb.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The Type returned by the inner cache is logged as ReturnValue and returned
                    // unchanged.
                    var __returnValue = __item2.DataId;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __mName, __returnValue, __stopwatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __mName, __exception);
                    throw;
                }
            }
        }
    }
}
