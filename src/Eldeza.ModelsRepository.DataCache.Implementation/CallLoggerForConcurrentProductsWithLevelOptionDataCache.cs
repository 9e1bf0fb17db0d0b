/*
 * Wraps one data cache object for IProductsWithLevelOptionData and forwards every interface member
 * to it. Before each call it writes a Debug entry with the arguments, and after the call another
 * with the result and the elapsed milliseconds. The constructor casts the single wrapped object to
 * six interface views, and each member forwards through the view of the interface that declares
 * it, so every call reaches the same instance. Exceptions from the wrapped object are logged as
 * Warning and rethrown unchanged. DataCacheEntryRequested is relayed: the wrapped object's event
 * feeds a private event that callers subscribe to on this wrapper.
 */
using System;
using Eldeza.Interceptors;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProvider;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{

    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these forwarding bodies rather than stop
    /// inside them.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClass]
    internal sealed class CallLoggerForConcurrentProductsWithLevelOptionDataCache : IConcurrentDataCacheInternal<IProductsWithLevelOptionData>, IConcurrentDataCacheWithCreation<IProductsWithLevelOptionData>, IConcurrentDataCache<IProductsWithLevelOptionData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
    {
        /// <summary>
        /// Receives every call, return and exception entry; it is assigned once in the constructor
        /// after its null check, so members never see it null.
        /// </summary>
        private readonly ILogger _logger;

        /// <summary>
        /// Holds the handlers subscribed through this wrapper. It is separate from the wrapped
        /// object's event, which only the relay method below listens to.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// Explicit implementation, reachable only through an
        /// IConcurrentDataCacheInternal&lt;IProductsWithLevelOptionData&gt; reference; add and
        /// remove change only the private event above, never the wrapped object's subscriptions.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IProductsWithLevelOptionData>.DataCacheEntryRequested
        {
            add
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.add_DataCacheEntryRequested";
                var argumentString = new System.Text.StringBuilder();
                // Interpolating a null handler yields empty text, so null logs as "value = " and
                // is then combined in, which leaves the event unchanged.
                argumentString.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    // The stopwatch is stopped and the timing logged only on success; when an
                    // exception escapes, no elapsed time is written, only the Warning below.
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);

                }
                catch (System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    // A bare throw keeps the original stack trace, so callers get the wrapped
                    // object's exception as if no wrapper were in between; every member below
                    // follows this same log-and-rethrow pattern.
                    throw;
                }
            }
            remove
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.remove_DataCacheEntryRequested";
                var argumentString = new System.Text.StringBuilder();
                argumentString.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added, or null, leaves the event as it
                    // was.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);
                }
                catch (System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Attached to the wrapped object's event by the constructor, so whenever that object
        /// raises DataCacheEntryRequested the same event args reach this wrapper's subscribers;
        /// with none subscribed the null-conditional call does nothing. Unlike the other members,
        /// this relay writes no log entry.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// Takes the wrapped object as plain object and requires it to implement all six
        /// interfaces. Example: an object implementing every interface except
        /// IConcurrentSimpleDataCache passes both null checks and the first five casts, then throws
        /// InvalidCastException at the last cast, before the event subscription, so no relay is
        /// attached.
        /// </summary>
        internal CallLoggerForConcurrentProductsWithLevelOptionDataCache(object __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull<object>(__value, "__value");
            Guard.ThrowIf.Argument.IsNull<ILogger>(logger, "logger");
            this._logger = logger;
            this.__item0 = (IConcurrentDataCache)__value;
            this.__item1 = (IConcurrentDataCache<IProductsWithLevelOptionData>)__value;
            this.__item2 = (IConcurrentDataCacheBase)__value;
            this.__item3 = (IConcurrentDataCacheInternal<IProductsWithLevelOptionData>)__value;
            this.__item4 = (IConcurrentDataCacheWithCreation<IProductsWithLevelOptionData>)__value;
            this.__item5 = (IConcurrentSimpleDataCache)__value;
            // Subscribing last means the relay is attached only after every cast has succeeded;
            // from then on the wrapped object holds a reference to this wrapper through the
            // handler.
            this.__item3.DataCacheEntryRequested += this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }
        /// <summary>
        /// Explicit implementation for the non-generic IConcurrentDataCache, returning the untyped
        /// IDataCacheEntry through __item0; it logs the same method name as the generic overload
        /// below, so the two look alike in the log.
        /// </summary>
        Eldeza.ModelsRepository.DataCache.IDataCacheEntry Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.GetCacheEntryOrNull";
            var argumentString = new System.Text.StringBuilder();
            // Arguments are turned into one string with ToString at call time, while the return
            // value is handed to the logger as a structured property.
            argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item0.GetCacheEntryOrNull(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopWatch.ElapsedMilliseconds);
                return __result;

            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Typed lookup through __item1; whatever comes back, null included, is logged and returned
        /// unchanged.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithLevelOptionData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.GetCacheEntryOrNull";
            var argumentString = new System.Text.StringBuilder();
            argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item1.GetCacheEntryOrNull(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopWatch.ElapsedMilliseconds);
                return __result;

            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Goes through the IConcurrentDataCacheBase view, as DataId does.
        /// </summary>
        public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.ContainsDataEntry";
            var argumentString = new System.Text.StringBuilder();
            argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item2.ContainsDataEntry(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopWatch.ElapsedMilliseconds);
                return __result;

            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// This member and PushData, UpdateData, both ClearData overloads and ForeachDataBasedOn go
        /// through __item3, the IConcurrentDataCacheInternal view; void members log a return line
        /// without a value.
        /// </summary>
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.EnsureCacheEntryCreated";
            var argumentString = new System.Text.StringBuilder();
            argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.EnsureCacheEntryCreated(id);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);

            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Both id and the data object are logged through their ToString, so the Debug line shows
        /// whatever text the data type produces; the entry the wrapped object returns is passed
        /// back as is.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithLevelOptionData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, IProductsWithLevelOptionData dataCache)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.PushData";
            var argumentString = new System.Text.StringBuilder();
            argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            argumentString.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithLevelOptionData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item3.PushData(id, dataCache);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopWatch.ElapsedMilliseconds);
                return __result;

            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The entry and the data are forwarded exactly as received; the wrapper adds no checks of
        /// its own.
        /// </summary>
        public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithLevelOptionData> entry, IProductsWithLevelOptionData dataCache)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.UpdateData";
            var argumentString = new System.Text.StringBuilder();
            argumentString.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithLevelOptionData> entry = {entry} ");
            argumentString.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithLevelOptionData dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.UpdateData(entry, dataCache);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);

            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Two ClearData overloads, one taking a cache entry and one an InstanceId; both log the
        /// same method name, so only the argument text tells them apart.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithLevelOptionData> entry)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.ClearData";
            var argumentString = new System.Text.StringBuilder();
            argumentString.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithLevelOptionData> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(entry);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);

            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.ClearData";
            var argumentString = new System.Text.StringBuilder();
            argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(id);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);

            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// The handler and callContext are forwarded unchanged; the logged duration covers the
        /// whole call on the wrapped object, including whatever it does with them.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithLevelOptionData>> handler, TCallContext callContext)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.ForeachDataBasedOn";
            var argumentString = new System.Text.StringBuilder();
            argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            argumentString.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithLevelOptionData>> handler = {handler} ");
            // typeof(TCallContext) renders the type argument; for example, TCallContext = int with
            // value 5 logs "System.Int32 callContext = 5".
            argumentString.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopWatch.ElapsedMilliseconds);

            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// Goes through __item4, the IConcurrentDataCacheWithCreation view, and is the only member
        /// that uses it.
        /// </summary>
        public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithLevelOptionData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.GetOrAddDataCacheEntry";
            var argumentString = new System.Text.StringBuilder();
            argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopWatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = this.__item4.GetOrAddDataCacheEntry(instanceId);
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopWatch.ElapsedMilliseconds);
                return __result;

            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                throw;
            }
        }
        /// <summary>
        /// With no arguments the builder stays empty, so the "is called" entry carries an empty
        /// Arguments value; the Type read from __item2 is then logged and returned.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithLevelOptionDataCache.get_DataId";
                var argumentString = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
                var stopWatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result = this.__item2.DataId;
                    stopWatch.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, __result, stopWatch.ElapsedMilliseconds);
                    return __result;

                }
                catch (System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", methodName, ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// All six fields refer to the same object passed to the constructor, each typed as one
        /// implemented interface, so members call it without casting again.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<IProductsWithLevelOptionData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<IProductsWithLevelOptionData> __item3;
        private readonly IConcurrentDataCacheWithCreation<IProductsWithLevelOptionData> __item4;
        /// <summary>
        /// Its cast in the constructor makes IConcurrentSimpleDataCache a requirement on the
        /// wrapped object.
        /// </summary>
        private readonly IConcurrentSimpleDataCache __item5;
    }
}
