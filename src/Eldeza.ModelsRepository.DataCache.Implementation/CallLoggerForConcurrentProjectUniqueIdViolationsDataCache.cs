#pragma warning disable 8019
using System;
using System.Text;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using Prisarix.Common.Extensions; using Prisarix.Common.Extensions;
using System.Collections.Immutable; using System.Collections.Immutable;
using Eldeza.ModelsRepository.BasicData; using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataProvider; using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache; using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// The debugger attribute makes the debugger step over these wrapper bodies, so stepping into a
    /// call lands in the inner cache rather than in the logging code around it.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClass]
    [System.Diagnostics.DebuggerStepThrough]
    sealed class CallLoggerForConcurrentProjectUniqueIdViolationsDataCache
        : Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>,
          global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>,
          global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>,
          global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,
          global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,
          global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// The six item fields all hold the same inner object, each cast once in the constructor to
        /// one interface, so no member needs a cast at call time.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Every log line in the class goes through this logger, which is set once in the
        /// constructor and never replaced.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        #region Active event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>.DataCacheEntryRequested 

        /// <summary>
        /// The backing field for the wrapper's own copy of the event; only the add and remove
        /// accessors below and the relay method change or raise it.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// The accessors change only the wrapper's private event, not the inner cache's event.
        /// Inner events still reach these handlers through the relay method, which the constructor
        /// attaches to the inner cache.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>.DataCacheEntryRequested
        {
            add
            {
                // The logged name uses the inner cache's type name, not this wrapper's, so log
                // lines read as calls on the cache itself.
                const string __methodName = 
                    "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.add_DataCacheEntryRequested";
                var __parameters = new System.Text.StringBuilder();
                // Interpolation calls ToString on the delegate, which gives its type name rather
                // than the target method, and a null handler prints as nothing after the equals
                // sign.
                __parameters.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Compound assignment on a field-like event combines delegates in a
                    // thread-safe way, so concurrent add and remove calls do not lose handlers.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception)
                {
                    // On failure the elapsed time is never logged; the exception goes out at
                    // Warning and the bare throw rethrows it with its original stack trace.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
            remove
            {
                const string __methodName = 
                    "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.remove_DataCacheEntryRequested";
                var __parameters = new System.Text.StringBuilder();
                __parameters.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the invocation list unchanged
                    // and does not throw.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// The relay that the constructor attaches to the inner cache's event. It passes the same
        /// event-args object on to the wrapper's subscribers; the null-conditional Invoke makes it
        /// do nothing when no one has subscribed.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs) {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        #endregion

        /// <summary>
        /// The inner object arrives typed as object and is cast to each interface. A missing
        /// interface causes an InvalidCastException at construction rather than at first use.
        /// </summary>
        internal CallLoggerForConcurrentProjectUniqueIdViolationsDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger) {
            // The null checks run before any field is set or any cast is made, so a bad argument
            // fails before the inner event gets a subscription.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // These are explicit casts, not as-casts, so no field can end up null once the
            // constructor returns.
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // The subscription is made once, here, and the class never removes it, so the inner
            // cache holds a reference to this wrapper for as long as its event does.
            __item3.DataCacheEntryRequested
                += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        
        /// <summary>
        /// An explicit implementation of the non-generic interface method, reached only through a
        /// reference typed as that interface. It returns the untyped entry interface, while the
        /// public overload below returns the typed entry.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = 
                "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.GetCacheEntryOrNull";
            var __parameters = new System.Text.StringBuilder();
            __parameters.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The non-generic interface field is used here, so the inner cache's own
                // non-generic implementation runs, not its generic one.
                var __result = __item0.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();
                // The result is logged through its ToString as the ReturnValue property, so a null
                // result, meaning no entry for the id, shows up as an empty or null value in the
                // log rather than as an error.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __exception)
            {
                // Both GetCacheEntryOrNull overloads log the same method name, so the log alone
                // does not tell which of the two was called.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// The typed lookup used by callers holding the class or the generic interface. The generic
        /// field handles the call, and a null return passes through unchanged.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = 
                "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.GetCacheEntryOrNull";
            var __parameters = new System.Text.StringBuilder();
            __parameters.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The inner cache decides whether a missing id gives null; the wrapper adds no
                // default or fallback entry.
                var __result = __item1.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Answers whether the inner cache holds an entry for the id, with the check done through
        /// the base interface field.
        /// </summary>
        public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = 
                "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.ContainsDataEntry";
            var __parameters = new System.Text.StringBuilder();
            __parameters.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The boolean is read once from the inner cache and returned as it is, so the
                // logged value matches what the caller receives.
                var __result = __item2.ContainsDataEntry(instanceId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Asks the inner cache to make sure an entry exists for the id. Nothing is returned, so
        /// only the call and the elapsed time are logged.
        /// </summary>
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string __methodName = 
                "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.EnsureCacheEntryCreated";
            var __parameters = new System.Text.StringBuilder();
            __parameters.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Creation goes through the internal interface, so any entry-requested events the
                // inner cache raises on the way reach wrapper subscribers through the relay.
                __item3.EnsureCacheEntryCreated(id);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Stores data for an id in the inner cache and returns the entry the inner cache reports
        /// for it. The parameter named dataCache is the data value, not a cache.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData dataCache)
        {
            const string __methodName = 
                "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.PushData";
            var __parameters = new System.Text.StringBuilder();
            __parameters.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // The data argument is logged through its ToString, so an implementation without an
            // override shows only its type name.
            __parameters.Append($"Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The returned entry object is the one made by the inner cache; the wrapper
                // neither copies nor wraps it.
                var __result = __item3.PushData(id, dataCache);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Replaces the data of an entry the caller already holds, usually one obtained from
        /// PushData, GetOrAddDataCacheEntry or GetCacheEntryOrNull on this wrapper.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData> entry, Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData dataCache)
        {
            const string __methodName = 
                "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.UpdateData";
            var __parameters = new System.Text.StringBuilder();
            __parameters.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData> entry = {entry} ");
            __parameters.Append($"Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The entry is passed through as received, so the inner cache sees the same entry
                // object it handed out earlier.
                __item3.UpdateData(entry, dataCache);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Clears data by entry object; the overload below clears by id. Both log the same method
        /// name, so only the logged argument text tells them apart.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData> entry)
        {
            const string __methodName = 
                "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.ClearData";
            var __parameters = new System.Text.StringBuilder();
            __parameters.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Whether clearing removes the entry or only empties its data is left to the inner
                // cache.
                __item3.ClearData(entry);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Clears by id instead of by entry, so the caller does not need to look the entry up
        /// first.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string __methodName = 
                "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.ClearData";
            var __parameters = new System.Text.StringBuilder();
            __parameters.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The id is forwarded unchanged; what happens for an id that has no entry is
                // decided by the inner cache.
                __item3.ClearData(id);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Passes a handler and a caller-supplied context to the inner cache, which calls the
        /// handler with that context and entries tied to the instance id. The context parameter
        /// lets callers hand state to the handler without a capturing closure.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>> handler, TCallContext callContext)
        {
            const string __methodName = 
                "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.ForeachDataBasedOn";
            var __parameters = new System.Text.StringBuilder();
            __parameters.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __parameters.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData>> handler = {handler} ");
            // Unlike the other parameters, the type shown for the context comes from typeof at run
            // time, so a call with int logs System.Int32 before the value.
            __parameters.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The elapsed time logged afterwards covers every handler invocation the inner
                // cache makes during this call, not only the cache's own work.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Returns the entry for the id, and the creation interface field handles the call; that
        /// interface's name indicates the inner cache adds the entry when it is absent.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ModelIdViolations.IProjectUniqueIdViolationsData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName =
                "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.GetOrAddDataCacheEntry";
            var __parameters = new System.Text.StringBuilder();
            __parameters.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any entry-requested event raised by the inner cache during this call arrives at
                // wrapper subscribers before the result is logged here.
                var __result = __item4.GetOrAddDataCacheEntry(instanceId);
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Reports the System.Type the inner cache uses as its data identifier. The property is
        /// read-only and not cached here, so each read goes to the inner cache and is logged.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                const string __methodName = 
                    "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectUniqueIdViolationsDataCache.get_DataId";
                var __parameters = new System.Text.StringBuilder();
                // A getter takes no arguments, so the builder stays empty and the Arguments
                // placeholder is logged with no text.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __parameters.ToString());
                var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The value is read through the base interface field, like ContainsDataEntry,
                    // since both members come from that interface.
                    var __result = __item2.DataId;
                    __stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    // The Type object is returned as the inner cache gave it, so comparing it with
                    // another Type gives the same answer as comparing the inner cache's value.
                    return __result;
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
#pragma warning restore 8019
