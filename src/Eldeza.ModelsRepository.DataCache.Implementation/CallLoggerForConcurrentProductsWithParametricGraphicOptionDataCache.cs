/*
 * Adds call logging around a single data cache object for parametric graphic product data, without
 * changing its behaviour. The constructor takes the wrapped object, casts it to each cache
 * interface it must support, and subscribes to its entry-request event so the wrapper can raise
 * that event to its own subscribers. Every forwarded member follows the same steps: it builds a
 * text list of the arguments, logs a Debug entry line, starts a stopwatch, and calls the wrapped
 * object through one of the stored interface fields. On return it logs the result and the elapsed
 * milliseconds at Debug level. On failure it logs the exception as a Warning and rethrows it
 * unchanged.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members by default, so stepping into
    /// a cache call from outside usually lands in the wrapped implementation rather than in this
    /// logging code.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentProductsWithParametricGraphicOptionDataCache
    :
        global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData>,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData>,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData>,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// The six item fields hold the same wrapped object, each typed as a different interface.
        /// Each member forwards through the field whose interface declares that member, so the call
        /// reaches the implementation the wrapped type supplies for that interface, including any
        /// explicit implementation.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Logger shared by every member. The constructor checks it for null, so the Debug and
        /// Warning calls never receive a null logger.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Backing event that holds only this wrapper's subscribers. It is separate from the
        /// wrapped object's event, which has a single subscriber: the relay method registered in
        /// the constructor.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// Explicit implementation, so subscribers reach it only through the internal cache
        /// interface. Adding or removing a handler changes only the wrapper's own list and never
        /// touches the wrapped object's event, so handlers attached here run only when the wrapped
        /// object raises its event and the relay passes it on.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData>.DataCacheEntryRequested
       {
            add
            {
                // The logged method name is the wrapped cache's accessor name, not this wrapper's,
                // so log lines read as calls on the cache itself.
                const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.add_DataCacheEntryRequested";
                var __logger_arguments = new global::System.Text.StringBuilder();
                // Interpolating the delegate calls its ToString, which for a delegate gives its
                // type name, not the target method. A null value prints as empty text.
                __logger_arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
                // The stopwatch is stopped and logged only on the success path. A failing call
                // logs just the exception, with no elapsed time.
                var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // A null handler leaves the list unchanged. The same handler added twice is
                    // called twice per raise, because delegate combination keeps duplicates.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __logger_stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __logger_methodName, __logger_stopwatch.ElapsedMilliseconds);
                    return;
                }
                catch (global::System.Exception __logger_exception)
                {
                    // The exception is passed as a structured property, the @ in the template, so
                    // the logger can record its fields rather than only its text.
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // callers see the wrapped cache's failure as if no wrapper were present.
                    throw;
                }
            }
            remove
            {
                const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.remove_DataCacheEntryRequested";
                var __logger_arguments = new global::System.Text.StringBuilder();
                __logger_arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
                var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added, or null, leaves the list unchanged.
                    // When a handler was added several times, one removal takes off its last
                    // occurrence only.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __logger_stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __logger_methodName, __logger_stopwatch.ElapsedMilliseconds);
                    return;
                }
                catch (global::System.Exception __logger_exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Relay registered on the wrapped object's event. It passes the same event arguments on to
        /// the wrapper's subscribers, so they see the wrapped object's requests unchanged.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional call makes a raise with no subscribers on the wrapper a no-op.
            // Reading the field once also means a handler removed on another thread during the
            // raise cannot cause a null call. Relayed raises are not logged.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// The object parameter must implement all six cache interfaces. Any missing one makes its
        /// cast throw InvalidCastException, and construction then fails before the event
        /// subscription is made.
        /// </summary>
        internal CallLoggerForConcurrentProductsWithParametricGraphicOptionDataCache(
            object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both null checks run before any field is assigned, so a null argument fails fast,
            // before any cast could fail.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
                    // These are reference casts, so each field points at the same instance and no
                    // state is copied. Calls through different fields all act on one cache.
                    this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
                    this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData>)__value;
                    this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
                    this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData>)__value;
                    this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData>)__value;
                    this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // This subscription must come after the cast that fills item3. From here on the
            // wrapped object holds a reference to this wrapper through its event for as long as
            // that object keeps its handlers.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        /// <summary>
        /// Explicit non-generic version, reached when the wrapper is used through the non-generic
        /// interface. It logs the same method name as the public generic overload, so the two
        /// overloads cannot be told apart in the log.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.GetCacheEntryOrNull";
            var __logger_arguments = new global::System.Text.StringBuilder();
            // Interpolating the argument calls ToString before the try block. If that call throws,
            // the exception escapes without the Warning line being logged.
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
            var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwards through the non-generic interface field, so the wrapped type's own
                // implementation for that interface runs, whether or not it differs from the
                // generic one.
                var __logger_return = __item0.GetCacheEntryOrNull(instanceId);
                __logger_stopwatch.Stop();
                // A null result, meaning no entry for that id, is logged as the return value and
                // then returned as is. The wrapper never replaces null with an empty entry.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __logger_methodName, __logger_return, __logger_stopwatch.ElapsedMilliseconds);
                return __logger_return;
            }
            catch (global::System.Exception __logger_exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                throw;
            }
        }

        /// <summary>
        /// Public generic overload used through the typed interface. It returns the typed entry, or
        /// null when the wrapped cache has none.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.GetCacheEntryOrNull";
            var __logger_arguments = new global::System.Text.StringBuilder();
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
            var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Goes through the generic interface field rather than the non-generic one, so it
                // reaches the typed implementation.
                var __logger_return = __item1.GetCacheEntryOrNull(instanceId);
                __logger_stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __logger_methodName, __logger_return, __logger_stopwatch.ElapsedMilliseconds);
                return __logger_return;
            }
            catch (global::System.Exception __logger_exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                throw;
            }
        }

        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.ContainsDataEntry";
            var __logger_arguments = new global::System.Text.StringBuilder();
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
            var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Reads through the base interface field. Like every forwarded member, it adds no
                // locking, so whatever safety the wrapped cache gives under concurrent calls
                // applies here unchanged.
                var __logger_return = __item2.ContainsDataEntry(instanceId);
                __logger_stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __logger_methodName, __logger_return, __logger_stopwatch.ElapsedMilliseconds);
                return __logger_return;
            }
            catch (global::System.Exception __logger_exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                throw;
            }
        }

        /// <summary>
        /// Void members log "returns for" with only the elapsed time. Because no result is
        /// returned, the log cannot show whether an entry was newly created or already present.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.EnsureCacheEntryCreated";
            var __logger_arguments = new global::System.Text.StringBuilder();
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
            var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarded through the internal interface field, which also carries the
                // data-changing members below and the entry-request event.
                __item3.EnsureCacheEntryCreated(id);
                __logger_stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __logger_methodName, __logger_stopwatch.ElapsedMilliseconds);
                return;
            }
            catch (global::System.Exception __logger_exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                throw;
            }
        }

        /// <summary>
        /// Both the id and the data object are written into the Debug line through their ToString,
        /// so a costly ToString on the data object adds to every call, even when Debug output is
        /// off.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData dataCache)
        {
            const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.PushData";
            var __logger_arguments = new global::System.Text.StringBuilder();
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData dataCache = {dataCache} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
            var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Returns the entry the wrapped cache reports for the pushed data, unchanged. That
                // same entry object is also what the Debug line records as the return value.
                var __logger_return = __item3.PushData(id, dataCache);
                __logger_stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __logger_methodName, __logger_return, __logger_stopwatch.ElapsedMilliseconds);
                return __logger_return;
            }
            catch (global::System.Exception __logger_exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                throw;
            }
        }

        /// <summary>
        /// Both the entry and the new data go into the argument text before the call, so the log
        /// shows what was passed in, not the entry's state afterwards.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData> entry, global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData dataCache)
        {
            const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.UpdateData";
            var __logger_arguments = new global::System.Text.StringBuilder();
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData> entry = {entry} ");
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData dataCache = {dataCache} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
            var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                __logger_stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __logger_methodName, __logger_stopwatch.ElapsedMilliseconds);
                return;
            }
            catch (global::System.Exception __logger_exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                throw;
            }
        }

        /// <summary>
        /// This overload takes an entry. The id overload below logs the identical method name, so
        /// only the argument text shows which overload ran.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData> entry)
        {
            const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.ClearData";
            var __logger_arguments = new global::System.Text.StringBuilder();
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData> entry = {entry} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
            var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                __logger_stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __logger_methodName, __logger_stopwatch.ElapsedMilliseconds);
                return;
            }
            catch (global::System.Exception __logger_exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                throw;
            }
        }

        /// <summary>
        /// Takes an id instead of an entry object and forwards it through the same internal
        /// interface field as the entry overload.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.ClearData";
            var __logger_arguments = new global::System.Text.StringBuilder();
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
            var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                __logger_stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __logger_methodName, __logger_stopwatch.ElapsedMilliseconds);
                return;
            }
            catch (global::System.Exception __logger_exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                throw;
            }
        }

        /// <summary>
        /// Generic pass-through. The handler and the call context reach the wrapped cache
        /// untouched, and the handler runs inside the timed block, so its work is counted in the
        /// logged elapsed time.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData>> handler, TCallContext callContext)
        {
            const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.ForeachDataBasedOn";
            var __logger_arguments = new global::System.Text.StringBuilder();
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __logger_arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData>> handler = {handler} ");
            // The type name is taken with typeof at run time, because the generic parameter has no
            // fixed name to write into the template. For an int context with value 3, this adds
            // "System.Int32 callContext = 3".
            __logger_arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
            var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // An exception thrown by the handler passes out through the wrapped call and is
                // logged here as a Warning for this member before being rethrown.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                __logger_stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __logger_methodName, __logger_stopwatch.ElapsedMilliseconds);
                return;
            }
            catch (global::System.Exception __logger_exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                throw;
            }
        }

        /// <summary>
        /// Only the with-creation interface declares this member, so it is forwarded through the
        /// one field typed to that interface.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IParametricGraphicProductsData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.GetOrAddDataCacheEntry";
            var __logger_arguments = new global::System.Text.StringBuilder();
            __logger_arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
            var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whether the entry was found or added, the wrapper logs and returns the same
                // value the wrapped cache gives.
                var __logger_return = __item4.GetOrAddDataCacheEntry(instanceId);
                __logger_stopwatch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __logger_methodName, __logger_return, __logger_stopwatch.ElapsedMilliseconds);
                return __logger_return;
            }
            catch (global::System.Exception __logger_exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                throw;
            }
        }

        /// <summary>
        /// Property getter wrapped in the same way as a method, so each read of DataId writes two
        /// Debug lines.
        /// </summary>
        public global::System.Type DataId {
            get {
                const string __logger_methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithParametricGraphicOptionDataCache.get_DataId";
                var __logger_arguments = new global::System.Text.StringBuilder();
                // The getter has no arguments, so the builder stays empty and the entry line shows
                // an empty arguments part.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __logger_methodName, __logger_arguments.ToString());
                var __logger_stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Reads the type through the base interface field. The Debug line records the
                    // System.Type through its ToString, which gives the full type name.
                    var __logger_return = __item2.DataId;
                    __logger_stopwatch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __logger_methodName, __logger_return, __logger_stopwatch.ElapsedMilliseconds);
                    return __logger_return;
                }
                catch (global::System.Exception __logger_exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __logger_methodName, __logger_exception);
                    throw;
                }
            }
        }
    }
}
