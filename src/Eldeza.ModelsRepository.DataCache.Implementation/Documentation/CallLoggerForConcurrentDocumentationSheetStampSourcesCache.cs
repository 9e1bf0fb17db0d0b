/*
 * Wraps one cache object holding DocumentationSheetStampSources entries and forwards every member
 * of its cache interfaces to that object. Before each call it writes a debug log line with the
 * formatted arguments, and after it another with the result and the elapsed milliseconds. The
 * constructor receives the wrapped object as a plain object, casts it once to each interface it
 * must serve, and keeps the casts in separate fields that all point to the same instance.
 * Exceptions from the wrapped object are logged as warnings and rethrown unchanged.
 * DataCacheEntryRequested is relayed: the constructor subscribes to the wrapped cache's event and
 * re-raises it to handlers added on this wrapper.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    using Eldeza.ModelsRepository.DataCache.Documentation;
    using System;
    using System.Diagnostics;
    using System.Text;

    /// <summary>
    /// The debugger steps over these members, so stepping into a cache call from client code goes
    /// straight on rather than stopping in the logging code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Style", "IDE0057:Use range operator", Justification = "<Pending>")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1062:Validate arguments of public methods", Justification = "<Pending>")]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentDocumentationSheetStampSourcesCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// These fields hold the one constructor argument under different interface types, and each
        /// member forwards through the field whose interface declares it. __item0 serves the
        /// non-generic GetCacheEntryOrNull and __item1 the generic one. __item2 serves
        /// ContainsDataEntry and DataId, __item3 the event and the entry-changing members, and
        /// __item4 serves GetOrAddDataCacheEntry.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;

        /// <summary>
        /// Shared by every member for the "is called", "returns" and "throws" lines, and assigned
        /// before the casts so it is set whenever construction succeeds.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;

        /// <summary>
        /// Holds the handlers attached through the explicit interface event below. It is private,
        /// so only the relay method raises it, and it stays null until something subscribes.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// The accessors log and time adding or removing a handler, but the handlers go on this
        /// wrapper's own event field and not onto the wrapped cache. Events reach them only through
        /// the relay that the constructor attaches.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources>.DataCacheEntryRequested
        {
            add
            {
                // The logged name is a fixed string and not the wrapper's type name, so log
                // filters written for the wrapped cache's name also match these lines.
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.add_DataCacheEntryRequested";
                var sb = new StringBuilder();
                // The verbatim interpolation calls the delegate's ToString, or writes nothing for
                // null, before logging. The logger therefore receives one preformatted string
                // instead of a structured delegate value.
                sb.Append($@"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {@value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
                // The stopwatch is stopped and reported only on the success path, so a throwing
                // call logs the exception without its duration.
                var stopwatch = Stopwatch.StartNew();

                try
                {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += @value;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    // A bare throw rethrows the caught exception with its original stack trace, so
                    // callers see the same failure as without the wrapper.
                    throw;
                }
            }

            remove
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.remove_DataCacheEntryRequested";
                var sb = new StringBuilder();
                sb.Append($@"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {@value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
                var stopwatch = Stopwatch.StartNew();

                try
                {
                    // Removing a handler that was never added, or null, leaves the delegate list
                    // unchanged, following normal C# delegate removal.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= @value;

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
        /// Attached to the wrapped cache's event by the constructor, it passes the same event args
        /// on to handlers registered on this wrapper. The null-conditional Invoke makes an event
        /// raised while no one is subscribed do nothing.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// The object is typed as plain object so that one argument can supply every interface this
        /// wrapper implements. It must implement all six of them, or the matching cast below throws
        /// InvalidCastException before construction finishes.
        /// </summary>
        internal CallLoggerForConcurrentDocumentationSheetStampSourcesCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments are checked before any cast or assignment, so a null cache or logger
            // fails with an argument error naming the parameter.
            @Guard.ThrowIf.Argument.IsNull(__value, 
                nameof(__value));
            @Guard.ThrowIf.Argument.IsNull(logger, 
                nameof(logger));
            _logger = logger;
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // The subscription runs last, after every field is set, so a relayed event can never
            // see a half-built wrapper. The wrapped cache's delegate list then holds a reference
            // to this wrapper for as long as that cache keeps the handler, and the class never
            // detaches it.
            __item3.DataCacheEntryRequested += this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        /// <summary>
        /// The explicit implementation serves callers holding the non-generic interface and returns
        /// the untyped entry from __item0. It logs the same method name as the generic overload
        /// below, so log lines alone cannot tell the two apart.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.GetCacheEntryOrNull";
            var sb = new StringBuilder();
            sb.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {@instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var resultValue = __item0.GetCacheEntryOrNull(instanceId);

                stopwatch.Stop();
                // ElapsedMilliseconds is a whole number that truncates, so a call taking 0.8 ms is
                // logged as 0 and one taking 12.9 ms as 12.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, resultValue, stopwatch.ElapsedMilliseconds);
                return resultValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The public overload returns the typed entry through __item1. As the name suggests, a
        /// missing entry comes back as whatever the wrapped cache returns, and that value is also
        /// passed to the return log line.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.GetCacheEntryOrNull";
            var sb = new StringBuilder();
            sb.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {@instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var resultValue = __item1.GetCacheEntryOrNull(instanceId);

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, resultValue, stopwatch.ElapsedMilliseconds);
                return resultValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Forwards the lookup to __item2 and logs the boolean answer, so both the true and the
        /// false result appear in the debug output.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.ContainsDataEntry";
            var sb = new StringBuilder();
            sb.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {@instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var resultValue = __item2.ContainsDataEntry(instanceId);

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, resultValue, stopwatch.ElapsedMilliseconds);
                return resultValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// Nothing is returned here, so only the elapsed time is logged. Whether an existing entry
        /// is left alone or replaced is decided entirely by __item3.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.EnsureCacheEntryCreated";
            var sb = new StringBuilder();
            sb.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId id = {@id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = Stopwatch.StartNew();

            try
            {
                __item3.EnsureCacheEntryCreated(id);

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
        /// Both the id and the pushed data are formatted into the argument string through their
        /// ToString before the call, and the entry returned by __item3 is then logged and handed
        /// back unchanged.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.PushData";
            var sb = new StringBuilder();
            sb.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId id = {@id} ");
            sb.Append($@"Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources dataCache = {@dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var resultValue = __item3.PushData(id, dataCache);

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, resultValue, stopwatch.ElapsedMilliseconds);
                return resultValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// The entry and the new data go to __item3 as given. Any check that the entry belongs to
        /// this cache happens there, and an exception it raises is logged here as a warning before
        /// being rethrown.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources> entry, global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.UpdateData";
            var sb = new StringBuilder();
            sb.Append($@"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources> entry = {@entry} ");
            sb.Append($@"Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources dataCache = {@dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = Stopwatch.StartNew();

            try
            {
                __item3.UpdateData(entry, dataCache);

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
        /// This overload and the id-based one below log the same "ClearData" name, so only the
        /// formatted argument tells which one ran.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources> entry)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.ClearData";
            var sb = new StringBuilder();
            sb.Append($@"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources> entry = {@entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = Stopwatch.StartNew();

            try
            {
                __item3.ClearData(entry);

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
        /// Clears by id through __item3, without first looking up an entry in this wrapper.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.ClearData";
            var sb = new StringBuilder();
            sb.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId id = {@id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = Stopwatch.StartNew();

            try
            {
                __item3.ClearData(id);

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
        /// The handler and callContext go to __item3 unchanged. The argument string records the
        /// runtime type of TCallContext next to the value. An exception thrown by the handler is
        /// logged here as a warning and rethrown if the wrapped cache lets it propagate.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources>> handler, TCallContext callContext)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.ForeachDataBasedOn";
            var sb = new StringBuilder();
            sb.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {@instanceId} ");
            sb.Append($@"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources>> handler = {@handler} ");
            // The typeof expression shows the closed generic argument, for example a struct
            // context type, which the static text in the other appends cannot name.
            sb.Append($@"{typeof(TCallContext)} {nameof(callContext)} = {@callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = Stopwatch.StartNew();

            try
            {
                // The elapsed time measured here covers the whole enumeration, including every
                // handler invocation the wrapped cache makes.
                __item3.ForeachDataBasedOn(instanceId, handler, callContext);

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
        /// Read through __item4, whose interface adds creation. The entry that the wrapped cache
        /// finds or adds is logged and returned as is.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSheetStampSources> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.GetOrAddDataCacheEntry";
            var sb = new StringBuilder();
            sb.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {@instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
            var stopwatch = Stopwatch.StartNew();

            try
            {
                var resultValue = __item4.GetOrAddDataCacheEntry(instanceId);

                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, resultValue, stopwatch.ElapsedMilliseconds);
                return resultValue;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        /// <summary>
        /// A property getter still gets the full wrapper: it logs an empty argument string, then
        /// the Type from __item2 and its elapsed time, and rethrows any exception after the
        /// warning.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSheetStampSourcesCache.get_DataId";
                var sb = new StringBuilder();
                // The StringBuilder is empty because the getter has no parameters, so the "is
                // called" line carries a blank argument list.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, sb.ToString());
                var stopwatch = Stopwatch.StartNew();

                try
                {
                    var resultValue = __item2.DataId;

                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, resultValue, stopwatch.ElapsedMilliseconds);
                    return resultValue;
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
