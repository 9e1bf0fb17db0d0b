/*
 * Wraps one cache object for StampSourceTexts and records each call made through it. Every member
 * writes a Debug line with its arguments and then times the forwarded call with a Stopwatch. On
 * success it writes a second Debug line with the result and the elapsed milliseconds. On an
 * exception it writes a Warning and rethrows the exception unchanged. The constructor casts the
 * single wrapped object to several cache interfaces and keeps one field per interface, and each
 * member forwards through the field whose interface declares it. The DataCacheEntryRequested event
 * is relayed: the wrapper subscribes to the inner cache's event once, at construction, and passes
 * each event on to handlers added to the wrapper.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these wrapper bodies, so stepping into a
    /// cache call goes on into the wrapped cache rather than stopping in the logging code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentStampSourceTextsCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// The fields __item0 to __item5 all refer to the same object passed to the constructor,
        /// each cast to one interface. The field a member uses only decides which interface's
        /// member is called on that object; __item0 serves the non-generic GetCacheEntryOrNull.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        /// <summary>
        /// Serves the generic GetCacheEntryOrNull, which returns a typed entry.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts> __item1;
        /// <summary>
        /// Serves ContainsDataEntry and the DataId getter.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        /// <summary>
        /// Serves the event subscription, EnsureCacheEntryCreated, PushData, UpdateData, both
        /// ClearData overloads and ForeachDataBasedOn.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts> __item3;
        /// <summary>
        /// Serves GetOrAddDataCacheEntry.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives every Debug and Warning line; the constructor's guard ensures it is not null.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Backing event for the handlers added through the wrapper. It is kept apart from the
        /// inner cache's event, so the wrapper's own subscription made in the constructor is the
        /// only link between the two.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit interface event, reachable only through an
        /// IConcurrentDataCacheInternal&lt;StampSourceTexts&gt; reference. Its add and remove
        /// accessors log and time the change to the backing event.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts>.DataCacheEntryRequested
        {
            add
            {
                // The constant is the name written to the log for this accessor; it names the
                // wrapped cache's member rather than this class.
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.add_DataCacheEntryRequested";
                var arguments = new System.Text.StringBuilder();
                // The handler is formatted with ToString, which for a delegate gives its type
                // name; a null handler formats as an empty string.
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                // The doubled braces make the interpolated string produce literal placeholders
                // such as {MethodName}. The method name and argument text therefore reach the
                // logger as separate values instead of being baked into the message. The argument
                // string is built before Debug is called, whatever the logger then does with it.
                _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
                // Timing starts after the call line is logged, so the cost of formatting arguments
                // is not counted.
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Adding null leaves the invocation list unchanged. Adding the same handler
                    // twice makes it run twice for each relayed event.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    // The stopwatch is stopped only on the success path, so an elapsed time is
                    // logged only for calls that return normally.
                    stopwatch.Stop();
                    _logger.Debug($"{{MethodName}} returns for {{ElapsedTime}} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception exception)
                {
                    // The exception object goes to the logger as a separate value, and the bare
                    // throw that follows keeps its original stack trace for the caller.
                    _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                    throw;
                }
            }
            remove
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.remove_DataCacheEntryRequested";
                var arguments = new System.Text.StringBuilder();
                // Same formatting as in add: a delegate prints its type name, and null prints as
                // empty.
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added, or null, leaves the list unchanged.
                    // If a handler was added twice, one removal takes out only its last
                    // occurrence.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug($"{{MethodName}} returns for {{ElapsedTime}} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception exception)
                {
                    _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// The constructor attaches this handler to the inner cache's event. It re-raises the same
        /// eventArgs object to the wrapper's subscribers without logging. The null-conditional
        /// Invoke makes it a no-op while no handlers are attached.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// __value is typed as object and cast below, so a caller can build the wrapper without
        /// naming the interfaces. The object must implement every interface cast below, or
        /// construction fails.
        /// </summary>
        internal CallLoggerForConcurrentStampSourceTextsCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Casting null to an interface would succeed, and the failure would surface only as a
            // NullReferenceException at the event subscription. Checking here makes a null
            // argument fail first with the guard's own exception.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            // The logger is stored before the casts, but a failed cast still aborts construction,
            // so no half-built wrapper escapes.
            _logger = logger;
            // Each cast throws InvalidCastException if __value lacks that interface. An object
            // implementing, say, five of the six interfaces cannot be wrapped.
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // Subscribing last means it runs only after every cast has succeeded, so a failed
            // construction leaves no handler attached to the inner cache. From here on, each
            // DataCacheEntryRequested raised by the inner cache reaches the wrapper's subscribers
            // through the relay method.
            __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        /// <summary>
        /// Explicit implementation, reached only through an IConcurrentDataCache reference; it
        /// returns the untyped entry from __item0. It logs the same method name as the public
        /// generic overload, so the two calls look alike in the log.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.GetCacheEntryOrNull";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The call is forwarded unchanged; the wrapper adds no caching or checks of its
                // own.
                var returnValue = __item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                // The result is passed to the logger as is, including a null when no entry is
                // returned.
                _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// The overload a caller gets when holding the wrapper type itself or the generic
        /// interface; it forwards through __item1.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.GetCacheEntryOrNull";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Typed entry from the generic interface; a null result is logged and returned
                // like any other value.
                var returnValue = __item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards through __item2, and the logged result is the bool the inner cache returns.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.ContainsDataEntry";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Void method, so the success line records only the elapsed time and no return value.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.EnsureCacheEntryCreated";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug($"{{MethodName}} returns for {{ElapsedTime}} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Both the id and the data are written to the log. The data appears as whatever
        /// StampSourceTexts.ToString produces, which for a large value makes a long Debug line.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts dataCache)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.PushData";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts dataCache = {dataCache} ");
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The entry returned by the inner cache is passed back unchanged and is also
                // logged.
                var returnValue = __item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// The entry is formatted with its ToString before the call, so the log shows it as it was
        /// before the update.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts> entry, global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts dataCache)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.UpdateData";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts> entry = {entry} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts dataCache = {dataCache} ");
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug($"{{MethodName}} returns for {{ElapsedTime}} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// This ClearData overload takes an entry and the one below takes an id. Both forward to
        /// __item3 and log the same method name, so only the Arguments text tells them apart.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts> entry)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.ClearData";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts> entry = {entry} ");
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Forwarded to the entry-based overload of the inner cache.
                __item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug($"{{MethodName}} returns for {{ElapsedTime}} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Clears by id rather than by entry; the inner cache's overload with the matching
        /// parameter type is chosen at compile time.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.ClearData";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug($"{{MethodName}} returns for {{ElapsedTime}} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// The handler and call context are passed through untouched. Anything the handler does
        /// during the inner call is included in the elapsed time logged for this method, and an
        /// exception thrown inside the handler is logged here as a Warning before being rethrown.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts>> handler, TCallContext callContext)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.ForeachDataBasedOn";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts>> handler = {handler} ");
            // typeof(TCallContext) prints the closed type at run time, for example System.String
            // when the context is a string; a null context prints as empty.
            arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The explicit type argument keeps TCallContext the same as the caller's, even
                // when callContext is null.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug($"{{MethodName}} returns for {{ElapsedTime}} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception exception)
            {
                _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards through __item4, the creation interface, and logs the entry it returns.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampSourceTexts> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.GetOrAddDataCacheEntry";
            var arguments = new System.Text.StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception exception)
            {
                _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Public property that forwards to the IConcurrentDataCacheBase implementation through
        /// __item2.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                // get_DataId is the name the compiler gives this getter, so the log uses the same
                // form as the event accessors.
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampSourceTextsCache.get_DataId";
                var arguments = new System.Text.StringBuilder();
                // The getter takes no arguments, so the empty StringBuilder gives an empty
                // Arguments value.
                _logger.Debug($"{{MethodName}} is called {{Arguments}}", methodName, arguments.ToString());
                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // The returned Type is logged through its ToString, which gives the type's
                    // full name.
                    var returnValue = __item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug($"{{MethodName}} returns {{ReturnValue}} for {{ElapsedTime}} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (System.Exception exception)
                {
                    // As in every member, the failure is logged at Warning level and the exception
                    // is rethrown unchanged.
                    _logger.Warning($"{{MethodName}} throws {{@Exception}}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
