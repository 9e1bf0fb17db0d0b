/*
 * Wraps one concurrent data cache object in a logging proxy that exposes the same six cache
 * interfaces. Each member logs its call and arguments at Debug level and starts a Stopwatch. It
 * then forwards to the wrapped object through the interface-typed field for that member, and logs
 * the result and elapsed milliseconds. If the forwarded call throws, it logs a Warning with the
 * exception and rethrows it. The event is relayed: the constructor subscribes the proxy to the
 * wrapped cache's event once, and handlers added through the proxy are kept in a private event
 * that the relay raises.
 */
using System;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Linq;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;


namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this class's members, so stepping into a
    /// cache call skips the logging wrapper code.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    sealed class CallLoggerForConcurrentProductsWithIfcMappingProfileDataCache :
        IConcurrentDataCacheInternal<IProductsWithIfcMappingProfileData>,
        IConcurrentDataCacheWithCreation<IProductsWithIfcMappingProfileData>,
        IConcurrentDataCache<IProductsWithIfcMappingProfileData>,
        IConcurrentDataCacheBase,
        IConcurrentSimpleDataCache,
        IConcurrentDataCache
    {
        /// <summary>
        /// Each member appends its own name to this prefix to build the logged method name, so the
        /// trailing dot is required; the property getter and event accessors use the runtime
        /// accessor names "get_", "add_" and "remove_" in the same way.
        /// </summary>
        private const string TargetName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithIfcMappingProfileDataCache.";

        /// <summary>
        /// The six fields below all refer to the single constructor argument, each cast to one
        /// interface; every member forwards through the field whose interface declares it.
        /// </summary>
        private readonly IConcurrentDataCache _untypedCache;
        private readonly IConcurrentDataCache<IProductsWithIfcMappingProfileData> _typedCache;
        private readonly IConcurrentDataCacheBase _baseCache;
        private readonly IConcurrentDataCacheInternal<IProductsWithIfcMappingProfileData> _internalCache;
        private readonly IConcurrentDataCacheWithCreation<IProductsWithIfcMappingProfileData> _creationCache;
        private readonly IConcurrentSimpleDataCache _simpleCache;
        /// <summary>
        /// Receives every entry, return and exception log line; it is set once in the constructor
        /// and never replaced.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Holds only the handlers added through this proxy's explicit event; the wrapped cache
        /// never sees them directly, and only OnDataCacheEntryRequested raises it.
        /// </summary>
        private event InitializeDataCacheEventHandler _dataCacheEntryRequested;

        /// <summary>
        /// The argument must implement all six interfaces, or one of the casts below throws
        /// InvalidCastException and no proxy is returned.
        /// </summary>
        internal CallLoggerForConcurrentProductsWithIfcMappingProfileDataCache(object __value, ILogger logger)
        {
            // Casting null to an interface succeeds, so without these checks every field would be
            // null and the subscription below would throw NullReferenceException instead of a
            // clear argument error.
            Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            _untypedCache = (IConcurrentDataCache)__value;
            _typedCache = (IConcurrentDataCache<IProductsWithIfcMappingProfileData>)__value;
            _baseCache = (IConcurrentDataCacheBase)__value;
            _internalCache = (IConcurrentDataCacheInternal<IProductsWithIfcMappingProfileData>)__value;
            _creationCache = (IConcurrentDataCacheWithCreation<IProductsWithIfcMappingProfileData>)__value;
            _simpleCache = (IConcurrentSimpleDataCache)__value;
            // This subscription runs after every field is assigned and happens exactly once. From
            // here on the wrapped cache holds a reference to this proxy, and each time it raises
            // its event the proxy relays it to its own subscribers.
            _internalCache.DataCacheEntryRequested += OnDataCacheEntryRequested;
        }

        /// <summary>
        /// The accessors log and time the change like the other members, but they edit the private
        /// event rather than the wrapped cache's event. Handlers added here therefore run only
        /// through the relay in OnDataCacheEntryRequested.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductsWithIfcMappingProfileData>.DataCacheEntryRequested
        {
            add
            {
                string methodName = TargetName + "add_DataCacheEntryRequested";
                var arguments = new StringBuilder();
                // The delegate is interpolated through its ToString, which prints its type name
                // rather than its target; a null value interpolates as an empty string.
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Combining with a null handler leaves the invocation list unchanged, so a
                    // null value is accepted without error.
                    _dataCacheEntryRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
            remove
            {
                string methodName = TargetName + "remove_DataCacheEntryRequested";
                var arguments = new StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the invocation list unchanged
                    // and does not throw.
                    _dataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Relay target for the wrapped cache's event. The null-conditional call reads the delegate
        /// once, so a handler removed concurrently cannot cause a null reference between the check
        /// and the call. With no subscribers, nothing happens. An exception from a handler is not
        /// logged here; it propagates to whatever raised the wrapped event.
        /// </summary>
        private void OnDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            _dataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// The untyped explicit implementation logs under the same "GetCacheEntryOrNull" name as
        /// the typed overload, so the log lines alone cannot tell the two apart. The result,
        /// including null, is passed back unchanged.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
        {
            string methodName = TargetName + "GetCacheEntryOrNull";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            // Named placeholders keep the method name and argument text as separate structured
            // properties rather than one merged string.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // The stopwatch starts after the entry log line, so the elapsed time covers only the
            // forwarded call.
            var stopwatch = Stopwatch.StartNew();
            try
            {
                IDataCacheEntry result = _untypedCache.GetCacheEntryOrNull(instanceId);
                // Stopping before the return log keeps logging cost out of the measurement.
                // ElapsedMilliseconds truncates to whole milliseconds, so a call taking 0.7 ms
                // logs as 0.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                // The @ operator asks the logger to record the exception as structured data. The
                // bare throw rethrows it with its original stack trace. No elapsed time is logged
                // on this path.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Typed public overload; it forwards through the generic cache view and returns the typed
        /// entry or null exactly as received.
        /// </summary>
        public IDataCacheEntry<IProductsWithIfcMappingProfileData> GetCacheEntryOrNull(InstanceId instanceId)
        {
            string methodName = TargetName + "GetCacheEntryOrNull";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                IDataCacheEntry<IProductsWithIfcMappingProfileData> result = _typedCache.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Goes through the base view; the boolean result is logged before it is returned.
        /// </summary>
        public bool ContainsDataEntry(InstanceId instanceId)
        {
            string methodName = TargetName + "ContainsDataEntry";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                bool result = _baseCache.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards to the internal view; there is no return value, so only the elapsed time is
        /// logged on success.
        /// </summary>
        public void EnsureCacheEntryCreated(InstanceId id)
        {
            string methodName = TargetName + "EnsureCacheEntryCreated";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _internalCache.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Both arguments are appended in order, each followed by a space, so the logged text
        /// reads, for example, "...InstanceId id = X ...dataCache = Y ".
        /// </summary>
        public IDataCacheEntry<IProductsWithIfcMappingProfileData> PushData(InstanceId id, IProductsWithIfcMappingProfileData dataCache)
        {
            string methodName = TargetName + "PushData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithIfcMappingProfileData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                IDataCacheEntry<IProductsWithIfcMappingProfileData> result = _internalCache.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The entry and the new data are logged through their ToString results, then forwarded
        /// unchanged to the internal view.
        /// </summary>
        public void UpdateData(IDataCacheEntry<IProductsWithIfcMappingProfileData> entry, IProductsWithIfcMappingProfileData dataCache)
        {
            string methodName = TargetName + "UpdateData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithIfcMappingProfileData> entry = {entry} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithIfcMappingProfileData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _internalCache.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// This overload and the InstanceId overload below both log as "ClearData"; only the
        /// argument text shows which one ran.
        /// </summary>
        public void ClearData(IDataCacheEntry<IProductsWithIfcMappingProfileData> entry)
        {
            string methodName = TargetName + "ClearData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithIfcMappingProfileData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _internalCache.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Clears by identifier instead of by entry and uses the same logging, timing and rethrow
        /// path.
        /// </summary>
        public void ClearData(InstanceId id)
        {
            string methodName = TargetName + "ClearData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _internalCache.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The handler is called by the wrapped cache, so an exception it throws travels back
        /// through this method and is logged as this method throwing.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IProductsWithIfcMappingProfileData>> handler, TCallContext callContext)
        {
            string methodName = TargetName + "ForeachDataBasedOn";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithIfcMappingProfileData>> handler = {handler} ");
            // typeof gives the closed runtime type. For example, with an int context of 5 this
            // appends "System.Int32 callContext = 5 ".
            arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                _internalCache.ForeachDataBasedOn(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards to the creation view; the returned entry is logged and passed back as received.
        /// </summary>
        public IDataCacheEntry<IProductsWithIfcMappingProfileData> GetOrAddDataCacheEntry(InstanceId instanceId)
        {
            string methodName = TargetName + "GetOrAddDataCacheEntry";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                IDataCacheEntry<IProductsWithIfcMappingProfileData> result = _creationCache.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Read-only property, wrapped with the same logging as the methods.
        /// </summary>
        public Type DataId
        {
            get
            {
                string methodName = TargetName + "get_DataId";
                // A getter has no arguments, so an empty string fills the Arguments placeholder
                // and the entry line keeps the same template as the methods.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, string.Empty);
                var stopwatch = Stopwatch.StartNew();
                try
                {
                    Type result = _baseCache.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
