/*
 * Wraps one cache object, passed in as a plain object, in a logging proxy that exposes the same
 * cache interfaces for family GUI descriptors. Each member follows one pattern: it builds an
 * argument string, writes a Debug "is called" entry, times the delegated call with a Stopwatch,
 * then writes a Debug "returns" entry, or writes a Warning and rethrows if the call fails. The
 * constructor casts the wrapped object once per interface and stores each view, and each member
 * calls through the view for the interface that declares it. The wrapped cache's
 * DataCacheEntryRequested event is re-raised to handlers subscribed on the proxy.
 */
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this proxy's bodies, so stepping into a
    /// member lands in the wrapped cache's code.
    /// </summary>
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    [global::System.Diagnostics.DebuggerStepThrough()]
    internal sealed class CallLoggerForConcurrentFamilyGuiDescriptorDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// Each __itemN field holds the same wrapped object, cast to a different interface, so that
        /// a member can call the implementation for the interface it comes from.
        /// </summary>
        readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        /// <summary>
        /// Private field-like event that holds the handlers subscribed through the proxy; the
        /// forwarding method below raises it.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit accessors log each subscribe and unsubscribe and then change the private event,
        /// not the wrapped cache's event.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>.DataCacheEntryRequested
        {
            add
            {
                // The add_ prefix follows the CLR naming for event accessors; the logged type name
                // is the wrapped implementation's, not this proxy's.
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.add_DataCacheEntryRequested";
                var arguments = new global::System.Text.StringBuilder();
                // Interpolating a delegate writes its ToString, which is the delegate type name,
                // and a null value writes an empty string. The string is built even when Debug
                // output is off.
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                // The Stopwatch starts after the "is called" entry and stops before the "returns"
                // entry, so neither log write counts toward the reported time.
                var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Inside the class this goes through the field-like event's own add accessor,
                    // not through this explicit accessor, so it does not recurse.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    startedAt.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, startedAt.ElapsedMilliseconds);
                }
                catch (global::System.Exception ex)
                {
                    // Failures are logged as Warning and rethrown with a bare throw, which keeps
                    // the original stack trace. The elapsed time is not logged on this path.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
            remove
            {
                // Removing a handler that was never added leaves the delegate list unchanged and
                // does not throw.
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.remove_DataCacheEntryRequested";
                var arguments = new global::System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    startedAt.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, startedAt.ElapsedMilliseconds);
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Subscribed to the wrapped cache in the constructor; it passes the same event-args
        /// instance on to the proxy's subscribers.
        /// </summary>
        void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional call does nothing while no handler is subscribed on the proxy,
            // so events raised before anyone subscribes are dropped.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor> __item1;
        readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor> __item3;
        readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor> __item4;
        readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives every entry this proxy writes; it is checked for null in the constructor.
        /// </summary>
        readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Takes object rather than a single interface because the wrapped value has to implement
        /// all six interfaces the proxy forwards to.
        /// </summary>
        internal CallLoggerForConcurrentFamilyGuiDescriptorDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // The null checks run before any cast, so a null argument fails with an argument error
            // instead of a null or cast error.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Explicit reference casts throw InvalidCastException if __value lacks any one of the
            // interfaces, so construction fails at once rather than at first use.
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache) __value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>) __value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase) __value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>) __value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>) __value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache) __value;
            // The subscription is added only after every cast has succeeded. Through this delegate
            // the wrapped cache keeps the proxy reachable for as long as the subscription stays.
            __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        /// <summary>
        /// Explicit implementation of the non-generic GetCacheEntryOrNull; it is reached only
        /// through an IConcurrentDataCache reference and returns the non-generic entry type.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.GetCacheEntryOrNull";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Calls through the non-generic view; a null result is logged and returned as is.
                var result = __item0.GetCacheEntryOrNull(instanceId);
                startedAt.Stop();
                // ElapsedMilliseconds is a whole-number count that is cut down, so a call lasting
                // 0.4 ms logs 0 and one lasting 2.9 ms logs 2.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, startedAt.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Public generic overload used through IConcurrentDataCache&lt;IFamilyGuiDescriptor&gt; or
        /// the class itself; its result may be null.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            // Uses the same logged name as the explicit overload, so log entries do not show which
            // of the two overloads ran.
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.GetCacheEntryOrNull";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item1.GetCacheEntryOrNull(instanceId);
                startedAt.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, startedAt.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Answered by the IConcurrentDataCacheBase view; the boolean result appears in the
        /// "returns" entry.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.ContainsDataEntry";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item2.ContainsDataEntry(instanceId);
                startedAt.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, startedAt.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Void members log only the elapsed time on return, with no ReturnValue.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.EnsureCacheEntryCreated";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                startedAt.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, startedAt.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Both arguments are appended in parameter order, each followed by a space, so the
        /// Arguments value reads "… id = X … dataCache = Y ".
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.PushData";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item3.PushData(id, dataCache);
                startedAt.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, startedAt.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The entry and the new data both appear in the Arguments value through their ToString.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor> entry, global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.UpdateData";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor> entry = {entry} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                startedAt.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, startedAt.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The overload that takes an entry; it logs under the same name as the InstanceId overload
        /// below, so only the argument text tells them apart.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor> entry)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.ClearData";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                startedAt.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, startedAt.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The overload that takes an InstanceId; it is routed to the same internal view as the
        /// entry overload.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.ClearData";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                startedAt.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, startedAt.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Generic pass-through: handler and callContext reach the wrapped cache unchanged, and
        /// TCallContext is passed on explicitly.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>> handler, TCallContext callContext)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.ForeachDataBasedOn";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor>> handler = {handler} ");
            // typeof(TCallContext) supplies the type name at run time, because a string literal
            // cannot name the generic argument; a null callContext interpolates as empty.
            arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The time covers everything the wrapped call does before returning, including any
                // handler calls it makes on this thread.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                startedAt.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, startedAt.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Served by the IConcurrentDataCacheWithCreation view; the returned entry is logged
        /// through its ToString.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IFamilyGuiDescriptor> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.GetOrAddDataCacheEntry";
            var arguments = new global::System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item4.GetOrAddDataCacheEntry(instanceId);
                startedAt.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, startedAt.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The property getter is wrapped the same way, under the CLR accessor name get_DataId.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyGuiDescriptorDataCache.get_DataId";
                var arguments = new global::System.Text.StringBuilder();
                // The getter takes no arguments, so Arguments is logged as an empty string.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                var startedAt = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var result = __item2.DataId;
                    startedAt.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, startedAt.ElapsedMilliseconds);
                    return result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
    }
}
