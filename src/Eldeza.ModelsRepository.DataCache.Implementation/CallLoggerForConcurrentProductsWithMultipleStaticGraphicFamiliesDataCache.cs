/*
 * Wraps one cache object behind its set of cache interfaces and forwards each call to it
 * unchanged, logging around the forward. The constructor casts the single wrapped object to each
 * interface and keeps the results in readonly fields, so every forward reaches the same instance
 * through the interface that declares the member. Each member builds an argument string, logs a
 * Debug "is called" entry and starts a stopwatch. It then calls the wrapped object and logs a
 * Debug "returns" entry with the elapsed milliseconds, or logs a Warning with the exception and
 * rethrows it. The DataCacheEntryRequested event is relayed: the proxy subscribes once to the
 * wrapped object's event and re-raises it to its own subscribers.
 */
using Eldeza.ModelsRepository.DataProvider;
using System;
using System.Collections.Immutable;
using System.Linq;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// DebuggerStepThrough tells the debugger to step through these forwarding bodies instead of
    /// into them, so stepping into a cache call does not stop in the logging code.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache : IConcurrentDataCacheInternal<IProductsWithMultipleStaticGraphicFamiliesData>, IConcurrentDataCacheWithCreation<IProductsWithMultipleStaticGraphicFamiliesData>, IConcurrentDataCache<IProductsWithMultipleStaticGraphicFamiliesData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
    {
        /// <summary>
        /// Both arguments must be non-null, and the guard calls throw before any field is set.
        /// __value must implement all six interfaces: each cast is a direct cast, so a missing
        /// interface throws InvalidCastException here instead of failing later at call time.
        /// </summary>
        internal CallLoggerForConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache(
            object __value,
            Prisarix.Common.Logging.ILogger logger)
        {
            global::Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Guard.ThrowIf.Argument.IsNull(logger, "logger");

            _logger = logger;
            // The same reference is stored once per interface, so each member can call through the
            // interface that declares it, including the explicitly implemented
            // GetCacheEntryOrNull.
            __item0 = (IConcurrentDataCache)__value;
            __item1 = (IConcurrentDataCache<IProductsWithMultipleStaticGraphicFamiliesData>)__value;
            __item2 = (IConcurrentDataCacheBase)__value;
            __item3 = (IConcurrentDataCacheInternal<IProductsWithMultipleStaticGraphicFamiliesData>)__value;
            __item4 = (IConcurrentDataCacheWithCreation<IProductsWithMultipleStaticGraphicFamiliesData>)__value;
            __item5 = (IConcurrentSimpleDataCache)__value;
            // This must follow the assignment of __item3, because that field is the reference
            // being subscribed to. From here on, the wrapped object's event calls this proxy's
            // handler, and the wrapped object keeps a reference to this proxy for as long as the
            // subscription stands.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        /// <summary>
        /// Holds the proxy's own subscribers. It is separate from the wrapped object's event, so
        /// adding or removing handlers here never changes the wrapped object's subscriber list.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        
        /// <summary>
        /// Explicit implementation, so subscribers reach it only through the
        /// IConcurrentDataCacheInternal interface. Both accessors log and then change only the
        /// private backing event.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductsWithMultipleStaticGraphicFamiliesData>.DataCacheEntryRequested
        {
            add
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.add_DataCacheEntryRequested";
                var arguments = new global::System.Text.StringBuilder();
                // C# interpolation writes nothing for a null value, so a null handler is logged as
                // "value = " with nothing after it. A non-null delegate prints its ToString, which
                // is the delegate type name.
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                // The stopwatch times only the forwarded operation, not the argument formatting or
                // the first log call. It is stopped only on the success path, so the Warning entry
                // carries no elapsed time.
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The backing event is field-like, so the compiler-generated add combines
                    // delegates atomically and concurrent subscriptions are not lost.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    // A bare throw rethrows the same exception object with its original stack
                    // trace, so the caller sees the same failure it would get from the wrapped
                    // object directly.
                    throw;
                }
            }
            // Mirrors add. Removing a handler that was never added leaves the subscriber list
            // unchanged, because delegate removal of an absent delegate has no effect.
            remove
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.remove_DataCacheEntryRequested";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
        }
        }
        
        /// <summary>
        /// Attached to the wrapped object's event in the constructor. It runs on whatever thread
        /// raises that event, and unlike the accessors it writes no log entries.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            // ?.Invoke reads the backing event once, so a concurrent removal cannot cause a
            // NullReferenceException, and with no subscribers nothing happens. Subscribers run in
            // order, and an exception from one stops the rest and propagates back into the wrapped
            // object's raise call.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// This explicit IConcurrentDataCache implementation returns the non-generic entry through
        /// __item0, while the public overload below returns the typed entry through __item1. Both
        /// log the same method name, so the log alone does not show which one ran.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.GetCacheEntryOrNull";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Whatever the wrapped object returns, null included, is logged in the
                    // "returns" entry and handed back unchanged.
                    var returnValue = __item0.GetCacheEntryOrNull(instanceId);
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
        }
        /// <summary>
        /// Typed counterpart of the explicit overload above. It is reached through the proxy class
        /// or the generic interface and calls through __item1.
        /// </summary>
        public IDataCacheEntry<IProductsWithMultipleStaticGraphicFamiliesData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.GetCacheEntryOrNull";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returnValue = __item1.GetCacheEntryOrNull(instanceId);
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
        }
        /// <summary>
        /// ContainsDataEntry and DataId both read through __item2, the IConcurrentDataCacheBase
        /// view of the wrapped object.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.ContainsDataEntry";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returnValue = __item2.ContainsDataEntry(instanceId);
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
        }
        /// <summary>
        /// Void members log "returns" without a value, and only after the wrapped call completes
        /// normally.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.EnsureCacheEntryCreated";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    
                    __item3.EnsureCacheEntryCreated(id);
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
        }
        /// <summary>
        /// PushData, UpdateData, both ClearData overloads and ForeachDataBasedOn forward through
        /// __item3, the internal-interface view. This one returns the wrapped object's entry
        /// exactly as received.
        /// </summary>
        public IDataCacheEntry<IProductsWithMultipleStaticGraphicFamiliesData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, IProductsWithMultipleStaticGraphicFamiliesData dataCache)
        {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.PushData";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
                // Each argument appends one "Type name = value " segment. The value comes from the
                // argument's ToString, so what the log shows for dataCache depends on that type.
                arguments.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData {nameof(dataCache)} = {dataCache} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returnValue = __item3.PushData(id, dataCache);
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
        }
        /// <summary>
        /// Both arguments pass through untouched. The proxy checks neither for null nor against
        /// each other, so any such check is left to the wrapped object.
        /// </summary>
        public void UpdateData(IDataCacheEntry<IProductsWithMultipleStaticGraphicFamiliesData> entry, IProductsWithMultipleStaticGraphicFamiliesData dataCache)
        {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.UpdateData";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData> {nameof(entry)} = {entry} ");
                arguments.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData {nameof(dataCache)} = {dataCache} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    
                    __item3.UpdateData(entry, dataCache);
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        /// <summary>
        /// Logged as ClearData, the same as the InstanceId overload below. The argument segment's
        /// type name is what tells the two apart in log output.
        /// </summary>
        public void ClearData(IDataCacheEntry<IProductsWithMultipleStaticGraphicFamiliesData> entry)
        {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.ClearData";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData> {nameof(entry)} = {entry} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    
                    __item3.ClearData(entry);
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
        }
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.ClearData";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    
                    __item3.ClearData(id);
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
        }
        /// <summary>
        /// The handler is passed straight through, so the wrapped object calls it directly and
        /// those calls are not logged. If an exception from the handler escapes the wrapped call,
        /// it is logged once here as a ForeachDataBasedOn Warning and rethrown.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IProductsWithMultipleStaticGraphicFamiliesData>> handler, TCallContext callContext)
        {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.ForeachDataBasedOn";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
                arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithMultipleStaticGraphicFamiliesData>> {nameof(handler)} = {handler} ");
                // typeof(TCallContext) names the type argument at the call site, not the runtime
                // type of callContext. For example, TCallContext = object with a string context
                // logs "System.Object callContext = text".
                arguments.Append($"{typeof(TCallContext).ToString()} {nameof(callContext)} = {callContext} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    
                    __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        /// <summary>
        /// This is the only member that calls through __item4, the creation-interface view.
        /// </summary>
        public IDataCacheEntry<IProductsWithMultipleStaticGraphicFamiliesData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.GetOrAddDataCacheEntry";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
        }
        /// <summary>
        /// The getter is wrapped like the methods. It is logged under get_DataId, the name C# gives
        /// a property getter, with an empty argument string because it has no parameters.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleStaticGraphicFamiliesDataCache.get_DataId";
                var arguments = new global::System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returnValue = __item2.DataId;
                
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopWatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// These are six views of the single object given to the constructor. Each is set once
        /// there and never reassigned.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<IProductsWithMultipleStaticGraphicFamiliesData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<IProductsWithMultipleStaticGraphicFamiliesData> __item3;
        private readonly IConcurrentDataCacheWithCreation<IProductsWithMultipleStaticGraphicFamiliesData> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives every entry this proxy writes: Debug for calls and returns, Warning for
        /// exceptions.
        /// </summary>
        private readonly Prisarix.Common.Logging.ILogger _logger;
    }
}
