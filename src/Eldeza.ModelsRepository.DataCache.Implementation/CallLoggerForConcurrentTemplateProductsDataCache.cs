/*
 * Wraps one concurrent template-products cache object and logs every call made through it. The
 * constructor casts that object to six interfaces and keeps each view in its own field; each
 * member then forwards to the view whose interface declares it. Before the call it logs the
 * formatted arguments at debug level, after it logs the return value (if any) and elapsed
 * milliseconds, and on an exception it logs a warning and rethrows. The inner cache's
 * DataCacheEntryRequested event is re-raised to handlers attached through the wrapper, so callers
 * can use the wrapper in place of the inner cache.
 */
#nullable disable
namespace Eldeza.ModelsRepository.DataCache.Implementation {
    using Eldeza.Core.Container;
    using Eldeza.CollectionsObjectPools;
    using Eldeza.CommonValueObjects;
    using Eldeza.Container;
    using Eldeza.DataCacheControllers;
    using Eldeza.EventBroker;
    using Eldeza.Functional;
    using Eldeza.Infrastructure.Model;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository;
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.DataProviderAccess;
    using Eldeza.ModelsRepository.PredefinedFamilies;
    using Eldeza.ParametricModeling;
    using Eldeza.RouteTrace;
    using Eldeza.ServerUtils;
    using Microsoft.Extensions.ObjectPool;
    using Prisarix.Common.Extensions;
    using Prisarix.Common.Guard;
    using Prisarix.Common.Logging;
    using NonBlocking;
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    using System.Diagnostics;
    using System.Collections.Immutable;
    using System.Linq.Expressions;
    using System.Text;
    /// <summary>
    /// The debugger steps over these members, so stepping into a cache call lands in the inner
    /// implementation instead of the logging code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentTemplateProductsDataCache: IConcurrentDataCacheInternal<ITemplateProductsData>, IConcurrentDataCacheWithCreation<ITemplateProductsData>, IConcurrentDataCache<ITemplateProductsData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache {
        /// <summary>
        /// The six fields below all hold the same object cast to different interfaces; keeping one
        /// per interface lets each member call through the exact contract it implements.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<ITemplateProductsData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<ITemplateProductsData> __item3;
        private readonly IConcurrentDataCacheWithCreation<ITemplateProductsData> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// All log entries name the inner ConcurrentTemplateProductsDataCache members rather than
        /// this wrapper type, so they read as if the inner cache itself were logging.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Holds handlers attached through the wrapper; it is separate from the inner cache's
        /// event, which only ever sees the single forwarding handler attached in the constructor.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Only adding and removing handlers is logged and timed here; raising the event is not.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<ITemplateProductsData>.DataCacheEntryRequested {
            add {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.add_DataCacheEntryRequested";
                var args = new StringBuilder();
                // A null handler formats as an empty value in the interpolated string, so the log
                // line still appears.
                args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                var stopwatch = Stopwatch.StartNew();
                try {
                    // Combining with a null delegate leaves the list unchanged, so a null value is
                    // logged but has no other effect.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch(Exception ex) {
                    // The @ prefix asks the structured logger to capture the exception's
                    // properties; the bare throw then rethrows the same exception with its
                    // original stack trace.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
            remove {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.remove_DataCacheEntryRequested";
                var args = new StringBuilder();
                args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                var stopwatch = Stopwatch.StartNew();
                try {
                    // Removal matches by delegate equality, so removing a handler that was never
                    // added leaves the list unchanged without error.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch(Exception ex) {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Attached to the inner cache in the constructor; when the inner cache raises its event,
        /// this re-raises it with the same arguments to wrapper subscribers, and does nothing if
        /// none are attached.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs) {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// The argument is typed as object and cast once per interface, so a value missing any of
        /// the six interfaces makes construction fail with an InvalidCastException at the first
        /// cast it fails; the null checks run before those casts.
        /// </summary>
        internal CallLoggerForConcurrentTemplateProductsDataCache(object __value, ILogger logger) {
            ThrowIf.Argument.IsNull(__value, nameof(__value));
            ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentDataCache)__value;
            __item1 = (IConcurrentDataCache<ITemplateProductsData>)__value;
            __item2 = (IConcurrentDataCacheBase)__value;
            __item3 = (IConcurrentDataCacheInternal<ITemplateProductsData>)__value;
            __item4 = (IConcurrentDataCacheWithCreation<ITemplateProductsData>)__value;
            __item5 = (IConcurrentSimpleDataCache)__value;
            // The inner cache now holds a delegate to this wrapper, so the wrapper stays reachable
            // for as long as the inner cache keeps that handler.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }
        /// <summary>
        /// Explicit implementation for the non-generic interface, reached only through an
        /// IConcurrentDataCache reference; it uses the same method name in logs as the typed
        /// overload below, so the two calls cannot be told apart in the logs.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.GetCacheEntryOrNull";
            // The argument text is built on every call, whatever the log level, so each argument's
            // ToString runs even when debug output is off.
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            // The stopwatch starts after argument logging, so the elapsed time covers only the
            // forwarded call; if that call throws, no elapsed time is logged.
            var stopwatch = Stopwatch.StartNew();
            try {
                var result = __item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                // The result is passed as a structured property, so a null entry (no entry for the
                // id) shows up as a null return value rather than being skipped.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch(Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Public typed overload that callers normally reach; it forwards to the generic interface
        /// view and returns the entry typed for template-products data.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITemplateProductsData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.GetCacheEntryOrNull";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                var result = __item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch(Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Goes through the base-interface view; the result is only passed through and logged,
        /// never cached here.
        /// </summary>
        public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.ContainsDataEntry";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                var result = __item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch(Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Void members log a return line without a value, which still confirms the inner call
        /// completed and how long it took.
        /// </summary>
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id) {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.EnsureCacheEntryCreated";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                __item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Both arguments are formatted for the log before the call, and the entry returned by the
        /// inner cache is logged and passed back unchanged.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITemplateProductsData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.ITemplateProductsData dataCache) {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.PushData";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            args.Append($"Eldeza.ModelsRepository.DataCache.ITemplateProductsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                var result = __item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch(Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Forwards the entry and the new data as given; this wrapper does not check that the entry
        /// belongs to the inner cache.
        /// </summary>
        public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITemplateProductsData> entry, Eldeza.ModelsRepository.DataCache.ITemplateProductsData dataCache) {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.UpdateData";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITemplateProductsData> entry = {entry} ");
            args.Append($"Eldeza.ModelsRepository.DataCache.ITemplateProductsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                __item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// This overload and the one taking an InstanceId log under the same method name; only the
        /// argument text (entry versus id) shows which one ran.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITemplateProductsData> entry) {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.ClearData";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITemplateProductsData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                __item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Clears by id through the same internal view as the entry overload above.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id) {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.ClearData";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                __item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The handler is passed on unchanged, so its invocations are not logged individually; an
        /// exception thrown inside it reaches this catch only if the inner cache lets it escape.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, IDataCacheEntry<ITemplateProductsData>> handler, TCallContext callContext) {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.ForeachDataBasedOn";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            args.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITemplateProductsData>> handler = {handler} ");
            // Formatting typeof gives the full type name of TCallContext, since the argument's
            // declared type is only known per generic instantiation.
            args.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Forwards through the creation interface, the only view that declares this member; the
        /// elapsed time logged includes any entry creation done by the inner cache.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ITemplateProductsData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.GetOrAddDataCacheEntry";
            var args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            var stopwatch = Stopwatch.StartNew();
            try {
                var result = __item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch(Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// A property getter wrapped the same way; each read is logged and timed as a separate
        /// call.
        /// </summary>
        public System.Type DataId {
            get {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTemplateProductsDataCache.get_DataId";
                var args = new StringBuilder();
                // The argument builder stays empty because the getter takes no parameters, so the
                // call line logs an empty argument string.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                var stopwatch = Stopwatch.StartNew();
                try {
                    // Read through the base-interface view on every access; this wrapper keeps no
                    // copy of the value.
                    var result = __item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch(Exception ex) {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
    }
}
