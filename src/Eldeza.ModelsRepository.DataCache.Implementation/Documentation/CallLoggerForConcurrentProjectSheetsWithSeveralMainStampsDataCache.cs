/*
 * Wraps a concurrent data cache for ProjectSheetsWithSeveralMainStampsData and logs every call
 * made through it, while passing the call unchanged to one cached object. The constructor casts
 * that one object to each cache interface and subscribes to its DataCacheEntryRequested event.
 * Each member then follows the same pattern: it writes a Debug entry with its arguments, starts a
 * stopwatch, and calls the inner object through one of those typed references. On success it
 * writes a Debug exit line with the result and elapsed time, and on failure it writes a Warning
 * and rethrows. The inner object's entry-request event is re-raised to handlers attached to this
 * wrapper.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    using System;
    using System.Runtime.CompilerServices;
    using Prisarix.Common;
    using Prisarix.Common.Logging;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.ModelsRepository.DataProvider;
    using Eldeza.ModelsRepository.DataCache.Documentation;
    using Eldeza.ModelsRepository.DataCache;
    using Eldeza.ModelsRepository.DataCache.Implementation;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members, so stepping from a caller
    /// goes straight into the inner cache's code.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProjectSheetsWithSeveralMainStampsDataCache :
        global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData>,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData>,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData>,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,
        global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// The __item fields all hold the same inner instance, each typed as a different interface.
        /// Each member calls through the field whose interface declares it, so explicitly
        /// implemented members on the inner object resolve to the matching interface's version.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives the Debug entry and exit lines and the Warning lines for exceptions from every
        /// member below.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Handlers attached through the explicit event accessors are stored here, on the wrapper,
        /// and not on the inner cache. They run only when the inner cache raises its own event and
        /// the forwarding method passes it on.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// Implemented explicitly, so subscribing requires a reference typed as the internal
        /// interface. The add and remove accessors log and time the subscription itself.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData>.DataCacheEntryRequested
        {
            add
            {
                // The logged name is this fixed text and not this class's own name, so log filters
                // keyed on it match the wrapper's calls.
                string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.add_DataCacheEntryRequested";
                StringBuilder Arguments = new StringBuilder();
                // A null handler is written as an empty value, e.g.
                // "...InitializeDataCacheEventHandler? value = " followed by a space.
                Arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
                // ElapsedMilliseconds is a whole number of milliseconds, so a 0.7 ms call is
                // logged as 0 ms.
                var watch = Stopwatch.StartNew();
                try
                {
                    // Combining delegates with += on a field-like event makes a new invocation
                    // list. Adding null leaves the list as it was.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    watch.Stop();
                    // The elapsed time is logged only on success. The failure path logs just the
                    // exception.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    // The @ in {@Exception} asks a structured logger to capture the exception as
                    // an object rather than only its text.
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    // A bare throw rethrows the same exception with its original stack trace, so
                    // callers see the inner cache's failure unchanged.
                    throw;
                }
            }
            remove
            {
                // Unsubscribing is logged under its own remove_ name, so adds and removes can be
                // told apart in the log.
                string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.remove_DataCacheEntryRequested";
                StringBuilder Arguments = new StringBuilder();
                Arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
                var watch = Stopwatch.StartNew();
                try
                {
                    // Removes the last matching occurrence of the handler from the wrapper's list.
                    // Removing a handler that was never added does nothing and does not throw.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    watch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }

        /// <summary>
        /// Forwarding method attached to the inner cache's event in the constructor. The inner
        /// cache's event-args object is passed straight to this wrapper's subscribers, so any
        /// changes they make to it are visible to the inner cache.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional call makes the forwarded event a no-op while no handler is
            // attached to the wrapper.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// __value is typed as object, so its interfaces are checked only at runtime by the casts
        /// below.
        /// </summary>
        internal CallLoggerForConcurrentProjectSheetsWithSeveralMainStampsDataCache(object __value, ILogger logger)
        {
            // Both guards run before any cast or assignment, so a null argument fails before the
            // wrapper subscribes to anything.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Each explicit cast throws InvalidCastException if __value lacks that interface, so
            // the wrapper can only be built around an object that implements all six of them.
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // After this line the inner cache holds a reference to the wrapper through this
            // handler.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        /// <summary>
        /// Explicit implementation of the non-generic interface, which returns the untyped
        /// IDataCacheEntry. It calls the inner object through __item0 so the non-generic member is
        /// the one reached.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            // Both GetCacheEntryOrNull overloads log the same method name, so the log does not
            // show which overload was called.
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.GetCacheEntryOrNull";
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var watch = Stopwatch.StartNew();
            try
            {
                // A missing entry, which the method name suggests is returned as null, is still
                // passed through the success path and logged as the return value.
                var result = __item0.GetCacheEntryOrNull(instanceId);
                watch.Stop();
                // The result is passed to the logger as an object, so its logged form depends on
                // the entry's formatting.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, watch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                // Only exceptions thrown by the inner call reach this handler. Exceptions from
                // logging the entry line are thrown before the try block.
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The public, strongly typed overload, reached through __item1 as IConcurrentDataCache of
        /// ProjectSheetsWithSeveralMainStampsData.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.GetCacheEntryOrNull";
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var watch = Stopwatch.StartNew();
            try
            {
                // Goes through the generic interface reference, so the inner object's typed
                // implementation answers even if it also defines the non-generic one separately.
                var result = __item1.GetCacheEntryOrNull(instanceId);
                watch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, watch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Answers through __item2, the base interface, and logs the boolean result before
        /// returning it.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.ContainsDataEntry";
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var watch = Stopwatch.StartNew();
            try
            {
                // The inner result is returned unchanged, so false means whatever the inner cache
                // means by it.
                var result = __item2.ContainsDataEntry(instanceId);
                watch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, watch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Returns nothing, so the exit line records only elapsed time. Whether an entry was
        /// actually created is not visible in the log.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.EnsureCacheEntryCreated";
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var watch = Stopwatch.StartNew();
            try
            {
                // Routed through the internal interface reference __item3, like the other
                // data-changing members below.
                __item3.EnsureCacheEntryCreated(id);
                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Logs both the id and the pushed data, then returns the entry the inner cache produced
        /// for them.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData dataCache)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.PushData";
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // The data object is formatted with its ToString. A null dataCache appears as an empty
            // value after "dataCache = ".
            Arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var watch = Stopwatch.StartNew();
            try
            {
                // The returned entry is logged before it is handed back, so the Debug line shows
                // the entry as it was right after the push.
                var result = __item3.PushData(id, dataCache);
                watch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, watch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The entry is formatted into the argument text before the update, so the logged entry
        /// shows its state from before UpdateData ran.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData> entry, global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData dataCache)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.UpdateData";
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData> entry = {entry} ");
            Arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var watch = Stopwatch.StartNew();
            try
            {
                // Any validation of the entry or data is left to the inner cache. The wrapper
                // neither checks nor changes either argument.
                __item3.UpdateData(entry, dataCache);
                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// One of two ClearData overloads. This one takes an existing entry, and both are logged
        /// under the same name.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData> entry)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.ClearData";
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var watch = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Takes an instance id instead of an entry. The argument text, "InstanceId id = ...", is
        /// how log readers can tell the two ClearData overloads apart.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.ClearData";
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var watch = Stopwatch.StartNew();
            try
            {
                // Routed through the same internal interface reference as the entry-based
                // overload.
                __item3.ClearData(id);
                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Generic over the caller's context type. The handler and context are passed through
        /// unchanged, so the wrapper adds no logging per entry visited.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData>> handler, TCallContext callContext)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.ForeachDataBasedOn";
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            Arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData>> handler = {handler} ");
            // typeof(TCallContext) is formatted as the full type name, e.g. System.String for a
            // string context, followed by the context's own text.
            Arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var watch = Stopwatch.StartNew();
            try
            {
                // The whole pass over entries is timed as one call. An exception from the handler
                // is logged here as a ForeachDataBasedOn failure if the inner cache lets it
                // escape.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                watch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, watch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The only member routed through __item4, the interface with creation. Its log line shows
        /// the entry returned, whether it was found or created.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetsWithSeveralMainStampsData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.GetOrAddDataCacheEntry";
            StringBuilder Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var watch = Stopwatch.StartNew();
            try
            {
                // Any locking that makes get-or-add atomic happens inside the inner cache. The
                // wrapper adds none, and its logging wraps the whole call.
                var result = __item4.GetOrAddDataCacheEntry(instanceId);
                watch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, watch.ElapsedMilliseconds);

                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Read-only property, logged and timed like a method under the get_DataId name.
        /// </summary>
        public Type DataId
        {
            get
            {
                string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetsWithSeveralMainStampsDataCache.get_DataId";
                StringBuilder Arguments = new StringBuilder();
                // With no arguments the builder is empty, so the entry line ends in an empty
                // Arguments value.
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
                var watch = Stopwatch.StartNew();
                try
                {
                    // Read through the base interface reference, the same one used by
                    // ContainsDataEntry.
                    var result = __item2.DataId;
                    watch.Stop();
                    // The returned Type is logged with its default formatting, which is its full
                    // name.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, result, watch.ElapsedMilliseconds);

                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, exception);
                    throw;
                }
            }
        }
    }
}
