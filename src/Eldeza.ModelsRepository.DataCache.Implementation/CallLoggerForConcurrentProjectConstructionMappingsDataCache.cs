/*
 * Wraps one cache object behind the IConcurrentDataCacheInternal interface for
 * ProjectConstructionMappingsData and logs every call made through the wrapper. Each member builds
 * a method name and an argument string, logs them at debug level, and starts a stopwatch. It then
 * forwards the call to the wrapped object through one of several interface-typed references to
 * that same object. On success it logs the return value, if any, and the elapsed milliseconds; on
 * failure it logs a warning with the exception and rethrows it unchanged. The wrapped object's
 * DataCacheEntryRequested event is relayed through a private event that the constructor wires up,
 * so handlers added to the wrapper fire when the wrapped object raises its event.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    using System;
    using System.Diagnostics;
    using System.Text;

    using Prisarix.Common.Guard;
    using Prisarix.Common.Logging;

    using Eldeza.Interceptors;

    using Constructions;

    /// <summary>
    /// DebuggerStepThrough makes the debugger step through these wrapper bodies instead of stopping
    /// inside them.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProjectConstructionMappingsDataCache:
        IConcurrentDataCacheInternal<ProjectConstructionMappingsData>
    {
        /// <summary>
        /// These fields all hold the same constructor argument, each cast to a different interface,
        /// and each member calls through the field whose interface declares it. For example,
        /// ContainsDataEntry and DataId use __item2, GetOrAddDataCacheEntry uses __item4, and the
        /// mutating members use __item3.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<ProjectConstructionMappingsData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<ProjectConstructionMappingsData> __item3;
        private readonly IConcurrentDataCacheWithCreation<ProjectConstructionMappingsData> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives every debug line (call, return and timing) and every warning line (exception)
        /// written by the members below.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Holds the handlers added through this wrapper's explicit interface event. It is separate
        /// from the wrapped object's event, which only ever sees the forwarding method below as its
        /// subscriber.
        /// </summary>
        private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Subscribed to the wrapped object's DataCacheEntryRequested in the constructor, so the
        /// wrapped object raising its event ends up invoking the handlers stored in the private
        /// event above.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional call means a raise with no handlers added to the wrapper does
            // nothing instead of throwing.
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// The argument must be non-null and must implement all six interfaces. A direct cast
        /// throws InvalidCastException at the first interface it lacks, so a half-initialized
        /// wrapper is never returned.
        /// </summary>
        internal CallLoggerForConcurrentProjectConstructionMappingsDataCache(Object __value, ILogger logger)
        {
            // Checked before the casts because casting null to an interface succeeds and would
            // leave every field null, deferring the failure to the first forwarded call.
            Guard.ThrowIf.Argument.IsNull(__value);
            Guard.ThrowIf.Argument.IsNull(logger);
            _logger = logger;
            __item0 = (IConcurrentDataCache)__value;
            __item1 = (IConcurrentDataCache<ProjectConstructionMappingsData>)__value;
            __item2 = (IConcurrentDataCacheBase)__value;
            __item3 = (IConcurrentDataCacheInternal<ProjectConstructionMappingsData>)__value;
            __item4 = (IConcurrentDataCacheWithCreation<ProjectConstructionMappingsData>)__value;
            __item5 = (IConcurrentSimpleDataCache)__value;
            // Subscribing here makes the wrapped object's event hold a delegate that references
            // this wrapper, so relaying starts as soon as construction finishes.
            __item3.DataCacheEntryRequested+=Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        /// <summary>
        /// Explicit implementation, so it is reachable only through the
        /// IConcurrentDataCacheInternal interface. Handlers attach to the private relay event, not
        /// directly to the wrapped object.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<ProjectConstructionMappingsData>.DataCacheEntryRequested
        {
            add
            {
                String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.add_DataCacheEntryRequested";
                StringBuilder commonArguments=new StringBuilder();
                // Interpolating a delegate uses its ToString, which for delegates yields the type
                // name rather than the target method.
                commonArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            // The stopwatch starts after argument formatting and the first debug log, so elapsed
            // time covers only the forwarded work. An exception thrown while formatting or logging
            // happens before the try and propagates without a warning line.
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                // Combining a null value leaves the handler list unchanged.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
            }
            remove
            {
                String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.remove_DataCacheEntryRequested";
                StringBuilder commonArguments=new StringBuilder();
                commonArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                // Removing a handler that was never added leaves the list unchanged and does not
                // throw.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
            }
        }
        /// <summary>
        /// Explicit non-generic overload that forwards through __item0 and returns the non-generic
        /// entry type. It logs the same method name as the public generic overload below, so log
        /// lines from the two cannot be told apart by name.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.GetCacheEntryOrNull";
            // The argument text is built eagerly with string interpolation, so instanceId's
            // ToString runs on every call even when debug output is not written.
            StringBuilder commonArguments=new StringBuilder();
            commonArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                IDataCacheEntry __ReturnValue__=__item0.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ReturnValue__, stopwatch.ElapsedMilliseconds);
                return __ReturnValue__;
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                // A bare throw rethrows the original exception with its stack trace, so callers
                // see exactly what the wrapped object threw, with one warning logged here first.
                throw;
            }
        }
        /// <summary>
        /// Generic overload forwarded through __item1. A null result, meaning no entry for the id,
        /// is logged and returned as is.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Constructions.ProjectConstructionMappingsData>? GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.GetCacheEntryOrNull";
            StringBuilder commonArguments=new StringBuilder();
            commonArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Constructions.ProjectConstructionMappingsData>? __ReturnValue__=__item1.GetCacheEntryOrNull(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ReturnValue__, stopwatch.ElapsedMilliseconds);
                return __ReturnValue__;
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item2 and returns the wrapped object's answer unchanged.
        /// </summary>
        public Boolean ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.ContainsDataEntry";
            StringBuilder commonArguments=new StringBuilder();
            commonArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                Boolean __ReturnValue__=__item2.ContainsDataEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ReturnValue__, stopwatch.ElapsedMilliseconds);
                return __ReturnValue__;
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Returns nothing, so the success log carries only the elapsed time.
        /// </summary>
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.EnsureCacheEntryCreated";
            StringBuilder commonArguments=new StringBuilder();
            commonArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                __item3.EnsureCacheEntryCreated(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Both arguments are formatted before the call, so ProjectConstructionMappingsData's
        /// ToString runs even if the push later fails. The entry returned by the wrapped object is
        /// passed back unchanged.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Constructions.ProjectConstructionMappingsData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.Constructions.ProjectConstructionMappingsData dataCache)
        {
            String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.PushData";
            StringBuilder commonArguments=new StringBuilder();
            commonArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            commonArguments.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProjectConstructionMappingsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Constructions.ProjectConstructionMappingsData> __ReturnValue__=__item3.PushData(id, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ReturnValue__, stopwatch.ElapsedMilliseconds);
                return __ReturnValue__;
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// The entry passed in goes to the wrapped object as is. The wrapper does not check that
        /// the entry came from this cache.
        /// </summary>
        public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Constructions.ProjectConstructionMappingsData> entry, Eldeza.ModelsRepository.DataCache.Constructions.ProjectConstructionMappingsData dataCache)
        {
            String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.UpdateData";
            StringBuilder commonArguments=new StringBuilder();
            commonArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProjectConstructionMappingsData> entry = {entry} ");
            commonArguments.Append($"Eldeza.ModelsRepository.DataCache.Constructions.ProjectConstructionMappingsData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                __item3.UpdateData(entry, dataCache);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Overload taking an entry. It shares its logged method name with the id-based overload
        /// below.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Constructions.ProjectConstructionMappingsData> entry)
        {
            String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.ClearData";
            StringBuilder commonArguments=new StringBuilder();
            commonArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProjectConstructionMappingsData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                __item3.ClearData(entry);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Overload taking an id, forwarded through __item3 like the entry-based overload.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.ClearData";
            StringBuilder commonArguments=new StringBuilder();
            commonArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                __item3.ClearData(id);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// The handler runs inside the forwarded call. Its time is therefore included in the logged
        /// elapsed milliseconds, and an exception it throws is logged here as thrown by
        /// ForeachDataBasedOn before being rethrown.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Constructions.ProjectConstructionMappingsData>> handler, TCallContext callContext)
        {
            String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.ForeachDataBasedOn";
            StringBuilder commonArguments=new StringBuilder();
            commonArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            commonArguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Constructions.ProjectConstructionMappingsData>> handler = {handler} ");
            // typeof(TCallContext) prints the closed generic argument type, for example
            // System.String when TCallContext is string. A null callContext interpolates as empty
            // text.
            commonArguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                __item3.ForeachDataBasedOn(instanceId, handler, callContext);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item4. Whether the entry was found or created is decided by the
        /// wrapped object, and the wrapper logs the result either way.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Constructions.ProjectConstructionMappingsData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.GetOrAddDataCacheEntry";
            StringBuilder commonArguments=new StringBuilder();
            commonArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Constructions.ProjectConstructionMappingsData> __ReturnValue__=__item4.GetOrAddDataCacheEntry(instanceId);
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ReturnValue__, stopwatch.ElapsedMilliseconds);
                return __ReturnValue__;
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
        }
        /// <summary>
        /// Getter forwarded through __item2. It logs with an empty argument string because the
        /// argument builder is never appended to.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                String methodName=@"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProjectConstructionMappingsDataCache.get_DataId";
                StringBuilder commonArguments=new StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, commonArguments.ToString());
            Stopwatch stopwatch = Stopwatch.StartNew();
            try
            {

                System.Type __ReturnValue__=__item2.DataId;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __ReturnValue__, stopwatch.ElapsedMilliseconds);
                return __ReturnValue__;
            }
            catch(Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, __ex);
                throw;
            }
            }
        }
    }
}
