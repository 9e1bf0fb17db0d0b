/*
 * Wraps one cache object that serves SystemData entries and forwards every cache call to it,
 * writing a debug line with the arguments before the call and a debug line with the result and
 * elapsed milliseconds after it. If the wrapped call throws, it writes a warning with the
 * exception and rethrows it unchanged. The same object is held through several interface-typed
 * fields, and each member forwards through the field whose interface declares it. The
 * DataCacheEntryRequested event is relayed: the constructor subscribes a private handler to the
 * wrapped object's event, and that handler raises this wrapper's own event to its subscribers.
 */
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Prisarix.Common.Guard;


namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>Logs each method call, parameters, return value, time and exceptions</summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentSystemDataCache: IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.SystemData>
    {
        /// <summary>
        /// Each of these fields refers to the same object passed to the constructor, cast once to a
        /// different interface so that every forwarding call can reach the member that interface
        /// declares without casting on each call.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache ___item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.SystemData> ___item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase ___item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.SystemData> ___item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.SystemData> ___item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache ___item5;
        /// <summary>
        /// Receives every call, result and failure message; it is checked for null in the
        /// constructor before any field is set.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Holds this wrapper's own subscribers, kept apart from the wrapped object's event so that
        /// adding or removing a handler here never changes the wrapped object's subscriber list.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// The accessors log and time the subscribe or unsubscribe, but they only change the
        /// private backing event; the wrapped object keeps the single subscription made in the
        /// constructor.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.SystemData>.DataCacheEntryRequested
        {
            // A null value is formatted by string interpolation as empty text, so the log shows
            // "value = " with nothing after it, and combining a null delegate leaves the
            // subscriber list unchanged.
            add
            {
                // The logged name uses the ConcurrentSystemDataCache type rather than this class's
                // name, so log lines read as calls on that cache whether or not the wrapper sits
                // in between.
                string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.add_DataCacheEntryRequested";
                StringBuilder arguments = new StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                // The stopwatch starts after the "is called" line has been written, so the time
                // spent formatting and logging the arguments is not counted.
                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // The handler goes onto the private event, which the relay method invokes
                    // whenever the wrapped cache raises its own DataCacheEntryRequested.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception ex)
                {
                    // On failure the stopwatch is never stopped and no elapsed time is logged, so
                    // a call appears in the log as either "returns" with a time or "throws", and
                    // never both.
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex);
                    // A bare throw rethrows the caught exception with its original stack trace, so
                    // callers see the same failure they would get without the wrapper.
                    throw;
                }
            }
            // Mirrors the add accessor: removing a handler that was never added, or null, leaves
            // the private event unchanged and still logs a normal return.
            remove
            {
                string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.remove_DataCacheEntryRequested";
                StringBuilder arguments = new StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Subscribed to the wrapped object's event in the constructor, this is the only route by
        /// which the wrapped cache's requests reach handlers added to this wrapper, and it forwards
        /// the same event arguments object.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional call means that when no handler has been added here, an event
            // raised by the wrapped cache is silently dropped.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// Takes the target as object and casts it to each interface the wrapper forwards to, so a
        /// wrong target fails here rather than at the first forwarded call.
        /// </summary>
        internal CallLoggerForConcurrentSystemDataCache(object __value, ILogger logger)
        {
            // Both null checks run before any cast or assignment, so a null argument fails through
            // the guard instead of producing a partly built wrapper.
            Guard.ThrowIf.Argument.IsNull(__value, "__value");
            Guard.ThrowIf.Argument.IsNull(logger, "logger");
            this._logger = logger;
            // Each explicit cast throws InvalidCastException if the object does not implement that
            // interface; the object must therefore implement all six for construction to succeed.
            ___item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            ___item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.SystemData>)__value;
            ___item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            ___item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.SystemData>)__value;
            ___item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.SystemData>)__value;
            ___item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // Subscribing to the wrapped object's event gives it a reference to this wrapper,
            // which therefore stays reachable for as long as the wrapped object holds its
            // subscriber list.
            ___item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        /// <summary>
        /// Explicit implementation reached only through an IConcurrentDataCache reference; it
        /// returns the non-generic entry from the wrapped object and logs under the same method
        /// name as the public generic overload below.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.GetCacheEntryOrNull";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // Whatever the wrapped cache returns, including null when no entry exists, is
                // logged and passed back unchanged.
                var returnValue = ___item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex);
                throw;
            }
        }
        /// <summary>
        /// Public overload returning the SystemData-typed entry; its log lines carry the same name
        /// as the explicit overload, so the two can only be told apart by which call site produced
        /// them.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SystemData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.GetCacheEntryOrNull";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // Uses the generic interface field, so the result keeps the IDataCacheEntry of
                // SystemData type without a cast.
                var returnValue = ___item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex);
                throw;
            }
        }

        /// <summary>
        /// Forwards through the base interface field and logs the boolean result, for example
        /// "returns True for 0 ms" when the lookup takes under one millisecond, because
        /// ElapsedMilliseconds drops the fractional part.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.ContainsDataEntry";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = ___item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex);
                throw;
            }
        }
        /// <summary>
        /// Forwards to the internal interface; the wrapped call's return is void, so the success
        /// line logs only the elapsed time.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.EnsureCacheEntryCreated";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                ___item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex);
                throw;
            }
        }
        /// <summary>
        /// Both arguments are formatted into the "is called" text before forwarding, and the entry
        /// returned by the wrapped cache is logged and returned as is.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SystemData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.SystemData dataCache)
        {
            string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.PushData";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // SystemData is written through its ToString result, so the log shows whatever that
            // type produces, and a null argument appears as empty text.
            arguments.Append($"Eldeza.ModelsRepository.DataCache.SystemData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = ___item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex);
                throw;
            }
        }
        /// <summary>
        /// The entry and new data are passed through untouched; this wrapper does not check that
        /// the entry belongs to the wrapped cache.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SystemData> entry, global::Eldeza.ModelsRepository.DataCache.SystemData dataCache)
        {
            string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.UpdateData";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.SystemData> entry = {entry} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.SystemData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                ___item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex);
                throw;
            }
        }
        /// <summary>
        /// This overload and the InstanceId overload below log the same method name, so the
        /// argument text shows which one ran: "entry = ..." for this one, "id = ..." for the other.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SystemData> entry)
        {
            string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.ClearData";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.SystemData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                ___item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex);
                throw;
            }
        }
        /// <summary>
        /// Clears by identifier on the wrapped cache through the internal interface, with the same
        /// logging and rethrow pattern as the entry-based overload.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.ClearData";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                ___item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex);
                throw;
            }
        }
        /// <summary>
        /// The handler runs inside the wrapped call, so its execution time is included in the
        /// logged elapsed time, and an exception thrown by the handler is logged as a warning for
        /// this method and then rethrown.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SystemData>> handler, TCallContext callContext)
        {
            string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.ForeachDataBasedOn";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.SystemData>> handler = {handler} ");
            // The parameter type is only known at run time here, so typeof supplies its name; with
            // TCallContext as int and a value of 5, the text reads "System.Int32 callContext = 5".
            arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                // The type argument is passed on explicitly so the wrapped cache is called with
                // the same TCallContext the caller chose.
                ___item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex);
                throw;
            }
        }
        /// <summary>
        /// Forwards through the creation interface field; the returned entry, whether it already
        /// existed or was just added, is logged and returned unchanged.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SystemData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.GetOrAddDataCacheEntry";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();

            try
            {
                var returnValue = ___item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName,
                    ex);
                throw;
            }
        }

        /// <summary>
        /// Property reads are logged like method calls, under the accessor name get_DataId.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                string methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSystemDataCache.get_DataId";
                StringBuilder arguments = new StringBuilder();
                // The getter has no parameters, so the argument builder stays empty and the "is
                // called" line ends with an empty Arguments value.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                Stopwatch stopwatch = Stopwatch.StartNew();

                try
                {
                    // Reads the value from the wrapped object through the base interface field on
                    // every access, and logs the returned Type on success.
                    var returnValue = ___item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}",
                        methodName,
                        ex);
                    throw;
                }
            }
        }
    }
}
