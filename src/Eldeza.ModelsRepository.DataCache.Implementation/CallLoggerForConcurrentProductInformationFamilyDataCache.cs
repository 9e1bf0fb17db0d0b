/*
 * Logs every call made on a product-information concurrent data cache and forwards the call
 * unchanged to the wrapped cache object. The constructor casts one object to six interface views.
 * Each member calls through the view that declares it, writing a Debug line with its arguments
 * before the call and another with the result and elapsed milliseconds after it. A thrown
 * exception is logged as a Warning and rethrown with its original stack trace. The wrapped cache's
 * DataCacheEntryRequested event is relayed through a private event, so handlers added on the
 * wrapper run when the wrapped cache raises it.
 */
#nullable enable

using System;
using System.Diagnostics;
using System.Text;
using Eldeza.EventBroker;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using System.Linq;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// [DebuggerStepThrough] makes the debugger step over these wrapper bodies, so stepping into a
    /// cache call lands in the wrapped implementation. The event and the non-generic
    /// GetCacheEntryOrNull are implemented explicitly, so they are reachable only through their
    /// interface types; every other member is public.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass()]
    internal sealed class CallLoggerForConcurrentProductInformationFamilyDataCache: global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// __item0 to __item5 all hold the same constructor argument, each typed as one interface.
        /// A member forwards through the field whose interface declares it: the non-generic lookup
        /// uses __item0 and the generic lookup uses __item1. ContainsDataEntry and DataId use
        /// __item2, the create, push, update, clear and foreach calls use __item3, and
        /// GetOrAddDataCacheEntry uses __item4.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives a Debug line on entry and on normal exit of each forwarded member, and a
        /// Warning when the forwarded call throws.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Holds the handlers added through the wrapper's explicit DataCacheEntryRequested event.
        /// It is raised only by the relay method, which the constructor attaches to the wrapped
        /// cache's event.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Adding or removing a handler here changes only the private event, not the wrapped
        /// cache's event. The wrapper attaches only the relay from the constructor to the wrapped
        /// cache, and subscribers here still receive the wrapped cache's raises through that relay.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation>.DataCacheEntryRequested
        {
            add
            {
                // The logged name is that of the wrapped cache's accessor, not of this wrapper
                // class, so log lines read as calls on
                // ConcurrentProductInformationFamilyDataCache.
                string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.add_DataCacheEntryRequested";
                StringBuilder __arguments = new StringBuilder();
                // The argument text is built on every call before the logger is invoked. A
                // delegate has no ToString override, so {value} prints its type name, here
                // Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler,
                // rather than the target method.
                __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = ");
                __arguments.Append($"{value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
                // Started after the entry log so the measured time covers only the forwarded step.
                global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Combining with a handler already present adds it again, so it runs twice per
                    // raise; a null value leaves the invocation list unchanged.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += (value);
                    stopwatch.Stop();
                    // Elapsed time is logged only on success; in the catch the stopwatch is left
                    // running and no time is written.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // logging never swallows or replaces a failure.
                    throw;
                }
                return;
            }
            remove
            {
                // Mirrors the add accessor; only the method name and the -= operator differ.
                string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.remove_DataCacheEntryRequested";
                StringBuilder __arguments = new StringBuilder();
                __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = ");
                __arguments.Append($"{value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
                global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removes the last matching occurrence from the invocation list; removing a
                    // handler that was never added, or null, leaves the list unchanged.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= (value);
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                    throw;
                }
                return;
            }
        }
        /// <summary>
        /// Relay attached to the wrapped cache's event: it passes the same eventArgs to the
        /// wrapper's own subscribers without logging. The ?. reads the delegate once, so with no
        /// subscribers it does nothing, and a concurrent removal cannot cause a
        /// NullReferenceException between the check and the call.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
            return;
        }

        /// <summary>
        /// Takes the wrapped cache as object, so its types are checked only at run time. The guard
        /// calls check both arguments for null first, and then each explicit cast throws
        /// InvalidCastException unless the object implements all six interfaces.
        /// </summary>
        internal CallLoggerForConcurrentProductInformationFamilyDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache) __value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation>) __value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase) __value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation>) __value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation>) __value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache) __value;
            // Subscribing only after every cast has succeeded means a failed cast leaves no
            // handler on the wrapped cache. From here on, the wrapped cache's event holds a
            // delegate to this wrapper, so its raises reach handlers added through the explicit
            // event above.
            __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
            return;
        }
        /// <summary>
        /// Non-generic lookup forwarded through __item0 and returning the untyped entry. It logs
        /// the same method name and argument text as the public generic overload below, so the two
        /// are told apart in the log only by the returned value.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.GetCacheEntryOrNull";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = ");
            __arguments.Append($"{instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Calling through __item0 dispatches to the wrapped object's IConcurrentDataCache
                // mapping, which can be a different method from its public generic
                // GetCacheEntryOrNull.
                var __result = __item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Typed lookup through __item1; the return type allows null, and a null result is logged
        /// and returned as is.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.GetCacheEntryOrNull";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = ");
            __arguments.Append($"{instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Existence check through __item2; the bool result appears in the exit log line.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.ContainsDataEntry";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = ");
            __arguments.Append($"{instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Forwards through __item3; having no result, its exit line logs only the elapsed time.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.EnsureCacheEntryCreated";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = ");
            __arguments.Append($"{id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                return ;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// The argument text embeds both the id and the data object's ToString output, and the
        /// returned entry is logged as ReturnValue; the data object itself is passed on unchanged.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation dataCache)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.PushData";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = ");
            __arguments.Append($"{id} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.Specification.IProductInformation dataCache = ");
            __arguments.Append($"{dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// UpdateData and both ClearData overloads forward through __item3 and log only the elapsed
        /// time on exit.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation> entry, global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation dataCache)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.UpdateData";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Specification.IProductInformation> entry = ");
            __arguments.Append($"{entry} ");
            __arguments.Append($"Eldeza.ModelsRepository.BasicData.Specification.IProductInformation dataCache = ");
            __arguments.Append($"{dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                return ;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Both ClearData overloads log the same method name; the argument prefix, entry versus
        /// InstanceId id, shows which one ran.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation> entry)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.ClearData";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Specification.IProductInformation> entry = ");
            __arguments.Append($"{entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                return ;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Clears by id rather than by entry object, passing the id unchanged to the wrapped cache.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.ClearData";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = ");
            __arguments.Append($"{id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                return ;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// The handler and callContext are passed on unchanged, so calls the wrapped cache makes to
        /// the handler are not logged by this wrapper. A handler exception that escapes the wrapped
        /// call is logged here as a Warning and rethrown.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation>> handler, TCallContext callContext)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.ForeachDataBasedOn";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = ");
            __arguments.Append($"{instanceId} ");
            __arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Specification.IProductInformation>> handler = ");
            __arguments.Append($"{handler} ");
            // The parameter's type is a type argument, so typeof supplies its name at run time:
            // with TCallContext as int and callContext 5, this and the next line append
            // System.Int32 callContext = 5 followed by a space.
            __arguments.Append($"{typeof(TCallContext)} callContext = ");
            __arguments.Append($"{callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                return ;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Get-or-add through __item4; the exit line logs the entry the wrapped cache returns.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Specification.IProductInformation> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.GetOrAddDataCacheEntry";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = ");
            __arguments.Append($"{instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
            global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Getter forwarded through __item2; nothing is appended to the argument builder, so the
        /// entry line logs an empty Arguments value.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                string methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInformationFamilyDataCache.get_DataId";
                StringBuilder __arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, __arguments.ToString());
                global::System.Diagnostics.Stopwatch stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Each read of DataId through the wrapper writes two Debug lines, even though
                    // it is a property.
                    var __result = __item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopwatch.ElapsedMilliseconds);
                    return __result;
                }
                catch (Exception __ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                    throw;
                }
            }
        }
    }
 }
