/*
 * Wraps one cache object and passes each member call straight through to it, adding debug logging
 * around the call. Each method writes the method name and its arguments, runs the wrapped call
 * under a Stopwatch, then writes the return value, if any, and the elapsed milliseconds. If the
 * call throws, the method writes a warning with the exception and rethrows it unchanged. The
 * constructor casts the same object to each cache interface and keeps one field per interface. It
 * also subscribes to the wrapped object's entry-requested event so that the event reaches handlers
 * attached to this wrapper.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    using System;
    using System.Diagnostics;
    using System.Text;
    using Prisarix.Common.Logging;

    /// <inheritdoc cref="IConcurrentDataCacheInternal{TDataCache}" />
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentSelectedObjectsDescriptionDataCache
        : IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>,
          global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>,
          global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>,
          global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,
          global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,
          global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// The wrapped object must implement every interface cast below. Otherwise the first
        /// failing cast throws InvalidCastException and no wrapper is built. The event subscription
        /// at the end means the wrapped object's invocation list holds a delegate to this wrapper,
        /// so the wrapper stays reachable as long as the wrapped object raises that event.
        /// </summary>
        internal CallLoggerForConcurrentSelectedObjectsDescriptionDataCache(
            object __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            // Casting null to an interface succeeds and gives null, so these guards are the only
            // thing stopping the fields below from holding null and failing later on the first
            // forwarded call.
            @Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            @Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Each field holds the same instance seen through a different interface. A call made
            // through a field dispatches to that interface's member, which also reaches members
            // the wrapped type implements explicitly.
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // This handler forwards the wrapped object's event to the wrapper's own subscribers.
            // Without it, handlers added through the wrapper's event accessors would never run,
            // because those accessors store handlers only on the wrapper and never pass them to
            // the wrapped object.
            __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }


        /// <summary>
        /// Explicit implementation for the non-generic interface, reached only through a reference
        /// typed as that interface. Its logged method name text is identical to that of the public
        /// generic overload below, so log lines from the two overloads carry the same name.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            // Every part comes from nameof, which yields only the last simple identifier. The text
            // is therefore fixed at compile time and names the wrapped cache type, not this
            // wrapper type.
            string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull)}";
            StringBuilder arguments = new StringBuilder();
            // The argument text is built before the logger sees it, so the ToString of each
            // argument runs on every call even when debug output is off. Each argument ends with a
            // space, so several arguments read as one line, e.g. "... id = 5 ... dataCache = X ".
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            // Placeholder values are bound by position: the first value fills MethodName and the
            // second fills Arguments.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            // The timer starts after the entry log line, so the logged time covers only the
            // wrapped call and the exit logging. ElapsedMilliseconds is truncated to whole
            // milliseconds, so a call of 0.8 ms logs as 0.
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item0.GetCacheEntryOrNull(instanceId);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
                return returnValue;
            }
            catch(Exception ex)
            {
                // On failure no elapsed time is logged and the stopwatch is just dropped. The bare
                // throw rethrows the same exception with its original stack trace, so callers see
                // exactly what the wrapped cache threw.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Same pattern as the explicit overload, but this one forwards through the generic
        /// interface field and returns the typed entry.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull)}";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item1.GetCacheEntryOrNull(instanceId);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
                return returnValue;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Forwarded through the base interface field. The boolean result appears in the exit log
        /// as True or False.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase.ContainsDataEntry)}";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item2.ContainsDataEntry(instanceId);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
                return returnValue;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// A void call, so the exit log line has no return value, only the elapsed time.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>.EnsureCacheEntryCreated)}";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
                return;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Both arguments go into the entry log. A null dataCache is rendered by string
        /// interpolation as empty text, so the line ends with "dataCache =" followed by a blank.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData dataCache)
        {
            string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>.PushData)}";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData {nameof(dataCache)} = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The returned entry is logged by its ToString, so what appears in the log depends
                // on how the entry type formats itself.
                var returnValue = __item3.PushData(id, dataCache);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
                return returnValue;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// The entry and the new data are formatted into the log before the update runs, so the
        /// logged entry text shows the entry's state before the change.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> entry, global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData dataCache)
        {
            string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>.UpdateData)}";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> {nameof(entry)} = {entry} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData {nameof(dataCache)} = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
                return;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Both ClearData overloads log the same method name. Only the argument's type text, entry
        /// versus instance id, tells them apart in the log.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> entry)
        {
            string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>.ClearData)}";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> {nameof(entry)} = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
                return;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Overload keyed by instance id and forwarded to the same internal interface field as the
        /// entry overload.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>.ClearData)}";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
                return;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Generic pass-through. The type argument is forwarded explicitly, so the wrapped call is
        /// made with the same TCallContext the caller chose.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>> handler, TCallContext callContext)
        {
            string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>.ForeachDataBasedOn)}";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            // Formatting a delegate with interpolation uses its ToString, which yields the
            // delegate's type name, not the target method. The log therefore shows the Action type
            // rather than which handler was passed.
            arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>> {nameof(handler)} = {handler} ");
            // typeof(TCallContext) prints the type argument's full name, e.g. "System.Int32" when
            // called with an int context. A null context prints as empty text.
            arguments.Append($"{typeof(TCallContext)} {nameof(callContext)} = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any handler invocations happen inside this call, so the logged elapsed time
                // includes the time spent in them. A handler exception that escapes the wrapped
                // call is logged as a warning here and rethrown.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
                return;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Forwarded through the creation interface field. The entry returned by the wrapped object
        /// is logged and returned as is.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.{nameof(global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>.GetOrAddDataCacheEntry)}";
            StringBuilder arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
            System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
                return returnValue;
            }
            catch(Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Holds only the handlers attached through this wrapper. It is separate from the wrapped
        /// object's own event, which has just the single forwarding handler added in the
        /// constructor.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit event implementation, so handlers can be attached only through a reference of
        /// the internal interface type. Adding or removing a handler is logged and timed like any
        /// other call.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData>.DataCacheEntryRequested
        {
            add
            {
                string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.add_DataCacheEntryRequested";
                StringBuilder arguments = new StringBuilder();
                // typeof(...).Name gives the simple type name, so the text reads like
                // "Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler?
                // value = ...". The delegate value itself prints as its type name.
                arguments.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{typeof(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler).Name}? {nameof(value)} = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Combines the handler into the wrapper's own invocation list only. Removing
                    // the same handler later requires passing an equal delegate to the remove
                    // accessor.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
                    return;
                }
                catch(Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
            remove
            {
                string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.remove_DataCacheEntryRequested";
                StringBuilder arguments = new StringBuilder();
                arguments.Append($"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{typeof(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler).Name}? {nameof(value)} = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the list unchanged and does
                    // not throw.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, sw.ElapsedMilliseconds);
                    return;
                }
                catch(Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Runs on whatever thread the wrapped object raises its event on and passes the same event
        /// args object on. The null-conditional call does nothing when no handler is attached. A
        /// handler exception goes back to the wrapped object's raising code and is not logged here.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// Read through the base interface field. Every read logs an entry line and an exit line
        /// like the methods above.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                string methodName = $"{nameof(Eldeza)}.{nameof(ModelsRepository)}.{nameof(DataCache)}.{nameof(Implementation)}.{nameof(ConcurrentSelectedObjectsDescriptionDataCache)}.get_{nameof(global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.DataId)}";
                StringBuilder arguments = new StringBuilder();
                // There are no arguments, so the empty builder gives empty text for the Arguments
                // placeholder.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());
                System.Diagnostics.Stopwatch sw = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returnValue = __item2.DataId;
                    sw.Stop();
                    // The Type value is logged through its ToString, which is the type's full
                    // name.
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, sw.ElapsedMilliseconds);
                    return returnValue;
                }
                catch(Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Used only by the explicit non-generic GetCacheEntryOrNull.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        /// <summary>
        /// Used by the public generic GetCacheEntryOrNull.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> __item1;
        /// <summary>
        /// Serves both ContainsDataEntry and the DataId getter.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        /// <summary>
        /// Serves the internal members: EnsureCacheEntryCreated, PushData, UpdateData, both
        /// ClearData overloads, ForeachDataBasedOn, and the event subscription made in the
        /// constructor.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> __item3;
        /// <summary>
        /// Used only by GetOrAddDataCacheEntry.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.PropertyPage.SelectedObjectsDescriptionData> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Gets the debug lines for each call and the warning lines for each exception. It is
        /// assigned once in the constructor after its null check.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
    }
}
