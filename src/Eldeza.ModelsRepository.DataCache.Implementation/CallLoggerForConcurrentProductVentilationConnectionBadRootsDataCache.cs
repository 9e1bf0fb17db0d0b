/*
 * Wraps one cache object in a logging proxy and forwards every member of six cache interfaces to
 * it. The constructor casts the same object to each interface and keeps one field per interface.
 * Each member then forwards to the field whose interface declares it. Every forwarded call follows
 * the same pattern: a Debug line with the arguments, the call timed by a stopwatch, then a Debug
 * line with the elapsed milliseconds (and the return value when there is one). A Warning line is
 * written and the exception rethrown on failure. The one event is relayed: the proxy subscribes a
 * private handler to the inner cache's event and re-raises it to handlers registered on the proxy.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation {
    /// <summary>
    /// The debugger does not stop inside these forwarding members when stepping, so a step lands in
    /// the caller or the wrapped cache rather than in the logging code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductVentilationConnectionBadRootsDataCache : IConcurrentDataCacheInternal<IProductVentilationConnectionBadRootData>, IConcurrentDataCacheWithCreation<IProductVentilationConnectionBadRootData>, IConcurrentDataCache<IProductVentilationConnectionBadRootData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache {
        /// <summary>
        /// All six fields hold the same object passed to the constructor. Each is typed to one
        /// interface, so each forwarding member calls the implementation that its own interface
        /// declares, including explicit ones.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<IProductVentilationConnectionBadRootData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<IProductVentilationConnectionBadRootData> __item3;
        private readonly IConcurrentDataCacheWithCreation<IProductVentilationConnectionBadRootData> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives every line this proxy writes: Debug for calls and returns, Warning for
        /// exceptions.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Handlers registered on the proxy are stored here, not on the wrapped cache. The wrapped
        /// cache reaches them only through the relay method below, which it holds as its own
        /// subscriber.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit implementation, so adding or removing a handler is logged and timed like a
        /// method call.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductVentilationConnectionBadRootData>.DataCacheEntryRequested {
            add {
                String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.add_DataCacheEntryRequested";
                StringBuilder args = new StringBuilder();
                // Interpolating the delegate calls its ToString, so the log shows the delegate's
                // type rather than the target method.
                args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try {
                    // Only the proxy's private list changes. The relay stays subscribed on the
                    // wrapped cache no matter how many handlers are added here.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                } catch (Exception ex) {
                    // A bare throw rethrows the same exception with its original stack trace after
                    // the warning is logged.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
            remove {
                String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.remove_DataCacheEntryRequested";
                StringBuilder args = new StringBuilder();
                args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try {
                    // Removing a handler that was never added leaves the list unchanged, per
                    // normal delegate removal.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                } catch (Exception ex) {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Called by the wrapped cache when it raises its event. The null-conditional call does
        /// nothing when no handler is registered on the proxy. Otherwise the same eventArgs object
        /// goes to every handler in order.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs) {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// The null checks run before any cast. Each cast throws InvalidCastException if __value
        /// lacks one of the six interfaces, so the object must implement all of them.
        /// </summary>
        internal CallLoggerForConcurrentProductVentilationConnectionBadRootsDataCache(object __value, ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentDataCache)__value;
            this.__item1 = (IConcurrentDataCache<IProductVentilationConnectionBadRootData>)__value;
            this.__item2 = (IConcurrentDataCacheBase)__value;
            this.__item3 = (IConcurrentDataCacheInternal<IProductVentilationConnectionBadRootData>)__value;
            this.__item4 = (IConcurrentDataCacheWithCreation<IProductVentilationConnectionBadRootData>)__value;
            this.__item5 = (IConcurrentSimpleDataCache)__value;
            // This subscription makes the wrapped cache hold a reference to this proxy, which is
            // how its event reaches handlers registered on the proxy.
            this.__item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        /// <summary>
        /// Non-generic lookup through the base interface. It logs under the same method name as the
        /// generic overload below, so only the return value's text tells the two apart in logs.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId) {
            String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.GetCacheEntryOrNull";
            StringBuilder args = new StringBuilder();
            // The argument string is built before the Debug call, whatever level the logger is set
            // to.
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            // The stopwatch starts after the "is called" line, so the logged time covers the
            // forwarded call and not the logging.
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                var result = this.__item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                // Stopped before this log call, so the elapsed value excludes formatting the
                // result. A null result is passed to the logger as is.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            } catch (Exception ex) {
                // Elapsed time is not logged on failure, only the exception, which is destructured
                // via the @ prefix.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Public generic lookup, forwarded through the generic interface field.
        /// </summary>
        public IDataCacheEntry<IProductVentilationConnectionBadRootData> GetCacheEntryOrNull(InstanceId instanceId) {
            String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.GetCacheEntryOrNull";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                var result = this.__item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            } catch (Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through the base interface field; the Boolean result appears in the return log
        /// line.
        /// </summary>
        public Boolean ContainsDataEntry(InstanceId instanceId) {
            String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.ContainsDataEntry";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                var result = this.__item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            } catch (Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// No return value, so the success line carries only the method name and elapsed
        /// milliseconds.
        /// </summary>
        public void EnsureCacheEntryCreated(InstanceId id) {
            String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.EnsureCacheEntryCreated";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                this.__item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            } catch (Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Both arguments are logged by their ToString text. For example, a call with some id and
        /// data writes one Debug line holding both values, then the returned entry and elapsed
        /// time.
        /// </summary>
        public IDataCacheEntry<IProductVentilationConnectionBadRootData> PushData(InstanceId id, IProductVentilationConnectionBadRootData dataCache) {
            String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.PushData";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            args.Append($"Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationConnectionBadRootData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                // Forwarded through the internal interface field, which also carries the update,
                // clear and iteration members below.
                var result = this.__item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            } catch (Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The old entry and the new data both appear in the call log, and the success log has no
        /// return value.
        /// </summary>
        public void UpdateData(IDataCacheEntry<IProductVentilationConnectionBadRootData> entry, IProductVentilationConnectionBadRootData dataCache) {
            String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.UpdateData";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationConnectionBadRootData> entry = {entry} ");
            args.Append($"Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationConnectionBadRootData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                this.__item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            } catch (Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Both ClearData overloads log the same method name. The argument text (an entry or an
        /// InstanceId) is what distinguishes them.
        /// </summary>
        public void ClearData(IDataCacheEntry<IProductVentilationConnectionBadRootData> entry) {
            String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.ClearData";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationConnectionBadRootData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                this.__item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            } catch (Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Clear by identifier rather than by entry; otherwise logged and forwarded the same way as
        /// the overload above.
        /// </summary>
        public void ClearData(InstanceId id) {
            String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.ClearData";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                this.__item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            } catch (Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The handler runs inside the forwarded call. The logged time therefore includes every
        /// handler invocation, and an exception thrown by the handler is logged as thrown by this
        /// method before it propagates.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IProductVentilationConnectionBadRootData>> handler, TCallContext callContext) {
            String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.ForeachDataBasedOn";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            args.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationConnectionBadRootData>> handler = {handler} ");
            // typeof(TCallContext) prints the concrete type argument chosen by the caller, since
            // the parameter's static type is generic.
            args.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                this.__item3.ForeachDataBasedOn(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            } catch (Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through the creation interface field; the returned entry, whether found or
        /// added, is logged.
        /// </summary>
        public IDataCacheEntry<IProductVentilationConnectionBadRootData> GetOrAddDataCacheEntry(InstanceId instanceId) {
            String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.GetOrAddDataCacheEntry";
            StringBuilder args = new StringBuilder();
            args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try {
                var result = this.__item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            } catch (Exception ex) {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Property getter, logged as get_DataId with an empty argument string because it takes no
        /// parameters.
        /// </summary>
        public Type DataId {
            get {
                String methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationConnectionBadRootsDataCache.get_DataId";
                StringBuilder args = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, args.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();
                try {
                    // Read from the base interface field, so every read of DataId produces two
                    // Debug lines.
                    var result = this.__item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                } catch (Exception ex) {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
    }
}
