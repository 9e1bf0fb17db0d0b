/*
 * Wraps one object that implements six cache interfaces for family unique-id violation data, and
 * forwards each cache call to it. Around each call it logs the arguments at Debug level, then the
 * return value and elapsed milliseconds on success, or the exception at Warning level before
 * rethrowing it unchanged. The constructor casts the single wrapped object to each interface once
 * and keeps one field per interface, so each member calls through the field whose interface
 * declares it. The DataCacheEntryRequested event is relayed: the constructor subscribes to the
 * inner object's event and re-raises it to handlers registered on the wrapper, whose add and
 * remove accessors are logged too. Logged method names use the wrapped class name, not this
 * wrapper's, so log lines read as if the inner cache itself were traced.
 */
using System;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.ModelIdViolations;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// The debugger steps over this wrapper's code, so stepping into a cache call from a caller
    /// lands in the wrapped object's method instead of the logging boilerplate.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentFamilyUniqueIdViolationDataCache : IConcurrentDataCacheInternal<IFamilyUniqueIdViolationData>, IConcurrentDataCacheWithCreation<IFamilyUniqueIdViolationData>, IConcurrentDataCache<IFamilyUniqueIdViolationData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
    {
        /// <summary>
        /// All six fields reference the same object passed to the constructor, each typed as a
        /// different interface so the matching member can be called without a cast per call.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<IFamilyUniqueIdViolationData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<IFamilyUniqueIdViolationData> __item3;
        private readonly IConcurrentDataCacheWithCreation<IFamilyUniqueIdViolationData> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Shared by every member; a Debug entry is written before and after each call, and a
        /// Warning entry when the inner call throws.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Holds only the handlers registered through this wrapper; the inner object's own event
        /// feeds it through the relay method below.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IFamilyUniqueIdViolationData>.DataCacheEntryRequested
        {
            // Adds the handler to the wrapper's private event only; the inner object is not
            // touched here because the constructor already subscribed the relay once, so adding
            // more handlers never adds more inner subscriptions.
            add
            {
                string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.add_DataCacheEntryRequested";
                StringBuilder __argumentsStringBuilder = new StringBuilder();
                // Interpolation formats the delegate through its ToString, which yields its type
                // name; a null value formats as an empty string rather than throwing.
                __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    // Only this line sits in the timed region, so the logged elapsed time measures
                    // the delegate combination alone, not the logging around it.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
                }
                catch (Exception __exception)
                {
                    // On failure no elapsed time is logged; the bare throw rethrows the same
                    // exception with its original stack trace, so callers see exactly what the
                    // inner operation raised.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
            // Mirrors the add accessor: it removes the handler from the wrapper's private event
            // only, and removing a handler that was never added leaves the event unchanged.
            remove{string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.remove_DataCacheEntryRequested";
                StringBuilder __argumentsStringBuilder = new StringBuilder();
                __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
                }
                catch (Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Subscribed to the inner object's event in the constructor; it forwards the same
        /// event-args instance to the wrapper's handlers. The null-conditional reads the event
        /// field once, so with no handlers the call is a no-op, and a handler removed concurrently
        /// cannot cause a null dereference between the check and the invoke.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs) => Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);

        /// <summary>
        /// Accepts the inner cache as a plain object and checks both arguments for null first. Each
        /// cast below throws InvalidCastException if the object lacks that interface, so
        /// construction fails before the event subscription is made and no half-wired wrapper
        /// escapes.
        /// </summary>
        internal CallLoggerForConcurrentFamilyUniqueIdViolationDataCache(object __value, ILogger logger)
        {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentDataCache)__value;
            __item1 = (IConcurrentDataCache<IFamilyUniqueIdViolationData>)__value;
            __item2 = (IConcurrentDataCacheBase)__value;
            __item3 = (IConcurrentDataCacheInternal<IFamilyUniqueIdViolationData>)__value;
            __item4 = (IConcurrentDataCacheWithCreation<IFamilyUniqueIdViolationData>)__value;
            __item5 = (IConcurrentSimpleDataCache)__value;
            // Done after all casts succeed. Through this handler the inner object holds a
            // reference to the wrapper, so the wrapper stays reachable for as long as the inner
            // object is.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        /// <summary>
        /// Explicit implementation because the public overload below has the same parameter but a
        /// generic return type, and C# cannot overload on return type alone. It is reached only
        /// through an IConcurrentDataCache reference and returns the non-generic entry from
        /// __item0.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.GetCacheEntryOrNull";
            StringBuilder __argumentsStringBuilder = new StringBuilder();
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            // Arguments are logged before the stopwatch starts, so formatting and writing this
            // entry are excluded from the measured time.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
            Stopwatch __stopWatch = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item0.GetCacheEntryOrNull(instanceId);
                __stopWatch.Stop();
                // A null result from the inner cache is logged and returned as null; the wrapper
                // adds no check of its own.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Public, generic-typed lookup; calls through __item1 and otherwise follows the same log,
        /// time, forward and rethrow steps as the explicit version above.
        /// </summary>
        public IDataCacheEntry<IFamilyUniqueIdViolationData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.GetCacheEntryOrNull";
            StringBuilder __argumentsStringBuilder = new StringBuilder();
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
            Stopwatch __stopWatch = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item1.GetCacheEntryOrNull(instanceId);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Goes through __item2, the base interface, so the answer comes entirely from the inner
        /// object.
        /// </summary>
        public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.ContainsDataEntry";
            StringBuilder __argumentsStringBuilder = new StringBuilder();
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
            Stopwatch __stopWatch = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item2.ContainsDataEntry(instanceId);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Returns nothing, so only elapsed time is logged on success. Whether an existing entry is
        /// reused is decided by the inner object.
        /// </summary>
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.EnsureCacheEntryCreated";
            StringBuilder __argumentsStringBuilder = new StringBuilder();
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
            Stopwatch __stopWatch = Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Both the id and the data are written into the argument text through their ToString, so
        /// the Debug entry shows whatever text the data type produces. The entry returned by the
        /// inner cache is logged and then passed back unchanged.
        /// </summary>
        public IDataCacheEntry<IFamilyUniqueIdViolationData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData dataCache)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.PushData";
            StringBuilder __argumentsStringBuilder = new StringBuilder();
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
            Stopwatch __stopWatch = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item3.PushData(id, dataCache);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// The entry and the new data are passed on as received; the wrapper does not check that
        /// the entry belongs to the wrapped cache.
        /// </summary>
        public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData> entry, Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData dataCache)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.UpdateData";
            StringBuilder __argumentsStringBuilder = new StringBuilder();
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData> entry = {entry} ");
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
            Stopwatch __stopWatch = Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// One of two ClearData overloads; this one takes an existing entry, while the next takes
        /// an id. Both forward to __item3 and log under the same method name, so log lines tell
        /// them apart only by their argument text.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData> entry)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.ClearData";
            StringBuilder __argumentsStringBuilder = new StringBuilder();
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
            Stopwatch __stopWatch = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Clears by id through __item3; the argument text names the parameter id, unlike the entry
        /// overload above.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.ClearData";
            StringBuilder __argumentsStringBuilder = new StringBuilder();
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
            Stopwatch __stopWatch = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// The handler runs inside the inner call, so its running time is included in the logged
        /// elapsed milliseconds, and any exception it throws is logged as a failure of this method
        /// before being rethrown.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData>> handler, TCallContext callContext)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.ForeachDataBasedOn";
            StringBuilder __argumentsStringBuilder = new StringBuilder();
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __argumentsStringBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ModelIdViolations.IFamilyUniqueIdViolationData>> handler = {handler} ");
            // The context type is written at run time through typeof, because the generic
            // parameter has no fixed name in the source. The callContext value is formatted
            // through its ToString, and a null context appears as empty text.
            __argumentsStringBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
            Stopwatch __stopWatch = Stopwatch.StartNew();
            try
            {
                // The handler and context are passed through untouched; the wrapper does not wrap
                // the handler, so individual callbacks are not logged.
                __item3.ForeachDataBasedOn(instanceId, handler, callContext);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// The only member that calls through __item4; the entry the inner cache finds or creates
        /// is logged and returned as is.
        /// </summary>
        public IDataCacheEntry<IFamilyUniqueIdViolationData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.GetOrAddDataCacheEntry";
            StringBuilder __argumentsStringBuilder = new StringBuilder();
            __argumentsStringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
            Stopwatch __stopWatch = Stopwatch.StartNew();
            try
            {
                var __returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }

        /// <summary>
        /// Read-only property forwarded to __item2; each read is logged, so frequent reads produce
        /// one pair of Debug entries apiece.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyUniqueIdViolationDataCache.get_DataId";
                StringBuilder __argumentsStringBuilder = new StringBuilder();
                // A getter has no arguments, so the builder stays empty and the logged argument
                // text is blank.
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsStringBuilder.ToString());
                Stopwatch __stopWatch = Stopwatch.StartNew();
                try
                {
                    // The returned Type is logged through its ToString, which gives the type's
                    // name.
                    var __returnValue = __item2.DataId;
                    __stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __returnValue, __stopWatch.ElapsedMilliseconds);
                    return __returnValue;
                }
                catch (Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
    }
}
