/*
 * Logs each call that passes through to one wrapped visibility data cache object. Each member
 * writes a Debug line with its logged method name and argument text, then forwards the call
 * unchanged. It then writes a Debug line with the return value, where there is one, and the
 * elapsed milliseconds. If the forwarded call throws, a Warning with the exception is written and
 * the same exception is rethrown, so callers see the wrapped object's behaviour apart from the
 * logging. The constructor casts the wrapped object to six interfaces once and subscribes to its
 * DataCacheEntryRequested event, re-raising it to handlers added on this wrapper.
 */
#pragma warning disable //
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// DebuggerStepThrough tells the debugger to step over the bodies of this class, so stepping
    /// while debugging does not stop in the logging code.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThrough]
    [global::Eldeza.Interceptors.InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentVisibilityByFamiliesDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache
    {
        /// <summary>
        /// The six fields below all hold the same object passed to the constructor, each typed as
        /// one interface it must implement. A member forwards through the field whose interface it
        /// is routed to, so members with the same name, such as the two GetCacheEntryOrNull, reach
        /// the matching implementation.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache _untypedDataCache;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData> _typedDataCache;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase _dataCacheBase;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData> _internalDataCache;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData> _dataCacheWithCreation;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache _simpleDataCache;
        /// <summary>
        /// Receives every Debug and Warning line. Each line carries the MethodName text set at the
        /// top of the member, which names ConcurrentVisibilityByFamiliesDataCache rather than this
        /// class.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Local event that holds the handlers added through this wrapper. It is separate from the
        /// wrapped object's event, which the constructor links to it through the forwarding method
        /// below.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData>.DataCacheEntryRequested
        {
            // Adding a handler logs its text form, which for a delegate is its type name, and
            // combines it into the local event only. The handler is not passed on to the wrapped
            // cache. A null handler interpolates as empty text, so the argument reads "value = "
            // followed by a space.
            add
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.add_DataCacheEntryRequested";
                var stringBuilder = new global::System.Text.StringBuilder();
                stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
                // The stopwatch starts after the "is called" line and stops before the "returns"
                // line, so the logged milliseconds cover only the forwarded work. Every member
                // below uses the same ordering.
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception exception)
                {
                    // On failure no elapsed time is logged. The exception goes out as a structured
                    // property through {@Exception}, and the bare throw keeps its original stack
                    // trace for the caller.
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
            // Removal mirrors add and only detaches the handler from the local event. Removing a
            // handler that was never added leaves the event unchanged, as delegate subtraction
            // does.
            remove
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.remove_DataCacheEntryRequested";
                var stringBuilder = new global::System.Text.StringBuilder();
                stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// The constructor subscribes this method to the wrapped cache's DataCacheEntryRequested.
        /// It re-raises each request with the same event arguments to the local handlers. With no
        /// handlers attached, the null-conditional Invoke does nothing, and this path writes no log
        /// lines.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// __value is the cache being wrapped and must implement every interface cast below. logger
        /// is where all call lines go.
        /// </summary>
        internal CallLoggerForConcurrentVisibilityByFamiliesDataCache(
            object __value,
            global::Prisarix.Common.Logging.ILogger logger)
        {
            // The null checks come before the casts. Casting null to an interface succeeds in C#,
            // so a null __value would otherwise first surface at the event subscription below.
            global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // Each cast throws InvalidCastException if __value lacks that interface, so a
            // mismatched object fails at construction rather than on first use. All six fields end
            // up referring to the same instance.
            _untypedDataCache = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            _typedDataCache = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData>)__value;
            _dataCacheBase = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            _internalDataCache = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData>)__value;
            _dataCacheWithCreation = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData>)__value;
            _simpleDataCache = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            ((global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData>)__value).DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }
        /// <summary>
        /// Explicit implementation, reached only through an IConcurrentDataCache reference. It
        /// forwards to the untyped view and logs and returns the non-generic entry as is, null
        /// included. It logs the same method name as the public overload below, so the log text
        /// alone does not tell the two apart.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.GetCacheEntryOrNull";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result__ = _untypedDataCache.GetCacheEntryOrNull(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result__, stopWatch.ElapsedMilliseconds);
                return result__;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Public typed overload, reached through this class or the generic interfaces. It forwards
        /// to the typed view, and the entry object fills the {ReturnValue} placeholder using the
        /// logger's own formatting.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.GetCacheEntryOrNull";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result__ = _typedDataCache.GetCacheEntryOrNull(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result__, stopWatch.ElapsedMilliseconds);
                return result__;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards through the base-interface view. The bool is logged before it is returned, so
        /// each lookup's answer shows in the log.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.ContainsDataEntry";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result__ = _dataCacheBase.ContainsDataEntry(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result__, stopWatch.ElapsedMilliseconds);
                return result__;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// There is no return value, so success is logged with the elapsed time only. The id's
        /// ToString text is the only argument logged.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.EnsureCacheEntryCreated";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                _internalDataCache.EnsureCacheEntryCreated(id);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Argument text is built in parameter order, each part ending in a space. For example,
        /// with id and dataCache whose ToString give A and B, the text is
        /// "Eldeza.ModelsRepository.DataProvider.InstanceId id = A
        /// Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData dataCache = B ". The
        /// entry the wrapped cache returns is logged and passed back unchanged.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.PushData";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result__ = _internalDataCache.PushData(id, dataCache);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result__, stopWatch.ElapsedMilliseconds);
                return result__;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the entry and the new data to the internal view in the same order. A null
        /// argument is logged as empty text and passed on, with no check here.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData> entry, global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData dataCache)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.UpdateData";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData> entry = {entry} ");
            stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                _internalDataCache.UpdateData(entry, dataCache);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// This overload and the InstanceId one below log one shared method name. The argument
        /// text, which starts with the parameter's type, shows which one was called.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData> entry)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.ClearData";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                _internalDataCache.ClearData(entry);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Clears by id through the same internal view as the entry overload, so both reach the one
        /// wrapped object.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.ClearData";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                _internalDataCache.ClearData(id);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Handler and callContext are passed through untouched. If the wrapped call invokes the
        /// handler, that time is counted in the logged milliseconds. An exception from the handler
        /// that leaves the wrapped call is logged as this method's Warning.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData>> handler, TCallContext callContext)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.ForeachDataBasedOn";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            stringBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData>> handler = {handler} ");
            // typeof(TCallContext) is written as the runtime type name. For TCallContext = int and
            // callContext = 5, this part reads "System.Int32 callContext = 5 ".
            stringBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                _internalDataCache.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards through the creation view. Whatever entry comes back, found or newly added, is
        /// logged and returned, and the log does not say which.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.IProductInstanceVisibilityData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.GetOrAddDataCacheEntry";
            var stringBuilder = new global::System.Text.StringBuilder();
            stringBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
            var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result__ = _dataCacheWithCreation.GetOrAddDataCacheEntry(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result__, stopWatch.ElapsedMilliseconds);
                return result__;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// The getter is wrapped like the methods, so each read of DataId writes two Debug lines.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVisibilityByFamiliesDataCache.get_DataId";
                var stringBuilder = new global::System.Text.StringBuilder();
                // There are no parameters, so the builder stays empty and the arguments
                // placeholder receives an empty string.
                _logger.Debug("{MethodName} is called {Arguments}", methodName, stringBuilder.ToString());
                var stopWatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var result__ = _dataCacheBase.DataId;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result__, stopWatch.ElapsedMilliseconds);
                    return result__;
                }
                catch (global::System.Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                    throw;
                }
            }
        }
    }
}
#pragma warning restore //
