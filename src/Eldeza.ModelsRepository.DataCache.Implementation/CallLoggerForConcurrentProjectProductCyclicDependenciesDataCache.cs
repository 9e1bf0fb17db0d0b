/*
 * Wraps one cache object and adds call logging around each interface member it forwards. The
 * constructor casts the object to six cache interfaces, stores each view, and subscribes to the
 * inner DataCacheEntryRequested event so that it can re-raise that event to the wrapper's own
 * subscribers. Each forwarded member follows the same steps: it builds an argument string, logs
 * the call at Debug, times the inner call with a Stopwatch, and logs the result and elapsed
 * milliseconds. If the inner call throws, it logs a Warning and rethrows. No state is shared
 * between calls except the logger, the stored views and the wrapper's private event.
 */
#pragma warning disable
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    [Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [System.Diagnostics.DebuggerStepThrough()]
    internal sealed partial class CallLoggerForConcurrentProjectProductCyclicDependenciesDataCache : Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>
    {
        /// <summary>
        /// The six fields hold the same object seen through different interfaces. Each forwarding
        /// member calls through the field whose interface declares that member, such as __item0 for
        /// the non-generic lookup or __item3 for push, update and clear.
        /// </summary>
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData> __item1;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData> __item3;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData> __item4;
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives every Debug and Warning entry written by this wrapper. It is assigned only
        /// after the Guard checks in the constructor have run.
        /// </summary>
        private readonly Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Holds the handlers that callers attach through the wrapper. It is separate from the
        /// inner object's event, so the accessors below never change the inner object's subscriber
        /// list.
        /// </summary>
        private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// The interface event is implemented explicitly, so callers reach it only through an
        /// IConcurrentDataCacheInternal reference. Its add and remove accessors log and time the
        /// subscription change in the same way as the forwarded methods.
        /// </summary>
        event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>.DataCacheEntryRequested
        {
            add
            {
                const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.add_DataCacheEntryRequested";
                // The argument text is a series of "type name = value" pairs built by string
                // interpolation. A null handler is interpolated as an empty string, so the log
                // then shows "value = " with nothing after it.
                System.Text.StringBuilder __sb = new System.Text.StringBuilder();
                __sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                // The Stopwatch covers only the step inside the try block. On success the elapsed
                // milliseconds are logged. On failure the catch path does not log any timing.
                System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The handler is combined into the wrapper's private event. It receives events
                    // only when the inner cache raises its event and the forwarder below passes it
                    // on.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
                }
                catch (System.Exception __ex)
                {
                    // A Warning is logged with the exception as a separate argument. The bare
                    // throw then rethrows the same exception with its original stack trace, so
                    // callers see the same failure as they would without the wrapper.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
            
            remove
            {
                const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.remove_DataCacheEntryRequested";
                System.Text.StringBuilder __sb = new System.Text.StringBuilder();
                __sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the delegate unchanged and
                    // does not throw. Removing the last handler sets the private event to null.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
                }
                catch (System.Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Inner-to-outer bridge: the constructor subscribes this method to the wrapped object's
        /// event. Each raise from the inner cache arrives here with its
        /// InitializeDataCacheEventArgs and is passed unchanged to the wrapper's subscribers.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional call makes an inner raise a no-op while no handler is attached
            // to the wrapper. The raise itself is not logged. Only the add and remove accessors
            // write log entries.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        
        /// <summary>
        /// Takes the wrapped object as a plain object and derives every typed view from it. The
        /// object must implement all six interfaces cast below.
        /// </summary>
        internal CallLoggerForConcurrentProjectProductCyclicDependenciesDataCache(System.Object __value, Prisarix.Common.Logging.ILogger logger)
        {
             // Both arguments go through the Guard checks before anything is stored, so the casts
             // and the subscription run only after those checks.
             Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
             Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
             _logger = logger;
            // Each explicit cast throws InvalidCastException if the object lacks that interface.
            // In that case the constructor fails before the subscription at the end is made, and
            // no wrapper is returned.
            __item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>)__value;
            __item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>)__value;
            __item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>)__value;
            __item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // Subscribing last means the handler is attached only after every cast has succeeded.
            // From this point the wrapped object holds a reference to this wrapper through that
            // handler, for as long as the subscription stays attached.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested!;
        }
        
        /// <summary>
        /// Explicit implementation for the non-generic IConcurrentDataCache. It returns the untyped
        /// IDataCacheEntry and sits beside the public generic overload with the same parameter.
        /// Callers holding a non-generic reference land here, and others reach the typed version.
        /// </summary>
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry? Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.GetCacheEntryOrNull";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 // The result may be null. In that case the return log line shows an empty or null
                 // ReturnValue, and the null is passed back unchanged.
                 Eldeza.ModelsRepository.DataCache.IDataCacheEntry? __result = __item0.GetCacheEntryOrNull(instanceId);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
        
        // methods re-definitions
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>? GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            // Both GetCacheEntryOrNull members log the same method name text. Only the caller's
            // reference type decides which one runs: this version goes through __item1 and returns
            // the typed entry.
            const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.GetCacheEntryOrNull";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>? __result = __item1.GetCacheEntryOrNull(instanceId);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        public System.Boolean ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.ContainsDataEntry";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 // Goes through the IConcurrentDataCacheBase view. The boolean is logged as the
                 // ReturnValue, so a lookup for an absent id shows False together with its elapsed
                 // time.
                 System.Boolean __result = __item2.ContainsDataEntry(instanceId);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.EnsureCacheEntryCreated";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Returns nothing, so the success log carries only the elapsed time. The same
                // "returns for" form is used by all void members in this wrapper.
                __item3.EnsureCacheEntryCreated(id);
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData dataCache)
        {
            const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.PushData";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // Each argument adds its own pair to the argument text. For example, PushData(id,
            // data) produces "...InstanceId id = X ...IProjectProductCyclicDependenciesData
            // dataCache = Y ", where X and Y are the values' ToString output.
            __sb.Append($"Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 // The entry returned by the inner PushData is logged and then handed back as-is.
                 // The wrapper does not wrap or change the entry.
                 Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData> __result = __item3.PushData(id, dataCache);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData> entry, Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData dataCache)
        {
            const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.UpdateData";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData> entry = {entry} ");
            __sb.Append($"Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwards the entry exactly as the caller passed it. The wrapper does not check
                // whether the entry came from this cache.
                __item3.UpdateData(entry, dataCache);
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// The two ClearData overloads log an identical method name. Only the argument text tells
        /// them apart in the log: "entry = ..." for this one and "id = ..." for the id overload.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData> entry)
        {
            const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.ClearData";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.ClearData";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Clears by id through the same __item3 view as the entry overload. Any exception
                // from the inner cache surfaces through the shared Warning-and-rethrow path.
                __item3.ClearData(id);
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>> handler, TCallContext callContext)
        {
            const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.ForeachDataBasedOn";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __sb.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData>> handler = {handler} ");
            // The label uses typeof(TCallContext), so the logged type name is the actual generic
            // argument at that call site. For example, a string context logs "System.String
            // callContext = abc".
            __sb.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The handler runs inside the inner call, so the elapsed time logged afterwards
                // includes all the handler's own work. An exception thrown by the handler is
                // logged here as a Warning and rethrown.
                __item3.ForeachDataBasedOn(instanceId, handler, callContext);
                __sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __sw.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.GetOrAddDataCacheEntry";
            System.Text.StringBuilder __sb = new System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
            System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                 // Goes through the IConcurrentDataCacheWithCreation view. The returned entry is
                 // treated as non-null by its declared type, and it is logged as the ReturnValue.
                 Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductCyclicDependencies.IProjectProductCyclicDependenciesData> __result = __item4.GetOrAddDataCacheEntry(instanceId);
                __sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }
    }

    // property re-definitions
    partial class CallLoggerForConcurrentProjectProductCyclicDependenciesDataCache
    {
        /// <summary>
        /// The property getter follows the same log, time and forward pattern as the methods. It
        /// reads DataId through the IConcurrentDataCacheBase view.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                const System.String __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectProductCyclicDependenciesDataCache.get_DataId";
                System.Text.StringBuilder __sb = new System.Text.StringBuilder();
                // The getter has no arguments, so the builder stays empty and the Arguments
                // placeholder is logged as an empty string.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sb.ToString());
                System.Diagnostics.Stopwatch __sw = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                     // The Type read here is logged as the ReturnValue, so each read of DataId
                     // adds two Debug entries to the log.
                     System.Type __result = __item2.DataId;
                    __sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __sw.ElapsedMilliseconds);
                    return __result;
                }
                catch (System.Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }
    }
}
#pragma warning restore
