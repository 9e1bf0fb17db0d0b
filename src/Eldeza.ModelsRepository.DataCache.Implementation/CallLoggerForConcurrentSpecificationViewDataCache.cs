/*
 * Wraps one specification view data cache object and logs each call made through its interface
 * members. Each member writes a debug entry with its arguments and times only the call into the
 * wrapped object. It then logs the result, if there is one, with the elapsed milliseconds, or logs
 * a warning on an exception and rethrows it. The constructor casts the single wrapped object to
 * six cache interfaces, and each member delegates through the view whose interface declares it, so
 * all calls reach the same instance. The wrapped cache's DataCacheEntryRequested event is
 * forwarded: the constructor subscribes a private relay that re-raises it to handlers added
 * through this wrapper.
 */
using System;
using System.Diagnostics;
using System.Text;
using Prisarix.Common.Logging;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.ProductViews;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    #region CallLoggerForConcurrentSpecificationViewDataCache
    /// <summary>
    /// The debugger steps over this class's code, so stepping into a cache call through the wrapper
    /// does not stop in these logging bodies.
    /// </summary>
    [DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentSpecificationViewDataCache
    : IConcurrentDataCacheInternal<ISpecificationViewData>
    ,IConcurrentDataCacheWithCreation<ISpecificationViewData>
    ,IConcurrentSimpleDataCache
    {    
        #region Data members
        /// <summary>
        /// Six typed views of the same constructor argument. GetCacheEntryOrNull uses __item0 or
        /// __item1 depending on the interface called. ContainsDataEntry and DataId use __item2, the
        /// entry and data methods use __item3, and GetOrAddDataCacheEntry uses __item4.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<ISpecificationViewData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<ISpecificationViewData> __item3;
        private readonly IConcurrentDataCacheWithCreation<ISpecificationViewData> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Shared by every member and assigned once in the constructor, before the casts.
        /// </summary>
        private readonly ILogger _logger;
        #endregion
        #region Events
        /// <summary>
        /// Holds only the handlers added through this wrapper, and only the relay method below
        /// raises it. The wrapped cache never sees these handlers directly.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// An explicit interface event, so a caller must hold the wrapper as
        /// IConcurrentDataCacheInternal to subscribe. Adding or removing changes only this
        /// wrapper's list, and the wrapped cache keeps its single subscription to the relay.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<ISpecificationViewData>.DataCacheEntryRequested
        {
            add
            {
                string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.add_DataCacheEntryRequested";
                var __parametersBuilder__ = new StringBuilder();
                // The handler is written through its ToString, which for a delegate gives its type
                // name. A null value interpolates as an empty string.
                __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
                _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
                // The stopwatch starts after the entry log is written, so the reported time covers
                // the subscription alone and excludes building and writing the log line.
                var __sw__ = Stopwatch.StartNew();
                try
                {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __sw__.Stop();
                    _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
                }
                catch(Exception __ex__)
                {
                    // On failure the stopwatch is never read, so no elapsed time is logged. The
                    // bare throw rethrows the same exception with its original stack trace.
                    _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
            remove
            {
                string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.remove_DataCacheEntryRequested";
                var __parametersBuilder__ = new StringBuilder();
                __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? {nameof(value)} = {value} ");
                _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
                var __sw__ = Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added leaves the delegate list unchanged
                    // and does not throw, by C# delegate removal rules.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __sw__.Stop();
                    _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
                }
                catch(Exception __ex__)
                {
                    _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        /// <summary>
        /// The target the constructor attaches to the wrapped cache's event. If no handler has been
        /// added through the wrapper, the null-conditional call does nothing. Otherwise each
        /// handler receives the same eventArgs the wrapped cache raised.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        #endregion
        #region ctor
        /// <summary>
        /// __value is typed object and must implement all six interfaces. Otherwise the first cast
        /// it fails throws InvalidCastException and no wrapper is returned.
        /// </summary>
        internal CallLoggerForConcurrentSpecificationViewDataCache(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            
            __item0 = (IConcurrentDataCache)__value;
            __item1 = (IConcurrentDataCache<ISpecificationViewData>)__value;
            __item2 = (IConcurrentDataCacheBase)__value;
            __item3 = (IConcurrentDataCacheInternal<ISpecificationViewData>)__value;
            __item4 = (IConcurrentDataCacheWithCreation<ISpecificationViewData>)__value;
            __item5 = (IConcurrentSimpleDataCache)__value;
            
            // From here on the wrapped cache holds a reference to this wrapper through the relay
            // delegate, and no code in this class detaches it.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
            
        }
        #endregion
        #region IConcurrentDataCache implementation
        /// <summary>
        /// The non-generic IConcurrentDataCache version, reached only through a reference of that
        /// interface type. It returns the untyped entry from __item0, and a null result is logged
        /// and returned as is.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
        {
            // The logged name is ConcurrentSpecificationViewDataCache rather than this class's
            // name. Both GetCacheEntryOrNull overloads log the same text, so their log lines
            // differ only in the type of the returned entry.
            string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.GetCacheEntryOrNull";
            var __parametersBuilder__ = new StringBuilder();
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
            var __sw__ = Stopwatch.StartNew();
            try
            {
                IDataCacheEntry __result__ = __item0.GetCacheEntryOrNull(instanceId);
                __sw__.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
                return __result__;
            }
            catch(Exception __ex__)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// The typed version called through the class or the generic interface, delegating to
        /// __item1. A caller holding IConcurrentDataCache reaches the method above instead,
        /// although both look up the same instanceId on the same object.
        /// </summary>
        public IDataCacheEntry<ISpecificationViewData> GetCacheEntryOrNull(InstanceId instanceId)
        {
            string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.GetCacheEntryOrNull";
            var __parametersBuilder__ = new StringBuilder();
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
            var __sw__ = Stopwatch.StartNew();
            try
            {
                IDataCacheEntry<ISpecificationViewData> __result__ = __item1.GetCacheEntryOrNull(instanceId);
                __sw__.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
                return __result__;
            }
            catch(Exception __ex__)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// Delegates to the base view __item2 and logs the returned true or false alongside the
        /// elapsed time.
        /// </summary>
        public bool ContainsDataEntry(InstanceId instanceId)
        {
            string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.ContainsDataEntry";
            var __parametersBuilder__ = new StringBuilder();
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
            var __sw__ = Stopwatch.StartNew();
            try
            {
                var __result__ = __item2.ContainsDataEntry(instanceId);
                __sw__.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
                return __result__;
            }
            catch(Exception __ex__)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// Delegates to __item3. With no return value, the success log carries only the elapsed
        /// time.
        /// </summary>
        public void EnsureCacheEntryCreated(InstanceId id)
        {
            string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.EnsureCacheEntryCreated";
            var __parametersBuilder__ = new StringBuilder();
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
            var __sw__ = Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                __sw__.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
            }
            catch(Exception __ex__)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// Both arguments are turned into text before the try block. An exception thrown by the
        /// data object's ToString therefore escapes without the warning log, and the wrapped cache
        /// is never called.
        /// </summary>
        public IDataCacheEntry<ISpecificationViewData> PushData(InstanceId id,ISpecificationViewData dataCache)
        {
            string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.PushData";
            var __parametersBuilder__ = new StringBuilder();
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataCache.ProductViews.ISpecificationViewData {nameof(dataCache)} = {dataCache} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
            var __sw__ = Stopwatch.StartNew();
            try
            {
                // The entry returned by the wrapped cache is handed back unchanged, so callers get
                // the same object the inner PushData produced.
                var    __result__ = __item3.PushData(id, dataCache);
                __sw__.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
                return __result__;
            }
            catch(Exception __ex__)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// Passes the entry and the new data straight to __item3 without checking that the entry
        /// came from this cache.
        /// </summary>
        public void UpdateData(IDataCacheEntry<ISpecificationViewData> entry,ISpecificationViewData dataCache)
        {
            string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.UpdateData";
            var __parametersBuilder__ = new StringBuilder();
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpecificationViewData> {nameof(entry)} = {entry} ");
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataCache.ProductViews.ISpecificationViewData {nameof(dataCache)} = {dataCache} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
            var __sw__ = Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                __sw__.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
            }
            catch(Exception __ex__)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// Shares the logged name ClearData with the InstanceId overload below. The Arguments text
        /// tells them apart: here it shows the entry type, there an InstanceId.
        /// </summary>
        public void ClearData(IDataCacheEntry<ISpecificationViewData> entry)
        {
            string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.ClearData";
            var __parametersBuilder__ = new StringBuilder();
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpecificationViewData> {nameof(entry)} = {entry} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
            var __sw__ = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                __sw__.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
            }
            catch(Exception __ex__)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// Clears by identifier through __item3. Whether a missing id is an error is left to the
        /// wrapped cache, whose exception, if any, is logged and rethrown.
        /// </summary>
        public void ClearData(InstanceId id)
        {
            string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.ClearData";
            var __parametersBuilder__ = new StringBuilder();
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(id)} = {id} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
            var __sw__ = Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                __sw__.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
            }
            catch(Exception __ex__)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// The handler and callContext are forwarded unchanged, and TCallContext is passed
        /// explicitly, so the inner call is made with the same closed generic type.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId,Action<TCallContext,IDataCacheEntry<ISpecificationViewData>> handler,TCallContext callContext)
        {
            string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.ForeachDataBasedOn";
            var __parametersBuilder__ = new StringBuilder();
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            __parametersBuilder__.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductViews.ISpecificationViewData>> {nameof(handler)} = {handler} ");
            // Unlike the other parameters, whose type names are fixed text, this writes the
            // runtime type argument. For example, a string context logs as System.String followed
            // by the context value.
            __parametersBuilder__.Append($"{typeof(TCallContext)} {nameof(callContext)} = {callContext} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
            var __sw__ = Stopwatch.StartNew();
            try
            {
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                __sw__.Stop();
                // The time logged here spans the whole iteration, including every handler
                // invocation the wrapped cache performs.
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", __methodName__, __sw__.ElapsedMilliseconds);
            }
            catch(Exception __ex__)
            {
                // An exception that reaches this method, including one thrown by the handler and
                // not caught by the wrapped cache, is logged under ForeachDataBasedOn.
                _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// Reached through IConcurrentDataCacheWithCreation, and delegates to __item4 rather than
        /// __item3 even though both views refer to the same object.
        /// </summary>
        public IDataCacheEntry<ISpecificationViewData> GetOrAddDataCacheEntry(InstanceId instanceId)
        {
            string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.GetOrAddDataCacheEntry";
            var __parametersBuilder__ = new StringBuilder();
            __parametersBuilder__.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId {nameof(instanceId)} = {instanceId} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
            var __sw__ = Stopwatch.StartNew();
            try
            {
                IDataCacheEntry<ISpecificationViewData> __result__ = __item4.GetOrAddDataCacheEntry(instanceId);
                __sw__.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
                return __result__;
            }
            catch(Exception __ex__)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                throw;
            }
        }
        /// <summary>
        /// A property getter wrapped like a method and logged under the name get_DataId.
        /// </summary>
        public Type DataId
        {
            get
            {
                string __methodName__ = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSpecificationViewDataCache.get_DataId";
                var __parametersBuilder__ = new StringBuilder();
                // The getter has no parameters, so the builder is empty and the Arguments
                // placeholder receives an empty string.
                _logger.Debug(@"{MethodName} is called {Arguments}", __methodName__, __parametersBuilder__.ToString());
                var __sw__ = Stopwatch.StartNew();
                try
                {
                    // Read through the base view __item2. The returned Type is logged through its
                    // ToString before being returned.
                    var __result__ = __item2.DataId;
                    __sw__.Stop();
                    _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName__, __result__, __sw__.ElapsedMilliseconds);
                    return __result__;
                }
                catch(Exception __ex__)
                {
                    _logger.Warning(@"{MethodName} throws {@Exception}", __methodName__, __ex__);
                    throw;
                }
            }
        }
        #endregion
    }
    #endregion
}
