/*
 * Wraps one documentation-set data cache object and forwards every cache member to it, writing a
 * log entry before each call and after it. Each member follows the same path: build a text of its
 * arguments, log it at Debug, time the forwarded call with a stopwatch, log the result and the
 * elapsed milliseconds at Debug, or log the exception at Warning and rethrow it. The wrapped
 * object is held six times, once per interface, and each member forwards through the field typed
 * as the interface that declares it. The DataCacheEntryRequested event is relayed: the constructor
 * subscribes to the wrapped cache's event, and the wrapper raises its own private event to the
 * handlers added through it.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.CommonValueObjects;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataProviderAccess;
using Eldeza.ModelsRepository.PredefinedFamilies;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using InstanceId = Eldeza.ModelsRepository.DataProvider.InstanceId;
namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    /// <summary>
    /// The debugger steps over this class's code, so stepping into a cache call through this
    /// wrapper lands in the wrapped implementation instead of in the logging code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentDocumentationSetDataCache
        : IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData>,
          IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData>,
          IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData>,
          IConcurrentDataCacheBase,
          IConcurrentSimpleDataCache,
          IConcurrentDataCache
    {
        /// <summary>
        /// These six fields all hold the same object passed to the constructor. They differ only in
        /// static type, so each member can call the wrapped implementation of exactly the interface
        /// member it implements.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData> __item3;
        private readonly IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives every log line written by this class. The constructor rejects null, so the
        /// forwarding members never check it.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Keeps the handlers subscribed through this wrapper. It is separate from the wrapped
        /// cache's own event, and the relay handler below copies the wrapped cache's raises into
        /// it.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// The value is typed as object, and each interface is reached by a cast. The wrapped
        /// object must implement all six interfaces, or construction fails with an
        /// InvalidCastException at the first cast that does not apply.
        /// </summary>
        internal CallLoggerForConcurrentDocumentationSetDataCache(object __value, ILogger logger)
        {
            // Both arguments are checked before anything is stored, so a wrapper is never created
            // half-initialised.
            ThrowIf.Argument.IsNull(__value);
            ThrowIf.Argument.IsNull(logger);

            _logger = logger;
            __item0 = (IConcurrentDataCache)__value;
            __item1 = (IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData>)__value;
            __item2 = (IConcurrentDataCacheBase)__value;
            __item3 = (IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData>)__value;
            __item4 = (IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData>)__value;
            __item5 = (IConcurrentSimpleDataCache)__value;
            // The subscription is made once, here, and is never removed. From then on, each time
            // the wrapped cache raises DataCacheEntryRequested, the relay method passes the same
            // event arguments to this wrapper's subscribers.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        /// <summary>
        /// Implemented explicitly, so callers reach it only through the
        /// IConcurrentDataCacheInternal interface. Adding and removing handlers are logged and
        /// timed like the other members, but they change only the wrapper's private event, not the
        /// wrapped cache's.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData>.DataCacheEntryRequested {
            add
            {
                // The logged method names refer to the wrapped ConcurrentDocumentationSetDataCache
                // type rather than to this wrapper, so log lines read as calls on the cache
                // itself.
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.add_DataCacheEntryRequested";
                var __arguments = new StringBuilder();
                // Interpolating a delegate writes its ToString text, which is the delegate's type
                // name. A null handler interpolates as an empty string.
                __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                            
                // The stopwatch is stopped only on the success path. A failing call logs the
                // exception without an elapsed time.
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // This changes only the wrapper's own invocation list. Handlers added here run
                    // only when the wrapped cache raises its event and the relay method forwards
                    // that raise.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __stopwatch.Stop();

                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    // The exception object is passed with the @ destructuring marker, so a
                    // structured sink can record its properties. The bare throw that follows
                    // rethrows the original exception with its stack trace unchanged.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }

            remove
            {
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.remove_DataCacheEntryRequested";
                var __arguments = new StringBuilder();
                __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                            
                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the list unchanged and does
                    // not throw, so this path logs a normal return.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __stopwatch.Stop();

                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// The relay target that the constructor subscribes to the wrapped cache. It receives the
        /// wrapped cache's event arguments and passes them on unchanged.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional invoke reads the delegate once. With no subscribers it does
            // nothing, and a handler removed on another thread while this runs does not cause a
            // null call.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// The non-generic interface's version, implemented explicitly. It logs under the same
        /// method name as the public generic overload below, so log lines from the two overloads
        /// look identical and can only be told apart by the type of the logged return value.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.GetCacheEntryOrNull";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // A null return, meaning no entry exists, is passed back unchanged and logged as a
                // null return value rather than treated as an error.
                var __result = __item0.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();

                // ElapsedMilliseconds is a whole number that is rounded down, so any call faster
                // than one millisecond logs 0 ms.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// The typed lookup goes through the generic interface, so the caller gets an entry typed
        /// to DocumentationSetData without a cast.
        /// </summary>
        public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData> GetCacheEntryOrNull(InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.GetCacheEntryOrNull";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item1.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// This query is answered by the wrapped object's IConcurrentDataCacheBase implementation.
        /// The result is logged before it is returned, so every lookup produces two Debug lines.
        /// </summary>
        public bool ContainsDataEntry(InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.ContainsDataEntry";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item2.ContainsDataEntry(instanceId);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// This call returns nothing, so only the elapsed time is logged on success.
        /// </summary>
        public void EnsureCacheEntryCreated(InstanceId id)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.EnsureCacheEntryCreated";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// Both arguments are turned into text through their ToString before the call. A null
        /// dataCache therefore appears as an empty value in the argument text, and it is still
        /// forwarded unchanged.
        /// </summary>
        public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData> PushData(InstanceId id, Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData dataCache)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.PushData";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData dataCache = {dataCache} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item3.PushData(id, dataCache);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// The entry and the new data are forwarded as given. Any check that the entry belongs to
        /// this cache is left to the wrapped implementation.
        /// </summary>
        public void UpdateData(IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData> entry, Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData dataCache)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.UpdateData";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData> entry = {entry} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData dataCache = {dataCache} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// This overload takes an entry the caller already holds. The overload below takes an
        /// identifier instead, and both log under the same ClearData name, so only the argument
        /// text tells them apart in the log.
        /// </summary>
        public void ClearData(IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData> entry)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.ClearData";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData> entry = {entry} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// Clears by identifier through the same internal interface as the entry-based overload.
        /// </summary>
        public void ClearData(InstanceId id)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.ClearData";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// The handler and callContext are forwarded unchanged, so every callback the wrapped cache
        /// makes runs inside this single logged call, and its elapsed time includes all of them.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData>> handler, TCallContext callContext)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.ForeachDataBasedOn";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData>> handler = {handler} ");
            // typeof(TCallContext) writes the full name of the type argument. For example, with
            // TCallContext = int and callContext = 5, this appends "System.Int32 callContext = 5".
            __arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                __item3.ForeachDataBasedOn(instanceId, handler, callContext);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// This is the only member that goes through the IConcurrentDataCacheWithCreation
        /// interface. The entry it returns is logged through its ToString, the same way as the
        /// lookup results.
        /// </summary>
        public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetData> GetOrAddDataCacheEntry(InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.GetOrAddDataCacheEntry";
            var __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

            var __stopwatch = Stopwatch.StartNew();
            try
            {
                var __result = __item4.GetOrAddDataCacheEntry(instanceId);
                __stopwatch.Stop();

                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                throw;
            }
        }

        /// <summary>
        /// Reading this property is logged like a method call under the get_DataId name, so each
        /// read adds two Debug lines.
        /// </summary>
        public Type DataId
        {
            get
            {
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetDataCache.get_DataId";
                // The getter has no arguments, so the builder stays empty and the Arguments
                // placeholder is logged as an empty string.
                var __arguments = new StringBuilder();

                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());

                var __stopwatch = Stopwatch.StartNew();
                try
                {
                    var __result = __item2.DataId;
                    __stopwatch.Stop();

                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, __ex);
                    throw;
                }
            }
        }
    }
}
