/*
 * A logging decorator that wraps one cache object for ProductConstructionMappingsData and exposes
 * the same six cache interfaces by forwarding each call to it. The constructor takes the inner
 * object, casts it once per interface and stores each cast, so every forwarded member calls the
 * same instance through the interface that declares it. Each interface member builds an argument
 * string, logs the call at Debug, times the inner call with a Stopwatch, and logs the result and
 * elapsed milliseconds, or logs a Warning and rethrows. The DataCacheEntryRequested event is
 * relayed: the constructor subscribes a private method to the inner cache's event, and that method
 * raises this wrapper's own event for handlers added here.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.ModelsRepository.DataCache.Constructions;
    using Eldeza.ModelsRepository.DataProvider;
    using Prisarix.Common.Logging;
    using System;
    using System.Diagnostics;
    using System.Text;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this class's code, so stepping from a
    /// caller lands in the inner cache's members rather than in these forwarding bodies.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    internal sealed class CallLoggerForConcurrentProductConstructionMappingsDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        
        /// <summary>
        /// All six __item fields refer to the same inner object, each cast to a different
        /// interface; __item0 serves only the explicit non-generic GetCacheEntryOrNull.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        
        /// <summary>
        /// Used only by the public generic GetCacheEntryOrNull.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> __item1;
        
        /// <summary>
        /// Used by ContainsDataEntry and the DataId getter.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        
        /// <summary>
        /// Used by EnsureCacheEntryCreated, PushData, UpdateData, both ClearData overloads,
        /// ForeachDataBasedOn, and the event subscription made in the constructor.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> __item3;
        
        /// <summary>
        /// Used only by GetOrAddDataCacheEntry.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> __item4;
        
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        
        private readonly ILogger _logger;

        /// <summary>
        /// Backing store for handlers added through the explicit interface event below; it is
        /// raised only by the relay method, so nothing reaches these handlers unless the inner
        /// cache raises its own event.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        
        /// <summary>
        /// Handlers added here are stored on this wrapper, not on the inner cache; they fire only
        /// through the relay that the constructor attached to the inner cache's event.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData>.DataCacheEntryRequested
        {

            add
            {

                // The logged name refers to ConcurrentProductConstructionMappingsDataCache rather
                // than this class, so log entries read as calls on that type.
                string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.add_DataCacheEntryRequested";

                // The argument text is built before the logger is called, so the interpolation and
                // ToString calls run even when Debug output is not enabled.
                StringBuilder args = new StringBuilder();

                // A null value interpolates as empty text, so a null handler logs as "value = "
                // with nothing after it.
                args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                // The Stopwatch starts after the call is logged, so the reported milliseconds
                // cover only the forwarded work, not the argument formatting.
                System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Combining with a null handler leaves the invocation list as it was, so
                    // adding null changes nothing.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    // Elapsed time is logged only on success; on failure the exception object is
                    // passed to the Warning call instead.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    // A bare throw keeps the original stack trace, so callers see the exception as
                    // if the wrapper were not there.
                    throw;
                }
            }
            remove
            {

                string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.remove_DataCacheEntryRequested";

                StringBuilder args = new StringBuilder();

                args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the invocation list unchanged
                    // and does not throw.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Relay target for the inner cache's DataCacheEntryRequested; it forwards the same
        /// eventArgs instance to this wrapper's handlers and, unlike the other members, logs
        /// nothing.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            // Copying the event into a local before the null check means a handler removed on
            // another thread between the check and the call cannot turn the invocation into a null
            // call.
            global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler handler = this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
            // With no handlers added to the wrapper the raised event is simply dropped.
            if ((handler != null))
            {
                handler(eventArgs);
            }
        }
        
        /// <summary>
        /// The inner object arrives as object, so it must implement all six interfaces; each direct
        /// cast below throws InvalidCastException for any interface it lacks, and construction
        /// fails before the event subscription.
        /// </summary>
        internal CallLoggerForConcurrentProductConstructionMappingsDataCache(object __value, ILogger logger)
        {

            // Needed because casting null to an interface does not throw; without this check every
            // field would be null and the failure would surface later, on the first forwarded
            // call.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");

            // The logger is checked before being stored, so every member can call _logger without
            // a null test.
            this._logger = logger;

            this.__item0 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)(__value));
            this.__item1 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData>)(__value));
            this.__item2 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)(__value));
            this.__item3 = ((global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData>)(__value));
            this.__item4 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData>)(__value));
            this.__item5 = ((global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)(__value));
            // The inner cache's event now holds a delegate to this wrapper; no matching
            // unsubscribe appears here, so the wrapper stays reachable for as long as the inner
            // cache holds that delegate.
            this.__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        
        /// <summary>
        /// Explicit implementation for callers that hold the non-generic IConcurrentDataCache; it
        /// calls the inner object's non-generic method through __item0 and returns the non-generic
        /// entry type.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {

            // Both GetCacheEntryOrNull overloads log the same name, so the log alone cannot tell
            // which interface was called.
            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.GetCacheEntryOrNull";

            StringBuilder args = new StringBuilder();

            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry __result = this.__item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                // A null result, meaning no entry for that id, is logged as the return value like
                // any other value rather than being treated as an error.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        /// <summary>
        /// Chosen by callers holding this class or the generic interface; it returns the typed
        /// entry from __item1.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {

            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.GetCacheEntryOrNull";

            StringBuilder args = new StringBuilder();

            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> __result = this.__item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        /// <summary>
        /// Forwards to IConcurrentDataCacheBase; true or false is logged as the return value.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {

            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.ContainsDataEntry";

            StringBuilder args = new StringBuilder();

            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                bool __result = this.__item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        /// <summary>
        /// If the inner cache raises DataCacheEntryRequested during this call, the relay and every
        /// wrapper handler run before the call returns, so their time is included in the logged
        /// elapsed milliseconds.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {

            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.EnsureCacheEntryCreated";

            StringBuilder args = new StringBuilder();

            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        /// <summary>
        /// Returns whatever entry the inner cache produces for id; the wrapper neither caches nor
        /// inspects it.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData dataCache)
        {

            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.PushData";

            StringBuilder args = new StringBuilder();

            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // The data object is logged through its ToString, so the Debug text shows whatever
            // that type's ToString returns.
            args.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> __result = this.__item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        /// <summary>
        /// Forwards the entry and new data as given; the wrapper does not check that the entry
        /// belongs to the inner cache.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> entry, global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData dataCache)
        {

            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.UpdateData";

            StringBuilder args = new StringBuilder();

            args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> entry = {entry} ");
            args.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        /// <summary>
        /// This overload and the InstanceId one below log the same name; only the argument text
        /// shows whether an entry or an id was passed.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> entry)
        {

            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.ClearData";

            StringBuilder args = new StringBuilder();

            args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        /// <summary>
        /// Clears by id through the same __item3 reference that the entry overload uses.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {

            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.ClearData";

            StringBuilder args = new StringBuilder();

            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        /// <summary>
        /// The handler is invoked by the inner cache, so an exception thrown inside it passes
        /// through this catch and is logged as a Warning from ForeachDataBasedOn before being
        /// rethrown.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData>> handler, TCallContext callContext)
        {

            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.ForeachDataBasedOn";

            StringBuilder args = new StringBuilder();

            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            // A delegate's ToString yields its type name, so this logs the delegate type rather
            // than the target method.
            args.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData>> handler = {handler} ");
            // typeof(TCallContext) logs the closed type argument of this call, because the generic
            // parameter has no written type name here.
            args.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The type argument is passed on explicitly, so the inner cache runs with the same
                // TCallContext that the caller chose.
                this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        /// <summary>
        /// The only member forwarded through __item4; the result is the typed entry that the inner
        /// cache finds or creates for instanceId.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {

            string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.GetOrAddDataCacheEntry";

            StringBuilder args = new StringBuilder();

            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Constructions.ProductConstructionMappingsData> __result = this.__item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        
        /// <summary>
        /// Each read of DataId is logged and timed like a method call, so reading it in a loop
        /// writes a Debug pair per read.
        /// </summary>
        public System.Type DataId
        {
            get
            {

                string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductConstructionMappingsDataCache.get_DataId";

                // The getter takes no arguments, so the builder stays empty and the "is called"
                // entry logs an empty Arguments value.
                StringBuilder args = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    System.Type __result = this.__item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
    }
}
