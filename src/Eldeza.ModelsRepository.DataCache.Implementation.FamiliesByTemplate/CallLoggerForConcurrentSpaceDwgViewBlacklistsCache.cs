/*
 * Wraps one cache object for ISpaceDwgViewBlacklistsForViewTemplate entries and forwards every
 * member to it, adding logging around each call. The constructor casts the single wrapped object
 * to six cache interfaces and keeps each result in an __item field. Each member then calls through
 * the field whose interface declares that member. Every forwarded member works the same way: it
 * logs its name and argument text at debug level, then times the inner call with a stopwatch. On
 * success it logs the result and the elapsed milliseconds; on an exception it logs a warning and
 * rethrows unchanged. The DataCacheEntryRequested event is relayed: the constructor subscribes to
 * the wrapped object's event, and handlers added to the wrapper sit in a private event that the
 * relay method raises.
 */
using System;
using Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate;
using Eldeza.Interceptors;
namespace Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate{
    /// <summary>
    /// The debugger steps over this class's members, so stepping into a call skips the logging
    /// code.
    /// </summary>
    [InterceptorProxyClassAttribute]
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    internal sealed class CallLoggerForConcurrentSpaceDwgViewBlacklistsCache :
            global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>,
            Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>,
            global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>,
            global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,
            global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,
            global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// All six __item fields hold the same object, each typed as a different interface. Calling
        /// through the interface that declares a member selects that interface's implementation,
        /// which matters when the wrapped type implements some members explicitly.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache  __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>  __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase  __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>  __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>  __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache  __item5;
        /// <summary>
        /// Receives a Debug entry when each call starts and when it returns, and a Warning entry
        /// when a call throws.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Holds the handlers subscribed through this wrapper. It is raised only by the relay
        /// method below, never directly by callers.
        /// </summary>
        private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// This is an explicit implementation, so only code holding the wrapper as the internal
        /// interface can subscribe. Subscribing changes this wrapper's own event, not the wrapped
        /// object's.
        /// </summary>
        event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>.DataCacheEntryRequested
        {
            add
            {
                // The logged name uses the wrapped cache's class name, not this wrapper's name, so
                // log entries read as calls on the cache itself.
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.add_DataCacheEntryRequested";
                var argumentsSb = new System.Text.StringBuilder();
                // The handler is written through its ToString, which for a delegate gives its type
                // name. A null handler leaves the value text empty.
                argumentsSb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Adding null leaves the invocation list unchanged. Adding the same handler
                    // twice makes it run twice per raise.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    // The stopwatch is stopped only on this success path, so a failed call logs no
                    // elapsed time.
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    // A bare throw keeps the original stack trace, so callers see the wrapped
                    // failure exactly as if there were no wrapper.
                    throw;
                }
            }

            remove
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.remove_DataCacheEntryRequested";
                var argumentsSb = new System.Text.StringBuilder();
                argumentsSb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing takes out the last matching registration only. Removing a handler
                    // that was never added changes nothing and does not throw.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    throw;
                }
            }
        }

        /// <summary>
        /// Relays a raise from the wrapped object to this wrapper's subscribers, passing the same
        /// eventArgs instance. When no handler is subscribed the null-conditional call does
        /// nothing. An exception from a handler travels back into the wrapped object's raise.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// Takes the wrapped object as a plain object and casts it to each interface. An object
        /// lacking any one of them makes construction fail with InvalidCastException. Both
        /// arguments are null-checked before anything is assigned.
        /// </summary>
        internal CallLoggerForConcurrentSpaceDwgViewBlacklistsCache(global::System.Object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>)__value;
            __item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>)__value;
            __item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>)__value;
            __item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // This must run after __item3 is set. From here on the wrapped object holds a delegate
            // to this wrapper, so the wrapper stays reachable for as long as that subscription
            // remains.
            __item3.DataCacheEntryRequested += new Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }

        /// <summary>
        /// Serves callers holding the non-generic interface and returns the untyped entry. It logs
        /// the same method name as the generic overload, so the log alone cannot tell which of the
        /// two ran.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.GetCacheEntryOrNull";
            var argumentsSb = new System.Text.StringBuilder();
            // The instance id is written through its ToString into the argument text.
            argumentsSb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The result is passed to the logger as-is and returned unchanged, whatever the
                // wrapped cache gives back.
                var result = __item0.GetCacheEntryOrNull(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Serves the generic interface through __item1 and returns the typed entry.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.GetCacheEntryOrNull";
            var argumentsSb = new System.Text.StringBuilder();
            argumentsSb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item1.GetCacheEntryOrNull(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Answered through the base interface field __item2.
        /// </summary>
        public global::System.Boolean ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.ContainsDataEntry";
            var argumentsSb = new System.Text.StringBuilder();
            argumentsSb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item2.ContainsDataEntry(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Forwarded through the internal interface. Being void, its completion entry carries only
        /// the elapsed time.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.EnsureCacheEntryCreated";
            var argumentsSb = new System.Text.StringBuilder();
            argumentsSb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Both arguments are appended to one argument string. The entry returned by the wrapped
        /// cache is logged and handed back unchanged.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id , global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate dataCache)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.PushData";
            var argumentsSb = new System.Text.StringBuilder();
            argumentsSb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            argumentsSb.Append($"Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item3.PushData(id, dataCache);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Forwards the entry and the new data in the order given. The wrapper itself never touches
        /// either of them.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate> entry , global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate dataCache)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.UpdateData";
            var argumentsSb = new System.Text.StringBuilder();
            argumentsSb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate> entry = {entry} ");
            argumentsSb.Append($"Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Both ClearData overloads log the same method name. In the log they are told apart only
        /// by the argument text, "entry =" here versus "id =" below.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate> entry)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.ClearData";
            var argumentsSb = new System.Text.StringBuilder();
            argumentsSb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Clears by id through the same internal interface field as the entry overload.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.ClearData";
            var argumentsSb = new System.Text.StringBuilder();
            argumentsSb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Forwards the handler and context untouched to the wrapped cache. The measured time
        /// covers everything the wrapped cache does during the call, including any handler runs it
        /// makes. If the wrapped cache lets a handler's exception escape, it is logged here as this
        /// method's failure.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>> handler , TCallContext callContext)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.ForeachDataBasedOn";
            var argumentsSb = new System.Text.StringBuilder();
            argumentsSb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            argumentsSb.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate>> handler = {handler} ");
            // The context's type is written from typeof(TCallContext), for example System.Int32
            // when TCallContext is int. A null callContext leaves the value text empty.
            argumentsSb.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ForeachDataBasedOn(instanceId, handler, callContext);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Routed through __item4, the creation interface, which is the only one that declares this
        /// member.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ProductViews.ISpaceDwgViewBlacklistsForViewTemplate> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.GetOrAddDataCacheEntry";
            var argumentsSb = new System.Text.StringBuilder();
            argumentsSb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item4.GetOrAddDataCacheEntry(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception e)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                throw;
            }
        }

        /// <summary>
        /// Each read of this property writes two debug entries, just as a method call does.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.FamiliesByTemplate.ConcurrentSpaceDwgViewBlacklistsCache.get_DataId";
                var argumentsSb = new System.Text.StringBuilder();
                // A getter has no arguments, so the logged argument text is empty.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsSb.ToString());
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Read through the base interface field, the same field used by
                    // ContainsDataEntry.
                    var result = __item2.DataId;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopWatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception e)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, e);
                    throw;
                }
            }
        }
    }
}
