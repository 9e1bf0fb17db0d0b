/*
 * Wraps a concurrent data cache of IWorkingDrawingsRegisterInStampData entries so that every call
 * through any of its cache interfaces is logged and timed before the result is handed back. The
 * constructor takes one object, casts it to each interface the wrapper exposes, and subscribes to
 * that object's DataCacheEntryRequested event so that raises reach this wrapper's own subscribers.
 * Each forwarding member follows the same path: it writes a Debug line with the method name and
 * argument text, starts a stopwatch, calls the inner object through the matching field, then
 * writes the result and elapsed milliseconds. If the call throws, a Warning is written and the
 * exception is rethrown. The wrapper adds no state of its own to the cache, so call order and data
 * rules are those of the wrapped object.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    using System;
    using Eldeza.ModelsRepository.DataCache.Documentation;
    using Eldeza.ModelsRepository.DataProvider;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this class's members, so stepping into a
    /// cache call lands in the wrapped object rather than in this logging code. The class
    /// implements the same six interfaces as the wrapped cache, so it can be used in the cache's
    /// place wherever any one of them is expected.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    sealed class CallLoggerForConcurrentWorkingDrawingsRegisterInStampDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// __item0 to __item5 all hold the same wrapped object, each typed as one of the
        /// interfaces. Every member forwards through the field whose interface declares it, so
        /// calls bound to the same interface member reach the same implementation on the inner
        /// object.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        /// <summary>
        /// Used by the public generic GetCacheEntryOrNull, which returns typed entries rather than
        /// the non-generic ones returned through __item0.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> __item1;
        /// <summary>
        /// Serves both ContainsDataEntry and the DataId getter, which come from the base interface.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        /// <summary>
        /// The internal interface carries the event and most write operations:
        /// EnsureCacheEntryCreated, PushData, UpdateData, both ClearData overloads and
        /// ForeachDataBasedOn.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> __item3;
        /// <summary>
        /// Used only by GetOrAddDataCacheEntry.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> __item4;
        /// <summary>
        /// Assigned in the constructor but read by no member of this class.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Required non-null by the constructor, so no member checks it again before logging.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Private backing event that holds this wrapper's own subscribers, separate from the inner
        /// object's event that the constructor subscribes to.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit event implementation, so handlers can be attached only through a reference
        /// typed as IConcurrentDataCacheInternal. Adding and removing are logged and timed like the
        /// other calls.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData>.DataCacheEntryRequested
        {
            // The handler is stored on this wrapper's backing event, not on the inner cache. It
            // fires only when the inner cache raises its own event and the constructor's
            // subscription relays it.
            add
            {
                // Log entries carry the wrapped cache's name rather than this class's name, so
                // logs read as calls on that cache.
                var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.add_DataCacheEntryRequested";
                var __callArguments = new System.Text.StringBuilder();
                // Interpolating a null handler yields empty text after "value = ", so a null
                // subscription still produces a log line.
                __callArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
                var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Delegate combination: adding the same handler twice makes it run twice per
                    // raise.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __timeWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timeWatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception)
                {
                    // Written at Warning level before rethrowing, so the failure is recorded here
                    // even if a caller later handles it.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    // A bare throw keeps the original stack trace. No return line is logged on
                    // this path, and the stopwatch is left running.
                    throw;
                }
            }
            // Mirrors add. Removing a handler that was never added leaves the backing event
            // unchanged.
            remove
            {
                var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.remove_DataCacheEntryRequested";
                var __callArguments = new System.Text.StringBuilder();
                __callArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
                var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Delegate removal takes out the last matching occurrence, so a handler added
                    // twice has to be removed twice to stop.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __timeWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timeWatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Relay target registered on the inner cache in the constructor. It passes the same
        /// event-args instance on unchanged, so handlers see exactly what the inner cache raised.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional invoke makes a raise with no subscribers on this wrapper do
            // nothing. This is why the constructor can subscribe before anyone has attached a
            // handler.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// Internal, so wrappers are built inside this assembly. The wrapped object arrives as
        /// object and is cast to each interface below.
        /// </summary>
        internal CallLoggerForConcurrentWorkingDrawingsRegisterInStampDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // The null checks run before any cast, so a null argument fails in the guard instead
            // of producing six null fields.
            global::Prisarix.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Each cast throws InvalidCastException if the wrapped object lacks that interface. A
            // half-matching object therefore fails construction rather than failing later on first
            // use.
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // From here the inner cache holds a reference to this wrapper through its event, and
            // nothing in this class removes that subscription. Every DataCacheEntryRequested
            // raised by the inner object is passed on through the relay method above.
            __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        /// <summary>
        /// Explicit implementation of the non-generic interface, reached only through an
        /// IConcurrentDataCache reference. It forwards to __item0 and returns the untyped entry
        /// interface.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.GetCacheEntryOrNull";
            var __callArguments = new System.Text.StringBuilder();
            // instanceId is turned into text through its ToString, so the log shows whatever that
            // type prints.
            __callArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
            // The stopwatch starts after the entry log line and stops before the return log line,
            // so the reported milliseconds cover only the inner call.
            var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry __returnValue;
                // A null result, for an id with no entry, is returned as is and logged as the
                // return value.
                __returnValue = __item0.GetCacheEntryOrNull(instanceId);
                __timeWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __timeWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Public typed version of the lookup. It has the same log method name as the explicit one
        /// above, so the two are told apart in logs only by the type of the returned entry.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.GetCacheEntryOrNull";
            var __callArguments = new System.Text.StringBuilder();
            __callArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
            var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> __returnValue;
                __returnValue = __item1.GetCacheEntryOrNull(instanceId);
                __timeWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __timeWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through the base interface field. The result, true or false, is logged
        /// alongside the time taken.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.ContainsDataEntry";
            var __callArguments = new System.Text.StringBuilder();
            __callArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
            var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                bool __returnValue;
                // Only the yes/no answer is logged. The entry itself is not fetched.
                __returnValue = __item2.ContainsDataEntry(instanceId);
                __timeWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __timeWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Returns nothing, so the Debug line after the call records only the elapsed time.
        /// Whatever creation rules apply belong to the inner cache.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.EnsureCacheEntryCreated";
            var __callArguments = new System.Text.StringBuilder();
            __callArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
            var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                __timeWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timeWatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// The returned entry comes straight from the inner cache, so callers can hand it back to
        /// UpdateData or ClearData on this same wrapper.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData dataCache)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.PushData";
            var __callArguments = new System.Text.StringBuilder();
            __callArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // The data object is logged through its ToString. A null data value interpolates as
            // empty text rather than throwing here.
            __callArguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
            var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> __returnValue;
                // Any rejection of the id or data happens inside the inner call and surfaces
                // through the Warning-and-rethrow path below.
                __returnValue = __item3.PushData(id, dataCache);
                __timeWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __timeWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// The entry is passed through unchanged, so an entry taken from the inner cache directly
        /// or through this wrapper works alike.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> entry, global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData dataCache)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.UpdateData";
            var __callArguments = new System.Text.StringBuilder();
            __callArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> entry = {entry} ");
            __callArguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
            var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Only the argument text and elapsed time are logged for this call. Neither the
                // entry before nor the entry after the update is recorded.
                __item3.UpdateData(entry, dataCache);
                __timeWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timeWatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// This overload and the one taking an id log the same method name, so in the log they are
        /// told apart only by the argument text: "entry =" here and "id =" there.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> entry)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.ClearData";
            var __callArguments = new System.Text.StringBuilder();
            __callArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
            var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarded to the internal interface, as is the id-based overload.
                __item3.ClearData(entry);
                __timeWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timeWatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Clears by id instead of by entry object. The caller does not need to look the entry up
        /// first.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.ClearData";
            var __callArguments = new System.Text.StringBuilder();
            __callArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
            var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                __timeWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timeWatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Generic pass-through. The handler and its context reach the inner cache unchanged. The
        /// handler runs inside the inner call, so the logged elapsed time includes the handler's
        /// own running time. If the inner cache lets a handler exception escape, the exception is
        /// logged here as thrown by ForeachDataBasedOn.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData>> handler, TCallContext callContext)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.ForeachDataBasedOn";
            var __callArguments = new System.Text.StringBuilder();
            __callArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __callArguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData>> handler = {handler} ");
            // typeof(TCallContext) prints the runtime type of the context, since the parameter's
            // type is not fixed in this signature.
            __callArguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
            var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The explicit type argument keeps the inner call bound to the same TCallContext
                // as this call.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                __timeWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timeWatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through the creation-capable interface. Whether a lookup found an existing
        /// entry or added a new one cannot be seen from this wrapper's log.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.GetOrAddDataCacheEntry";
            var __callArguments = new System.Text.StringBuilder();
            __callArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
            var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.IWorkingDrawingsRegisterInStampData> __returnValue;
                __returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
                __timeWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __timeWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Property getter logged like the methods. No arguments exist, so the "is called" line
        /// carries empty argument text.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentWorkingDrawingsRegisterInStampDataCache.get_DataId";
                var __callArguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __callArguments.ToString());
                var __timeWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    global::System.Type __returnValue;
                    // Read through the base interface field. The returned Type is logged through
                    // its ToString, which typically shows the type's full name.
                    __returnValue = __item2.DataId;
                    __timeWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __timeWatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
