/*
 * Two logging proxies wrap a properties-order data cache and its controller, and every member they
 * expose follows one pattern. A member builds a method name, logs its arguments at debug level,
 * starts a stopwatch and forwards the call to the wrapped object. It then logs the result and
 * elapsed milliseconds, or logs the exception as a warning and rethrows it. The cache proxy casts
 * one wrapped object to six cache interfaces and passes each member to the field for the interface
 * that declares it. It also relays the wrapped cache's entry-requested event to its own
 * subscribers. Assembly-level Logger attributes name both proxy types.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
#region Logger initialization
[assembly: Logger(
    typeof(Eldeza.ModelsRepository.DataCache.Implementation.CallLoggerForConcurrentPropertiesOrderDataCache)
    )]
#endregion

#region Logger initialization
[assembly: Logger(
    typeof(Eldeza.ModelsRepository.DataCache.Implementation.CallLoggerForConcurrentPropertiesOrderDataController)
    )]
#endregion

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    using System;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using Eldeza.Interceptors;
    using Eldeza.ModelsRepository.Families;
    using Eldeza.ModelsRepository.Products;
    using Prisarix.Common;

    /// <summary>
    /// Stands in front of one cache object and exposes the same six interfaces, so callers can use
    /// it wherever they would use the wrapped cache. It adds logging and timing but leaves
    /// arguments and results unchanged.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentPropertiesOrderDataCache :
        IConcurrentDataCacheInternal<IPropertiesOrderData>,
        IConcurrentDataCacheWithCreation<IPropertiesOrderData>,
        IConcurrentDataCache<IPropertiesOrderData>,
        IConcurrentDataCacheBase,
        IConcurrentSimpleDataCache,
        IConcurrentDataCache
    {
        /// <summary>
        /// Prefix for every logged method name, ending in a dot, so a PushData call is logged as
        /// "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentPropertiesOrderDataCache.PushData".
        /// The prefix names the wrapped implementation rather than this proxy.
        /// </summary>
        private const string TypeName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentPropertiesOrderDataCache.";

        /// <summary>
        /// All six interface fields hold the same wrapped object, each typed as one interface, so
        /// every member can forward without casting at call time.
        /// </summary>
        private readonly IConcurrentDataCache _dataCache;
        private readonly IConcurrentDataCache<IPropertiesOrderData> _typedDataCache;
        private readonly IConcurrentDataCacheBase _dataCacheBase;
        private readonly IConcurrentDataCacheInternal<IPropertiesOrderData> _internalDataCache;
        private readonly IConcurrentDataCacheWithCreation<IPropertiesOrderData> _creatingDataCache;
        private readonly IConcurrentSimpleDataCache _simpleDataCache;
        private readonly ILogger _logger;

        /// <summary>
        /// Handlers added through the proxy are kept here, apart from the wrapped cache's own event
        /// list. They are reached only through OnDataCacheEntryRequested.
        /// </summary>
        private event InitializeDataCacheEventHandler _dataCacheEntryRequested;

        internal CallLoggerForConcurrentPropertiesOrderDataCache(object __value, ILogger logger)
        {
            // The null checks run before any cast, so a null wrapped object fails here with an
            // argument error rather than later.
            Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            // Each cast throws InvalidCastException if the wrapped object lacks that interface, so
            // the constructor only completes for objects that implement all six.
            _dataCache = (IConcurrentDataCache)__value;
            _typedDataCache = (IConcurrentDataCache<IPropertiesOrderData>)__value;
            _dataCacheBase = (IConcurrentDataCacheBase)__value;
            _internalDataCache = (IConcurrentDataCacheInternal<IPropertiesOrderData>)__value;
            _creatingDataCache = (IConcurrentDataCacheWithCreation<IPropertiesOrderData>)__value;
            _simpleDataCache = (IConcurrentSimpleDataCache)__value;
            // Subscribes the proxy to the wrapped cache's event, so entry requests raised inside
            // the wrapped cache reach handlers registered on the proxy. From here on, the wrapped
            // cache holds a reference to this proxy.
            _internalDataCache.DataCacheEntryRequested += new InitializeDataCacheEventHandler(OnDataCacheEntryRequested);
        }

        /// <summary>
        /// Explicit implementation, so add and remove are reachable only through
        /// IConcurrentDataCacheInternal. They change the proxy's private handler list, not the
        /// wrapped cache's.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IPropertiesOrderData>.DataCacheEntryRequested
        {
            add
            {
                string methodName = TypeName + "add_DataCacheEntryRequested";
                // The handler is formatted into the text with its ToString, and a null handler
                // formats as empty text.
                LogCall(methodName, $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    // Adding null leaves the handler list as it was, and the call is still logged
                    // as a normal return.
                    _dataCacheEntryRequested += value;
                    LogReturn(methodName, stopwatch);
                }
                catch (Exception exception)
                {
                    LogFailure(methodName, exception);
                    throw;
                }
            }
            remove
            {
                string methodName = TypeName + "remove_DataCacheEntryRequested";
                LogCall(methodName, $"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    _dataCacheEntryRequested -= value;
                    LogReturn(methodName, stopwatch);
                }
                catch (Exception exception)
                {
                    LogFailure(methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Read through the base interface and logged as a call like any method, so each read
        /// writes two debug entries.
        /// </summary>
        public Type DataId
        {
            get
            {
                string methodName = TypeName + "get_DataId";
                LogCall(methodName, string.Empty);
                Stopwatch stopwatch = Stopwatch.StartNew();
                try
                {
                    Type result = _dataCacheBase.DataId;
                    LogReturn(methodName, result, stopwatch);
                    return result;
                }
                catch (Exception exception)
                {
                    LogFailure(methodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Explicit untyped overload reached only through IConcurrentDataCache. It logs the same
        /// name as the typed overload below, so the log does not show which of the two was called.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
        {
            string methodName = TypeName + "GetCacheEntryOrNull";
            LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // A null entry is not treated as a failure; it is logged as the return value and
                // returned unchanged.
                IDataCacheEntry result = _dataCache.GetCacheEntryOrNull(instanceId);
                LogReturn(methodName, result, stopwatch);
                return result;
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Public typed overload, forwarded to the generic interface field, which returns
        /// IDataCacheEntry&lt;IPropertiesOrderData&gt;.
        /// </summary>
        public IDataCacheEntry<IPropertiesOrderData> GetCacheEntryOrNull(InstanceId instanceId)
        {
            string methodName = TypeName + "GetCacheEntryOrNull";
            LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                IDataCacheEntry<IPropertiesOrderData> result = _typedDataCache.GetCacheEntryOrNull(instanceId);
                LogReturn(methodName, result, stopwatch);
                return result;
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwarded through the base interface; both true and false results are logged as normal
        /// returns.
        /// </summary>
        public bool ContainsDataEntry(InstanceId instanceId)
        {
            string methodName = TypeName + "ContainsDataEntry";
            LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                bool result = _dataCacheBase.ContainsDataEntry(instanceId);
                LogReturn(methodName, result, stopwatch);
                return result;
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Members without a result use the overload of LogReturn that records only the elapsed
        /// time.
        /// </summary>
        public void EnsureCacheEntryCreated(InstanceId id)
        {
            string methodName = TypeName + "EnsureCacheEntryCreated";
            LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The internal interface carries the entry-creation and data-changing members, so
                // EnsureCacheEntryCreated, PushData, UpdateData, both ClearData overloads and
                // ForeachDataBasedOn all go through this field.
                _internalDataCache.EnsureCacheEntryCreated(id);
                LogReturn(methodName, stopwatch);
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        public IDataCacheEntry<IPropertiesOrderData> PushData(InstanceId id, IPropertiesOrderData dataCache)
        {
            string methodName = TypeName + "PushData";
            // Both arguments are joined into one text, each with its type name. The space inside
            // the id braces does not change the formatted value.
            LogCall(methodName,
                $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id } " +
                $"Eldeza.ModelsRepository.DataCache.IPropertiesOrderData dataCache = {dataCache} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The entry returned by the wrapped cache is passed back as is, after being logged
                // with its ToString.
                IDataCacheEntry<IPropertiesOrderData> result = _internalDataCache.PushData(id, dataCache);
                LogReturn(methodName, result, stopwatch);
                return result;
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        public void UpdateData(IDataCacheEntry<IPropertiesOrderData> entry, IPropertiesOrderData dataCache)
        {
            string methodName = TypeName + "UpdateData";
            // The entry and the new data are both formatted with ToString before the call, so the
            // log shows their state before the update.
            LogCall(methodName,
                $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IPropertiesOrderData> entry = {entry} " +
                $"Eldeza.ModelsRepository.DataCache.IPropertiesOrderData dataCache = {dataCache} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                _internalDataCache.UpdateData(entry, dataCache);
                LogReturn(methodName, stopwatch);
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// This overload and the one taking an InstanceId log the same method name; only the
        /// argument text tells them apart.
        /// </summary>
        public void ClearData(IDataCacheEntry<IPropertiesOrderData> entry)
        {
            string methodName = TypeName + "ClearData";
            LogCall(methodName, $"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IPropertiesOrderData> entry = {entry} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                _internalDataCache.ClearData(entry);
                LogReturn(methodName, stopwatch);
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        public void ClearData(InstanceId id)
        {
            string methodName = TypeName + "ClearData";
            LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                _internalDataCache.ClearData(id);
                LogReturn(methodName, stopwatch);
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Generic over the call context, so a caller's state reaches the handler without a
        /// closure. The proxy passes handler and context through unchanged.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<IPropertiesOrderData>> handler, TCallContext callContext)
        {
            string methodName = TypeName + "ForeachDataBasedOn";
            LogCall(methodName,
                $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} " +
                $"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IPropertiesOrderData>> handler = {handler} " +
                $"{typeof(TCallContext)} callContext = {callContext} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The stopwatch wraps the whole forwarded call, so time the wrapped cache spends
                // in the handler during this call counts in the logged elapsed time.
                _internalDataCache.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                LogReturn(methodName, stopwatch);
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        public IDataCacheEntry<IPropertiesOrderData> GetOrAddDataCacheEntry(InstanceId instanceId)
        {
            string methodName = TypeName + "GetOrAddDataCacheEntry";
            LogCall(methodName, $"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // Creation goes through the creating interface. Whether an entry was found or
                // newly added is not visible in the log, only the returned entry.
                IDataCacheEntry<IPropertiesOrderData> result = _creatingDataCache.GetOrAddDataCacheEntry(instanceId);
                LogReturn(methodName, result, stopwatch);
                return result;
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Relays the wrapped cache's event arguments to the proxy's subscribers without logging.
        /// With no subscribers the null-conditional call does nothing.
        /// </summary>
        private void OnDataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            _dataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// Arguments come in as one preformatted string and fill a single template placeholder;
        /// only the method name is a separate structured value.
        /// </summary>
        private void LogCall(string methodName, string arguments)
        {
            LoggerExtensions.Debug<string, string>(_logger, "{MethodName} is called {Arguments}", methodName, arguments);
        }

        /// <summary>
        /// Stops the stopwatch before reading it. The time is logged in whole milliseconds, so a
        /// call of 0.4 ms shows as 0.
        /// </summary>
        private void LogReturn(string methodName, Stopwatch stopwatch)
        {
            stopwatch.Stop();
            LoggerExtensions.Debug<string, long>(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Generic so the result goes to the logger as a typed structured value instead of a string
        /// built in advance.
        /// </summary>
        private void LogReturn<TResult>(string methodName, TResult result, Stopwatch stopwatch)
        {
            stopwatch.Stop();
            LoggerExtensions.Debug<string, TResult, long>(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Logged as a warning with the exception as a destructured property. No elapsed time is
        /// recorded on this path, and the caller's catch block rethrows afterwards.
        /// </summary>
        private void LogFailure(string methodName, Exception exception)
        {
            LoggerExtensions.Warning<string, Exception>(_logger, "{MethodName} throws {@Exception}", methodName, exception);
        }
    }

    /// <summary>
    /// Logging proxy for the controller, with the same pattern as the cache proxy but over one
    /// interface, so it needs no casts.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentPropertiesOrderDataController : IConcurrentPropertiesOrderDataController
    {
        private const string TypeName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentPropertiesOrderDataController.";

        /// <summary>
        /// The single wrapped controller that every member of this proxy forwards to.
        /// </summary>
        private readonly IConcurrentPropertiesOrderDataController _controller;
        private readonly ILogger _logger;

        internal CallLoggerForConcurrentPropertiesOrderDataController(IConcurrentPropertiesOrderDataController __value, ILogger logger)
        {
            // Both constructor arguments are checked for null before being stored.
            Guard.ThrowIf.Argument.IsNull<IConcurrentPropertiesOrderDataController>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            _logger = logger;
            _controller = __value;
        }

        public void SynchronizeCacheForProducts(Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<ModelId> productIds)
        {
            string methodName = TypeName + "SynchronizeCacheForProducts";
            // The product set is not formatted; a fixed text stands in for it, so the log never
            // shows which products were passed.
            LogCall(methodName, "Prisarix.Collections.WriteProtected.ReadOnly.Set.ReadOnlySet<Eldeza.ModelsRepository.DataProvider.ModelId> productIds = RefLike type without ToString() method ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The set is handed to the wrapped controller unchanged.
                _controller.SynchronizeCacheForProducts(productIds);
                LogReturn(methodName, stopwatch);
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// MaybeNullWhen(false) repeats the interface contract: orderEntry may be null whenever the
        /// method returns false.
        /// </summary>
        public bool TryGetOrAdd(IReadOnlyFamilyComposition familyComposition, [MaybeNullWhen(false)] out IDataCacheEntry<IPropertiesOrderData> orderEntry)
        {
            string methodName = TypeName + "TryGetOrAdd";
            LogCall(methodName, $"Eldeza.ModelsRepository.Products.IReadOnlyFamilyComposition familyComposition = {familyComposition} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                // The wrapped call assigns the out parameter directly. Only the boolean is logged,
                // never the entry it produces.
                bool result = _controller.TryGetOrAdd(familyComposition, out orderEntry);
                LogReturn(methodName, result, stopwatch);
                return result;
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Unlike TryGetOrAdd, this returns the entry itself, so the entry's ToString appears in
        /// the return log.
        /// </summary>
        public IDataCacheEntry<IPropertiesOrderData> GetOrAdd(IReadOnlyFamily family)
        {
            string methodName = TypeName + "GetOrAdd";
            LogCall(methodName, $"Eldeza.ModelsRepository.Families.IReadOnlyFamily family = {family} ");
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {
                IDataCacheEntry<IPropertiesOrderData> result = _controller.GetOrAdd(family);
                LogReturn(methodName, result, stopwatch);
                return result;
            }
            catch (Exception exception)
            {
                LogFailure(methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The helpers below match the cache proxy's helpers and use the same message templates, so
        /// entries from both proxies can be filtered the same way.
        /// </summary>
        private void LogCall(string methodName, string arguments)
        {
            LoggerExtensions.Debug<string, string>(_logger, "{MethodName} is called {Arguments}", methodName, arguments);
        }

        /// <summary>
        /// Stopping before reading keeps the logged time fixed at the moment the forwarded call
        /// returned.
        /// </summary>
        private void LogReturn(string methodName, Stopwatch stopwatch)
        {
            stopwatch.Stop();
            LoggerExtensions.Debug<string, long>(_logger, "{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }

        /// <summary>
        /// The result goes to the logger as a typed structured value; for TryGetOrAdd this is the
        /// boolean.
        /// </summary>
        private void LogReturn<TResult>(string methodName, TResult result, Stopwatch stopwatch)
        {
            stopwatch.Stop();
            LoggerExtensions.Debug<string, TResult, long>(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
        }

        /// <summary>
        /// Exceptions are logged here at warning level, and each caller then rethrows with throw so
        /// the original stack trace is kept.
        /// </summary>
        private void LogFailure(string methodName, Exception exception)
        {
            LoggerExtensions.Warning<string, Exception>(_logger, "{MethodName} throws {@Exception}", methodName, exception);
        }
    }
}
