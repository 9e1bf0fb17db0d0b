/*
 * Wraps one object that implements several concurrent data-cache interfaces for
 * SpecificationContent, and forwards every member to it. Around each call it writes a debug log of
 * the call with its argument text, a second debug log with the return value (if any) and the
 * elapsed milliseconds, and a warning with the exception before rethrowing it. The constructor
 * casts the single wrapped object to each interface and keeps each cast in its own field. Each
 * member then calls through the field whose interface declares it. The constructor also subscribes
 * to the wrapped object's DataCacheEntryRequested event and passes every raise on to handlers
 * added to this wrapper.
 */
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Extensions;
using Prisarix.Common.Logging;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding bodies instead of stopping
    /// in them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentSpecificationContentDataCache : IConcurrentDataCacheInternal<SpecificationContent>, IConcurrentDataCacheWithCreation<SpecificationContent>, IConcurrentDataCache<SpecificationContent>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
    {
        /// <summary>
        /// All six fields hold the same constructor argument, each typed as one interface, so each
        /// member can reach its target by a plain interface call; for example, ContainsDataEntry
        /// and DataId go through __item2, while the write and clear members go through __item3.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<SpecificationContent> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<SpecificationContent> __item3;
        private readonly IConcurrentDataCacheWithCreation<SpecificationContent> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives a debug entry on every call and a debug exit on every success; a failure gets a
        /// warning instead of the exit entry.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Holds only the handlers subscribed through this wrapper; it is raised solely by the
        /// forwarding method below when the wrapped cache raises its own event.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// The add and remove accessors change only the wrapper's own handler list; the wrapped
        /// object itself is subscribed once, in the constructor, and that subscription does not
        /// change when handlers come and go here.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<SpecificationContent>.DataCacheEntryRequested
        {
            add
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.add_DataCacheEntryRequested";
                var arguments = new StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // A field-like event's += is compiled to a compare-exchange loop, so
                    // concurrent subscriptions do not overwrite each other.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception)
                {
                    // The exception is logged with the destructuring marker so its properties are
                    // captured; the bare throw then rethrows it with its original stack trace, so
                    // the caller sees the same failure as without the wrapper.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                    throw;
                }
            }

            remove
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.remove_DataCacheEntryRequested";
                var arguments = new StringBuilder();
                arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the list unchanged and does
                    // not throw.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Attached to the wrapped cache's event; the null-conditional Invoke reads the delegate
        /// once, so with no subscribers on this wrapper the raise is simply dropped, and with
        /// several they all receive the same eventArgs.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// Both arguments are checked for null before any cast; __value must implement all six
        /// interfaces, otherwise the first failing cast throws InvalidCastException and no wrapper
        /// is built.
        /// </summary>
        internal CallLoggerForConcurrentSpecificationContentDataCache(object __value, ILogger logger)
        {
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;

            this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.SpecificationContent>)__value;
            this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.SpecificationContent>)__value;
            this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.SpecificationContent>)__value;
            this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // Subscribing through __item3 reaches the wrapped object's explicit
            // IConcurrentDataCacheInternal event; from then on the wrapped object holds a
            // reference to this wrapper through the handler.
            this.__item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        /// <summary>
        /// Explicit implementation for the non-generic IConcurrentDataCache, returning the
        /// non-generic entry type; it logs under the same method name as the generic overload, so
        /// the log text alone does not show which interface the caller used.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.GetCacheEntryOrNull";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            // The stopwatch covers only the forwarded call and is stopped before the exit log, so
            // logging time is not counted; on an exception the elapsed time is never logged.
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = this.__item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                // The return value, null included, is logged and then handed back unchanged.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Public generic overload reached through the class or
        /// IConcurrentDataCache&lt;SpecificationContent&gt;; it forwards through __item1 and passes
        /// back whatever entry the wrapped cache gives, including null.
        /// </summary>
        public IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SpecificationContent> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.GetCacheEntryOrNull";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = this.__item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// A pure query forwarded through __item2; the boolean is logged as the return value.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.ContainsDataEntry";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = this.__item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Void forward through __item3; the exit log therefore carries only the elapsed time.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.EnsureCacheEntryCreated";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Both the id and the content are turned into text for the argument log before the logger
        /// is called, so their ToString runs on every call whatever the log level.
        /// </summary>
        public IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SpecificationContent> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.SpecificationContent dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.PushData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.SpecificationContent dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The entry that the wrapped cache creates or updates is returned as is, so
                // callers hold the wrapped cache's entry object, not one made by this wrapper.
                var returnValue = this.__item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// The entry is passed straight through, so it must be one the wrapped cache recognises,
        /// such as one returned by PushData or GetOrAddDataCacheEntry.
        /// </summary>
        public void UpdateData(IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SpecificationContent> entry, global::Eldeza.ModelsRepository.DataCache.SpecificationContent dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.UpdateData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.SpecificationContent> entry = {entry} ");
            arguments.Append($"Eldeza.ModelsRepository.DataCache.SpecificationContent dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// The two ClearData overloads log under the same method name; the argument text ("entry ="
        /// or "id =") tells them apart.
        /// </summary>
        public void ClearData(IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SpecificationContent> entry)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.ClearData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.SpecificationContent> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Clears by id through __item3 instead of by a previously obtained entry.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.ClearData";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// The handler and callContext are passed through untouched, so the handler runs inside the
        /// timed call and its time is counted in the logged milliseconds; any exception that leaves
        /// the wrapped call, including one from the handler, is logged here as this method's
        /// failure.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SpecificationContent>> handler, TCallContext callContext)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.ForeachDataBasedOn";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.SpecificationContent>> handler = {handler} ");
            // typeof(TCallContext) prints the closed generic argument type; the @ in @callContext
            // is only a verbatim identifier and has no effect on formatting.
            arguments.Append($"{typeof(TCallContext)} callContext = {@callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item4; the entry returned by the wrapped cache, whether it already
        /// existed or was just added, is logged and returned.
        /// </summary>
        public IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.SpecificationContent> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.GetOrAddDataCacheEntry";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var returnValue = this.__item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Even a property read is logged as a call named get_DataId; its argument text is empty
        /// because the getter has no parameters.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationContentDataCache.get_DataId";
                var arguments = new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, arguments.ToString());

                var stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var returnValue = this.__item2.DataId;
                    stopwatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, returnValue, stopwatch.ElapsedMilliseconds);
                    return returnValue;
                }
                catch (System.Exception __exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, __exception);
                    throw;
                }
            }
        }
    }
}
