/*
 * Wraps a single cache of specification element content and forwards each call of its cache
 * interfaces to it, writing a debug log entry before and after the call with the argument text,
 * the returned value and the elapsed milliseconds. The wrapped object arrives as a plain object
 * and is cast once in the constructor to each interface view the proxy forwards to, so every view
 * field refers to that same instance. An exception from a forwarded call is logged as a warning
 * and then rethrown unchanged, so callers see the same failure they would see without the proxy.
 * The wrapped cache's DataCacheEntryRequested event is relayed: the constructor subscribes a
 * private forwarder to it, and handlers added through this proxy receive whatever arguments the
 * wrapped cache raises.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Stepping in a debugger passes over these forwarding bodies instead of stopping in each
    /// logging wrapper; the interceptor attribute marks the class as a proxy over the cache whose
    /// interfaces it lists.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentSpecificationElementContentDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent>,
global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent>
    {
        /// <summary>
        /// These view fields all hold the one object passed to the constructor, each cast to a
        /// different interface, so a call is forwarded through whichever view declares that member.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives every entry this proxy writes: a debug entry on entry and normal return, a
        /// warning on failure.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Holds the handlers subscribed through this proxy; it is null while nobody is subscribed,
        /// which is why the forwarder invokes it with a null check.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// Subscribing through the proxy does not touch the wrapped cache's event; the handler
        /// joins the proxy's own list, which the constructor's forwarder feeds.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent>.DataCacheEntryRequested
        {
            add
            {
                // The logged method name is the wrapped cache's accessor name, not the proxy's, so
                // log entries read as calls on the cache itself.
                const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.add_DataCacheEntryRequested";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                // A null handler interpolates as empty text; a non-null delegate prints its type
                // name, since delegates keep the default ToString.
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                // Timing starts after the first log entry, so the reported milliseconds cover only
                // the subscription and not the logging before it.
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Delegate combination keeps duplicates: adding the same handler twice makes
                    // it run twice per raised event.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    watch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
                }
                catch (System.Exception exception)
                {
                    // The exception is passed as a destructured log property, and the bare throw
                    // keeps its original stack trace; no elapsed time is logged on this path.
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
            remove
            {
                const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.remove_DataCacheEntryRequested";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removal drops the last matching occurrence of the handler; removing one that
                    // was never added leaves the list as it was and does not throw.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    watch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
                }
                catch (System.Exception exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Relays each event raised by the wrapped cache to the proxy's subscribers with the same
        /// event arguments; this path writes no log entries.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            // With no subscribers the backing field is null and the call does nothing.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// Takes the cache as an untyped object and the logger to write to; both must be non-null.
        /// </summary>
        internal CallLoggerForConcurrentSpecificationElementContentDataCache(
            object? __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both guards run before any cast, so a null cache fails with an argument error
            // instead of a cast or null reference error.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Each explicit cast throws InvalidCastException if the object lacks that interface,
            // so construction fails before the event subscription below is made.
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // Subscribing last means a failed cast leaves nothing attached to the wrapped cache;
            // once attached, the wrapped cache keeps a reference to this proxy through the
            // delegate.
            __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }

        /// <summary>
        /// Explicit implementation of the non-generic view, reached only through that interface
        /// type; it forwards through the non-generic field and returns the untyped entry.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry? global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            // Shares its logged name with the generic overload, so the two are told apart in the
            // log only by context, not by the name.
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.GetCacheEntryOrNull";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry? returnValue = __item0.GetCacheEntryOrNull(instanceId);
                watch.Stop();
                // A null result, meaning no entry for the id, is passed to the logger as a null
                // ReturnValue property.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, watch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Public generic lookup forwarding through the typed view; returns the typed entry or null
        /// exactly as the wrapped cache does.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.GetCacheEntryOrNull";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent>? returnValue = __item1.GetCacheEntryOrNull(instanceId);
                watch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, watch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards the membership check through the base view and logs the true or false result
        /// with the elapsed time.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.ContainsDataEntry";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                bool returnValue = __item2.ContainsDataEntry(instanceId);
                watch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, watch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards through the internal view; nothing is returned, so only the elapsed time is
        /// logged on success.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.EnsureCacheEntryCreated";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                watch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The content may be null; it is logged as empty text after the id, so the argument text
        /// reads as id = value followed by dataCache = and nothing.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent? dataCache)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.PushData";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // The label omits the nullable mark of the parameter type; only the interpolated value
            // changes with the call.
            arguments.Append($"Eldeza.ModelsRepository.DataCache.ISpecificationElementContent dataCache = {dataCache} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Returns the entry the wrapped cache produced for the pushed data, logging that
                // entry before handing it back unchanged.
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent> returnValue = __item3.PushData(id, dataCache);
                watch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, watch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards the entry and the new content, possibly null, to the wrapped cache; the entry's
        /// own text is logged, so its ToString decides what appears.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent> entry, global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent? dataCache)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.UpdateData";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ISpecificationElementContent> entry = {entry} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.ISpecificationElementContent dataCache = {dataCache} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                watch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The overload taking an entry and the one taking an id both log the same method name; the
        /// argument text shows which one ran.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent> entry)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.ClearData";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ISpecificationElementContent> entry = {entry} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                watch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Clears by id through the same internal view as the entry overload.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.ClearData";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                watch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The handler is called by the wrapped cache, not by the proxy, so its individual calls
        /// are not logged; only the whole iteration is timed.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent>> handler, TCallContext callContext)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.ForeachDataBasedOn";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ISpecificationElementContent>> handler = {handler} ");
            // This prints the generic type argument, not the runtime type of the value: a string
            // passed as object is labelled System.Object.
            arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // If the handler throws and the exception leaves the wrapped call, it is logged
                // here as a warning for this method and rethrown.
                __item3.ForeachDataBasedOn(instanceId, handler, callContext);
                watch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards through the creation view, the only member using it; the returned entry is
        /// never null by the declared type and is logged before being returned.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.GetOrAddDataCacheEntry";
            System.Text.StringBuilder arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ISpecificationElementContent> returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
                watch.Stop();
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, watch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards the property read through the base view; each read is logged like a method
        /// call, under the getter's name.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationElementContentDataCache.get_DataId";
                System.Text.StringBuilder arguments = new System.Text.StringBuilder();
                // A getter has no arguments, so the first entry is written with an empty Arguments
                // value.
                global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", MethodName, arguments.ToString());
                System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    System.Type returnValue = __item2.DataId;
                    watch.Stop();
                    global::Prisarix.Common.Logging.LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, watch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (System.Exception exception)
                {
                    global::Prisarix.Common.Logging.LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }
    }
}
