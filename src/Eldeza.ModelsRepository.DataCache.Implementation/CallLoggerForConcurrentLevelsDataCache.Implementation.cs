/*
 * Wraps one cache object behind six cache interfaces and logs every call made through them. Each
 * member logs its name and argument text at debug level, times only the forwarded call with a
 * Stopwatch, then logs the return value (if any) and the elapsed milliseconds. If the forwarded
 * call throws, the member logs a warning with the exception and rethrows it unchanged. The
 * constructor casts the single wrapped object to each interface once, so every member reaches the
 * same instance through the interface that declares it. The DataCacheEntryRequested event is the
 * wrapper's only state of its own: its subscribers are kept locally, and a handler hooked onto the
 * inner cache's event re-raises each inner notification to them.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using Eldeza.ModelsRepository.DataProvider;
    using Prisarix.Common.Logging;
    /// <summary>
    /// The wrapper adds logging only; results, side effects and exceptions come from the wrapped
    /// object. DebuggerStepThroughAttribute makes the debugger step over these method bodies
    /// instead of into them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute, Eldeza.Interceptors.InterceptorProxyClassAttribute] internal sealed class CallLoggerForConcurrentLevelsDataCache : IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ILevelsData>, IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ILevelsData>, IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ILevelsData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache {
        /// <summary>
        /// All six fields refer to the same object passed to the constructor, each typed as a
        /// different interface. A member must forward through the field whose interface declares
        /// that member, or the call will not compile.
        /// </summary>
        readonly IConcurrentDataCache __item0;
        readonly IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ILevelsData> __item1;
        readonly IConcurrentDataCacheBase __item2;
        readonly IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ILevelsData> __item3;
        readonly IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ILevelsData> __item4;
        readonly IConcurrentSimpleDataCache __item5;
        readonly ILogger _logger;
        /// <summary>
        /// Holds the handlers subscribed on the wrapper itself. Subscribing here does not touch the
        /// inner cache's event; notifications reach these handlers only through the forwarding
        /// method that the constructor hooks onto the inner cache.
        /// </summary>
        event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit implementation, so this event is visible only through the
        /// IConcurrentDataCacheInternal&lt;ILevelsData&gt; interface. Adding and removing handlers
        /// are logged and timed like the other members, although each only changes the local
        /// delegate list.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ILevelsData>.DataCacheEntryRequested {
            add {
                string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.add_DataCacheEntryRequested";
                var Arguments = new StringBuilder();
                // The interpolation calls ToString on the delegate, so the log shows its type name
                // rather than the target method. A null handler prints as an empty value.
                Arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
                // The timer starts after the call is logged, so the time spent formatting and
                // writing that log entry is excluded from the reported duration.
                var Timer = Stopwatch.StartNew();
                try {
                    // Combining delegates builds a new invocation list, so a handler added during
                    // a raise is not called for that raise. Adding the same handler twice means it
                    // runs twice per notification.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    Timer.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, Timer.ElapsedMilliseconds);
                }
                catch (Exception Exception) {
                    // The @ in the template asks the logger to log the exception's structure
                    // rather than only its text. The timer is left running on this path and no
                    // duration is logged.
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                    // A bare throw rethrows the original exception with its stack trace intact, so
                    // callers see the same failure as with the unwrapped cache.
                    throw;
                }
            }
            remove {
                string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.remove_DataCacheEntryRequested";
                var Arguments = new StringBuilder();
                Arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
                var Timer = Stopwatch.StartNew();
                try {
                    // Removes the last matching occurrence of the handler. Removing a handler that
                    // was never added leaves the list unchanged and raises no error.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    Timer.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, Timer.ElapsedMilliseconds);
                }
                catch (Exception Exception) {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Hooked onto the inner cache's event by the constructor. It passes the inner event
        /// arguments on unchanged to the wrapper's subscribers. The null-conditional invoke turns a
        /// notification with no subscribers into a no-op. Raising through this path is not logged.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs) {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// Fails fast on a null wrapped object or logger. Each cast below throws
        /// InvalidCastException if the object lacks that interface, so the object must implement
        /// all six.
        /// </summary>
        internal CallLoggerForConcurrentLevelsDataCache(object __value, ILogger logger) {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentDataCache)__value;
            __item1 = (IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ILevelsData>)__value;
            __item2 = (IConcurrentDataCacheBase)__value;
            __item3 = (IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ILevelsData>)__value;
            __item4 = (IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ILevelsData>)__value;
            __item5 = (IConcurrentSimpleDataCache)__value;
            // Uses the cast that declares the event. From here on the inner cache holds a delegate
            // to this wrapper, and each inner notification is re-raised to the wrapper's own
            // subscribers.
            __item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        /// <summary>
        /// Explicit implementation returning the non-generic entry type. It shares its logged
        /// method name with the generic overload below, so log lines alone do not tell the two
        /// apart.
        /// </summary>
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.GetCacheEntryOrNull";
            var Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var Timer = Stopwatch.StartNew();
            try {
                var __item = __item0.GetCacheEntryOrNull(instanceId);
                Timer.Stop();
                // The return value is passed to the logger as a structured property, so a null
                // result (no entry) appears in the log rather than being skipped.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __item, Timer.ElapsedMilliseconds);
                return __item;
            }
            catch (Exception Exception) {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        /// <summary>
        /// Generic overload used when the caller holds the class type or the generic interface. It
        /// forwards through the generic-interface field, so the inner object's own generic
        /// implementation decides the result.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelsData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.GetCacheEntryOrNull";
            var Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var Timer = Stopwatch.StartNew();
            try {
                var __item = __item1.GetCacheEntryOrNull(instanceId);
                Timer.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __item, Timer.ElapsedMilliseconds);
                return __item;
            }
            catch (Exception Exception) {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.ContainsDataEntry";
            var Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var Timer = Stopwatch.StartNew();
            try {
                // Forwarded through the base interface field, since ContainsDataEntry is declared
                // on IConcurrentDataCacheBase.
                var __item = __item2.ContainsDataEntry(instanceId);
                Timer.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __item, Timer.ElapsedMilliseconds);
                return __item;
            }
            catch (Exception Exception) {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id) {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.EnsureCacheEntryCreated";
            var Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var Timer = Stopwatch.StartNew();
            try {
                // Void members log a return line with only the elapsed time, because there is no
                // value to report.
                __item3.EnsureCacheEntryCreated(id);
                Timer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, Timer.ElapsedMilliseconds);
            }
            catch (Exception Exception) {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelsData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.ILevelsData dataCache) {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.PushData";
            var Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // Each argument is appended as its declared type name followed by its ToString text.
            // The entry passed to the logger is therefore one concatenated string, not separate
            // structured values.
            Arguments.Append($"Eldeza.ModelsRepository.DataCache.ILevelsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var Timer = Stopwatch.StartNew();
            try {
                var __item = __item3.PushData(id, dataCache);
                Timer.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __item, Timer.ElapsedMilliseconds);
                return __item;
            }
            catch (Exception Exception) {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelsData> entry, Eldeza.ModelsRepository.DataCache.ILevelsData dataCache) {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.UpdateData";
            var Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelsData> entry = {entry} ");
            Arguments.Append($"Eldeza.ModelsRepository.DataCache.ILevelsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var Timer = Stopwatch.StartNew();
            try {
                // Entry and data are passed through untouched. Any checks on them happen in the
                // inner cache.
                __item3.UpdateData(entry, dataCache);
                Timer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, Timer.ElapsedMilliseconds);
            }
            catch (Exception Exception) {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        /// <summary>
        /// The two ClearData overloads log under the same method name. Only the argument text shows
        /// whether an entry or an instance id was passed.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelsData> entry) {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.ClearData";
            var Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelsData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var Timer = Stopwatch.StartNew();
            try {
                __item3.ClearData(entry);
                Timer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, Timer.ElapsedMilliseconds);
            }
            catch (Exception Exception) {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id) {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.ClearData";
            var Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var Timer = Stopwatch.StartNew();
            try {
                __item3.ClearData(id);
                Timer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, Timer.ElapsedMilliseconds);
            }
            catch (Exception Exception) {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext,Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelsData>> handler, TCallContext callContext) {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.ForeachDataBasedOn";
            var Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            Arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelsData>> handler = {handler} ");
            // typeof(TCallContext) is evaluated for each call, so the log shows the actual type
            // argument the caller used, for example System.Int32 when TCallContext is int.
            Arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var Timer = Stopwatch.StartNew();
            try {
                // The measured time covers the inner iteration and every handler call it makes. An
                // exception escaping the inner call, including one from the handler, is logged and
                // rethrown here.
                __item3.ForeachDataBasedOn(instanceId, handler, callContext);
                Timer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, Timer.ElapsedMilliseconds);
            }
            catch (Exception Exception) {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILevelsData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.GetOrAddDataCacheEntry";
            var Arguments = new StringBuilder();
            Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
            var Timer = Stopwatch.StartNew();
            try {
                // Forwarded through the field for IConcurrentDataCacheWithCreation, the interface
                // that declares creating a missing entry.
                var __item = __item4.GetOrAddDataCacheEntry(instanceId);
                Timer.Stop();
                // ElapsedMilliseconds is a whole number of milliseconds, so a call that takes,
                // say, 0.4 ms is logged as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __item, Timer.ElapsedMilliseconds);
                return __item;
            }
            catch (Exception Exception) {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                throw;
            }
        }
        public Type DataId {
            get {
                string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentLevelsDataCache.get_DataId";
                var Arguments = new StringBuilder();
                // The property has no parameters, so the argument text logged here is always an
                // empty string.
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, Arguments.ToString());
                var Timer = Stopwatch.StartNew();
                try {
                    // Read through the base interface field. The wrapper does not cache the value,
                    // so every read reaches the inner object and is logged again.
                    var __item = __item2.DataId;
                    Timer.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __item, Timer.ElapsedMilliseconds);
                    return __item;
                }
                catch (Exception Exception) {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, Exception);
                    throw;
                }
            }
        }
    }
}
