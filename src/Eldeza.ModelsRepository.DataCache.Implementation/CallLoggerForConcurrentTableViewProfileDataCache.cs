/*
 * Wraps one cache object for table view profiles and logs every call made through six cache
 * interfaces. The constructor casts the object to each interface and keeps it in one field per
 * interface. Each member writes a debug entry with its arguments, forwards the call to the
 * matching field, then logs the result and elapsed time. If the inner call throws, the member logs
 * a warning and rethrows the same exception. The entry-requested event is relayed from the inner
 * cache to handlers attached here, so the constructor must run its subscription before any of them
 * can be notified.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Each of these five attributes pairs the same factory type with one interface this class
    /// implements. The class is sealed, internal and marked to be stepped through by the debugger.
    /// IConcurrentSimpleDataCache is implemented but has no attribute of its own.
    /// </summary>
    [Eldeza.Interceptors.InterceptorProxyClass(typeof(Eldeza.ModelsRepository.DataCache.Implementation.CallLoggerForConcurrentTableViewProfileDataCacheFactory), typeof(Eldeza.ModelsRepository.DataCache.IConcurrentDataCache))]
    [Eldeza.Interceptors.InterceptorProxyClass(typeof(Eldeza.ModelsRepository.DataCache.Implementation.CallLoggerForConcurrentTableViewProfileDataCacheFactory), typeof(Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.TableView.TableViewProfile>))]
    [Eldeza.Interceptors.InterceptorProxyClass(typeof(Eldeza.ModelsRepository.DataCache.Implementation.CallLoggerForConcurrentTableViewProfileDataCacheFactory), typeof(Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase))]
    [Eldeza.Interceptors.InterceptorProxyClass(typeof(Eldeza.ModelsRepository.DataCache.Implementation.CallLoggerForConcurrentTableViewProfileDataCacheFactory), typeof(Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.TableView.TableViewProfile>))]
    [Eldeza.Interceptors.InterceptorProxyClass(typeof(Eldeza.ModelsRepository.DataCache.Implementation.CallLoggerForConcurrentTableViewProfileDataCacheFactory), typeof(Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.TableView.TableViewProfile>))]
    [System.Diagnostics.DebuggerStepThrough]
    internal sealed class CallLoggerForConcurrentTableViewProfileDataCache  : Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.TableView.TableViewProfile>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.TableView.TableViewProfile>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.TableView.TableViewProfile>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        // Holds the wrapped object seen as the non-generic IConcurrentDataCache. It is used only
        // by the explicit GetCacheEntryOrNull that returns the untyped entry.
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        // The same wrapped object as the generic cache, used by the public GetCacheEntryOrNull
        // that returns the typed entry.
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.TableView.TableViewProfile> __item1;
        // The same object as IConcurrentDataCacheBase, used by ContainsDataEntry and the DataId
        // getter.
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        // The same object as the internal interface. It serves the data-changing calls and the
        // enumeration, and it is the source of the entry-requested event.
        private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.TableView.TableViewProfile> __item3;
        // The same object as the creating cache, used only by GetOrAddDataCacheEntry.
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.TableView.TableViewProfile> __item4;
        // The same object as IConcurrentSimpleDataCache. None of the members here call through it.
        private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        // Receives every call, return and exception entry. The constructor requires it to be
        // non-null, so members use it without checks.
        private readonly Prisarix.Common.Logging.ILogger _logger;
        // Private backing event holding the handlers attached through the wrapper. Only the relay
        // method below raises it.
        private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        // Explicit event implementation that logs each attach and detach. It keeps handlers on
        // this wrapper's own backing event rather than on the inner cache.
        event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.TableView.TableViewProfile>.DataCacheEntryRequested
        {
            add
            {
                // Fixed name for log entries. It uses the wrapped class name, not this wrapper's
                // name.
                const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.add_DataCacheEntryRequested";
                // Builds the argument text by interpolation, which calls ToString on each value. A
                // null value adds nothing after the equals sign.
                var Arguments = new System.Text.StringBuilder();
                Arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                // Logged before timing starts, so the cost of building and writing this entry is
                // not counted in the elapsed time.
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
                // The stopwatch is stopped only on success. A failing call therefore logs no
                // elapsed time, only the warning.
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Adds the handler to the local backing event. The inner cache's own
                    // subscriber list stays unchanged.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    // ElapsedMilliseconds counts whole milliseconds. A call lasting 0.7 ms logs 0.
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception Exception)
                {
                    // The exception object itself is passed to the logger, not just its message.
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                    // A bare rethrow keeps the original stack trace, so callers see the inner
                    // failure as if the wrapper were not there.
                    throw;
                }
            }
            remove
            {
                const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.remove_DataCacheEntryRequested";
                var Arguments = new System.Text.StringBuilder();
                Arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the backing event unchanged,
                    // as usual for C# delegates.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception Exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                    throw;
                }
            }
        }
        // Handler attached to the inner cache in the constructor. It passes the same event
        // arguments on to every handler attached to this wrapper. Relaying is not logged.
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional check skips the call when no handler is attached, so inner
            // events with no listeners here do nothing.
            this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        // Takes the wrapped object as a plain object and casts it once per interface. An object
        // missing any of the six interfaces causes an InvalidCastException before the logger is
        // used.
        internal CallLoggerForConcurrentTableViewProfileDataCache( object __value, Prisarix.Common.Logging.ILogger logger ) {
            // Both arguments are checked for null before anything is stored.
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            // All six fields refer to one instance, so any state the cache keeps is shared across
            // every interface view.
            this.__item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            this.__item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.TableView.TableViewProfile>)__value;
            this.__item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            this.__item3 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.TableView.TableViewProfile>)__value;
            this.__item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.TableView.TableViewProfile>)__value;
            this.__item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // This subscription lets handlers attached here hear the inner cache's requests. The
            // subscription is made before the wrapper is returned, so the relay is in place from
            // the first call.
            this.__item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }
        // Explicit implementation for callers holding the non-generic interface. It returns the
        // untyped entry type and shares its log name with the public overload, so the log does not
        // tell the two apart.
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.GetCacheEntryOrNull";
            var Arguments = new System.Text.StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The returned value may be null, as the name implies. It is logged and passed
                // back unchanged.
                var ReturnValue = __item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, stopwatch.ElapsedMilliseconds);
                return ReturnValue;
            }
            catch (System.Exception Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        // Typed lookup through __item1. Callers holding the class or the generic interface get the
        // typed entry without a cast.
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.GetCacheEntryOrNull";
            var Arguments = new System.Text.StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwards the call through the generic view of the same object used by the
                // explicit overload above.
                var ReturnValue = __item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, stopwatch.ElapsedMilliseconds);
                return ReturnValue;
            }
            catch (System.Exception Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        // Answers through the base interface view.
        public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.ContainsDataEntry";
            var Arguments = new System.Text.StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The boolean result is logged as is, so a miss shows up as False in the debug
                // entry.
                var ReturnValue = __item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, stopwatch.ElapsedMilliseconds);
                return ReturnValue;
            }
            catch (System.Exception Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        // Void call forwarded through the internal interface. The log records only that it
        // returned and how long it took.
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.EnsureCacheEntryCreated";
            var Arguments = new System.Text.StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any entry creation, and any event the inner cache raises while doing it, happens
                // inside this timed section.
                __item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        // Stores profile data for an id through the internal interface and returns the entry the
        // inner cache reports.
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.TableView.TableViewProfile dataCache)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.PushData";
            var Arguments = new System.Text.StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // The whole profile is rendered with ToString, so the log shows whatever that method
            // produces for the profile.
            Arguments.Append($"Eldeza.TableView.TableViewProfile dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The entry is logged and returned exactly as the inner cache gives it back.
                var ReturnValue = __item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, stopwatch.ElapsedMilliseconds);
                return ReturnValue;
            }
            catch (System.Exception Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        // Replaces the data on an existing entry. The entry and the new profile go to the inner
        // cache in the same order they were received.
        public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile> entry, Eldeza.TableView.TableViewProfile dataCache)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.UpdateData";
            var Arguments = new System.Text.StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile> entry = {entry} ");
            Arguments.Append($"Eldeza.TableView.TableViewProfile dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarded through the internal interface, like the other data-changing calls.
                __item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        // Clears data through an entry reference. It shares its log name with the id-based
        // overload below.
        public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile> entry)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.ClearData";
            var Arguments = new System.Text.StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any exception from the inner cache is logged once here and rethrown.
                __item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        // Id-based overload. In the log it can be told apart from the entry-based one only by its
        // argument text.
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.ClearData";
            var Arguments = new System.Text.StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwards the id unchanged to the internal interface.
                __item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        // Generic pass-through: the handler and the caller's context value reach the inner cache
        // unchanged, with the same type argument.
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile>> handler, TCallContext callContext)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.ForeachDataBasedOn";
            var Arguments = new System.Text.StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            // A delegate's ToString gives its type name, so the log shows the handler's type
            // rather than its target method.
            Arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile>> handler = {handler} ");
            // The parameter's type is not fixed in this method, so typeof supplies the label at
            // run time; for example, an int context logs "System.Int32 callContext = 5".
            Arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Handler calls made by the inner cache happen inside this timed section, so the
                // logged time includes the time spent running the handlers.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        // Only member that uses the creating-cache view. The inner cache decides whether to return
        // an existing entry or add a new one.
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.TableView.TableViewProfile> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.GetOrAddDataCacheEntry";
            var Arguments = new System.Text.StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any entry-requested event the inner cache raises during creation passes through
                // the relay before this call returns.
                var ReturnValue = __item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, stopwatch.ElapsedMilliseconds);
                return ReturnValue;
            }
            catch (System.Exception Exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        // Property getter logged like a method, under the name get_DataId.
        public System.Type DataId
        {
            get
            {
                const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTableViewProfileDataCache.get_DataId";
                var Arguments = new System.Text.StringBuilder();
                // No arguments are appended, so the argument part of this entry is empty.
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Read through the base interface view and returned without change.
                    var ReturnValue = __item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, ReturnValue, stopwatch.ElapsedMilliseconds);
                    return ReturnValue;
                }
                catch (System.Exception Exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                    throw;
                }
            }
        }
    }
}
