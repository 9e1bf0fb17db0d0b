/*
 * Wraps a cache of product-instance user-defined layer data, and a controller for that cache, in
 * decorators that log calls. Each method and property follows the same path: it builds a text of
 * its argument values and logs it at debug level, then starts a stopwatch and calls the wrapped
 * object. On success it logs the result, if there is one, and the elapsed milliseconds. If the
 * inner call throws, the exception is logged as a warning and rethrown, so callers see the same
 * failure as without the wrapper. Subscribing to the entry-requested event attaches to the
 * wrapper's own event instead, and the wrapper raises that event whenever the inner cache raises
 * its own.
 */
using System;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;
using Prisarix.Collections.WriteProtected.ReadOnly.List;
using Eldeza.ModelsRepository.BasicData.DwgViewTemplate;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Logging decorator over one cache object seen through six interface views. The debugger steps
    /// through its members instead of into them. All six fields refer to the same object, so the
    /// view a member forwards through only picks which interface member is called, not which object
    /// receives it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentProductInstanceUserDefinedLayersDataCache : IConcurrentDataCacheInternal<ProductInstanceUserDefinedLayersData>, IConcurrentDataCacheWithCreation<ProductInstanceUserDefinedLayersData>, IConcurrentDataCache<ProductInstanceUserDefinedLayersData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
    {
        /// <summary>
        /// Each of the six fields holds the same wrapped object cast to a different interface, set
        /// once in the constructor. A member forwards through the field whose interface exposes the
        /// member it calls.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<ProductInstanceUserDefinedLayersData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<ProductInstanceUserDefinedLayersData> __item3;
        private readonly IConcurrentDataCacheWithCreation<ProductInstanceUserDefinedLayersData> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Shared by every member for its call line, its result and timing line, and its warning
        /// line.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Takes the inner cache as a plain object and casts it to each interface in turn. An
        /// object lacking any of the six makes the constructor throw InvalidCastException at that
        /// cast, before the event subscription is made.
        /// </summary>
        internal CallLoggerForConcurrentProductInstanceUserDefinedLayersDataCache(object __value, ILogger logger)
        {
            // Without this check a null value would pass all six casts, since casting null to an
            // interface yields null. It would then fail only at the event subscription below, with
            // a less helpful exception.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = (IConcurrentDataCache)__value;
            this.__item1 = (IConcurrentDataCache<ProductInstanceUserDefinedLayersData>)__value;
            this.__item2 = (IConcurrentDataCacheBase)__value;
            this.__item3 = (IConcurrentDataCacheInternal<ProductInstanceUserDefinedLayersData>)__value;
            this.__item4 = (IConcurrentDataCacheWithCreation<ProductInstanceUserDefinedLayersData>)__value;
            this.__item5 = (IConcurrentSimpleDataCache)__value;
            // Subscribes once, at construction, to the inner cache's entry-requested event, so
            // that every raise there reaches the relay handler below and is passed on to the
            // wrapper's own subscribers. The subscription goes through __item3 because the event
            // belongs to the internal interface that is implemented explicitly here.
            this.__item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        #region public implementation of IConcurrentDataCacheInternal
        /// <summary>
        /// Backing event for handlers added through the wrapper. It is null while nobody has
        /// subscribed, and the relay handler allows for that.
        /// </summary>
        private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit implementation, so the event can only be reached through the internal
        /// interface. Add and remove change the wrapper's backing event, not the inner cache's.
        /// Interpolating a delegate prints its type name, so the log shows which kind of handler
        /// was added but not which method it targets.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<ProductInstanceUserDefinedLayersData>.DataCacheEntryRequested
        {
            add
            {
                string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.add_DataCacheEntryRequested";
                // The argument text is built on every call, even when debug output is disabled, so
                // each argument's ToString runs on every call whether or not the line is written.
                StringBuilder __arguments = new StringBuilder();
                __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                // The stopwatch starts after the call line is written, so the time spent logging
                // the arguments is not counted.
                System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Adding the same handler twice makes it run twice for each raise. Handlers
                    // run in the order they were added.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __stopwatch.Stop();
                    this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __exception)
                {
                    // Logs at warning level, then rethrows with a bare throw so the original stack
                    // trace is kept. No elapsed time is logged on this path.
                    this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
            remove
            {
                string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.remove_DataCacheEntryRequested";
                StringBuilder __arguments = new StringBuilder();
                __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing takes out the most recently added occurrence of an equal handler.
                    // Removing a handler that was never added leaves the event unchanged and
                    // raises no error.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __stopwatch.Stop();
                    this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
                }
                catch (Exception __exception)
                {
                    this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Relay from the inner cache's event to the wrapper's subscribers. It passes the same
        /// event args object through and writes no log line. With no subscribers the
        /// null-conditional invoke skips the call. An exception thrown by a subscriber propagates
        /// back into the inner cache's raise.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        #endregion
        #region public implementation of IConcurrentDataCache
        /// <summary>
        /// Non-generic lookup, forwarded through __item0. It returns whatever the inner call gives,
        /// null included, and logs that value as the return value.
        /// </summary>
        IDataCacheEntry? IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.GetCacheEntryOrNull";
            // Because the argument text is captured before the inner call, the input is on record
            // even when that call throws.
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            // ElapsedMilliseconds counts whole milliseconds, so a call that takes 0.7 ms logs as 0
            // and one that takes 12.9 ms logs as 12.
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result__ = this.__item0.GetCacheEntryOrNull(instanceId);
                // Stopping the watch before the result line is written keeps the cost of
                // formatting the result out of the logged time.
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __stopwatch.ElapsedMilliseconds);
                return __result__;
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through the base-interface view (__item2). The boolean answer is logged as the
        /// return value.
        /// </summary>
        public bool ContainsDataEntry(InstanceId instanceId)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.ContainsDataEntry";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result__ = this.__item2.ContainsDataEntry(instanceId);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __stopwatch.ElapsedMilliseconds);
                return __result__;
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        #endregion
        #region public implementation of IConcurrentDataCacheBase
        /// <summary>
        /// Property reads are logged like methods, under the name get_DataId and with an empty
        /// argument text. Each read of DataId therefore writes two debug lines, or one line plus a
        /// warning if the read throws.
        /// </summary>
        public Type DataId
        {
            get
            {
                string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.get_DataId";
                StringBuilder __arguments = new StringBuilder();
                this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    var __result__ = this.__item2.DataId;
                    __stopwatch.Stop();
                    this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __stopwatch.ElapsedMilliseconds);
                    return __result__;
                }
                catch (Exception __exception)
                {
                    this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                    throw;
                }
            }
        }
        #endregion
        #region public implementation of IConcurrentSimpleDataCache
        /// <summary>
        /// Forwarded through __item3. As a void method it logs only the elapsed time on success,
        /// with no return value.
        /// </summary>
        public void EnsureCacheEntryCreated(InstanceId id)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.EnsureCacheEntryCreated";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.EnsureCacheEntryCreated(id);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        #endregion
        #region public implementation of IConcurrentDataCache<ProductInstanceUserDefinedLayersData>
        /// <summary>
        /// Typed lookup through __item1. It logs the same method name as the non-generic lookup
        /// above, so the method-name text alone does not tell the two calls apart in the log.
        /// </summary>
        public IDataCacheEntry<ProductInstanceUserDefinedLayersData>? GetCacheEntryOrNull(InstanceId instanceId)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.GetCacheEntryOrNull";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result__ = this.__item1.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __stopwatch.ElapsedMilliseconds);
                return __result__;
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        #endregion
        #region public implementation of IConcurrentDataCacheWithCreation<ProductInstanceUserDefinedLayersData>
        /// <summary>
        /// Forwarded through __item4. Unlike the lookups, its return type is not nullable.
        /// </summary>
        public IDataCacheEntry<ProductInstanceUserDefinedLayersData> GetOrAddDataCacheEntry(InstanceId instanceId)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.GetOrAddDataCacheEntry";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result__ = this.__item4.GetOrAddDataCacheEntry(instanceId);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __stopwatch.ElapsedMilliseconds);
                return __result__;
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        #endregion
        #region public implementation of IConcurrentDataCacheInternal<ProductInstanceUserDefinedLayersData>
        /// <summary>
        /// Both ClearData overloads log the same method name. The argument label, either "entry ="
        /// or "id =", shows which overload ran.
        /// </summary>
        public void ClearData(IDataCacheEntry<ProductInstanceUserDefinedLayersData> entry)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.ClearData";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductInstanceUserDefinedLayersData> entry = {entry} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(entry);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        public void ClearData(InstanceId id)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.ClearData";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(id);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// The handler and the call context are passed on as they are, so any calls the inner cache
        /// makes to the handler go straight to the caller's delegate. The wrapper logs only around
        /// the whole call, so its elapsed time includes any handler runs. An exception from a
        /// handler that reaches this frame is logged as a warning here before it is rethrown.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<ProductInstanceUserDefinedLayersData>> handler, TCallContext callContext)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.ForeachDataBasedOn";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductInstanceUserDefinedLayersData>> handler = {handler} ");
            // The generic type is printed through Type.ToString. For example, with TCallContext as
            // int and callContext as 5, the text reads "System.Int32 callContext = 5 ".
            __arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards the id and the new data through __item3 and logs the entry that comes back. The
        /// data object's ToString runs while the argument text is built, before the inner call.
        /// </summary>
        public IDataCacheEntry<ProductInstanceUserDefinedLayersData> PushData(InstanceId id, ProductInstanceUserDefinedLayersData dataCache)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.PushData";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.ProductInstanceUserDefinedLayersData dataCache = {dataCache} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result__ = this.__item3.PushData(id, dataCache);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result__, __stopwatch.ElapsedMilliseconds);
                return __result__;
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        /// <summary>
        /// Forwarded through __item3. As a void method it logs only the elapsed time on success,
        /// with no return value.
        /// </summary>
        public void UpdateData(IDataCacheEntry<ProductInstanceUserDefinedLayersData> entry, ProductInstanceUserDefinedLayersData dataCache)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCache.UpdateData";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ProductInstanceUserDefinedLayersData> entry = {entry} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.ProductInstanceUserDefinedLayersData dataCache = {dataCache} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.UpdateData(entry, dataCache);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        #endregion
    }

    /// <summary>
    /// Logging decorator for the controller of the layers cache. It needs no casts, because the
    /// constructor receives the controller interface directly, and it has no event to relay.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentProductInstanceUserDefinedLayersDataCacheController : IConcurrentProductInstanceUserDefinedLayersDataCacheController
    {
        private readonly IConcurrentProductInstanceUserDefinedLayersDataCacheController __item0;
        private readonly ILogger _logger;
        internal CallLoggerForConcurrentProductInstanceUserDefinedLayersDataCacheController(IConcurrentProductInstanceUserDefinedLayersDataCacheController __value, ILogger logger)
        {
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            this.__item0 = __value;
        }
        #region public implementation of IConcurrentProductInstanceUserDefinedLayersDataCacheController
        /// <summary>
        /// Forwards the view id and the layer list unchanged and logs the call and its elapsed
        /// time.
        /// </summary>
        public void UpdateIfNeeded(ViewId viewId, ReadOnlyList<IProductInstanceUserDefinedLayer> productInstanceLayers)
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductInstanceUserDefinedLayersDataCacheController.UpdateIfNeeded";
            StringBuilder __arguments = new StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.ViewId viewId = {viewId} ");
            // The layer list is not interpolated. A fixed text takes its place, so the log records
            // the view id but never the layers that were passed.
            __arguments.Append($"Prisarix.Collections.WriteProtected.ReadOnly.List.ReadOnlyList<Eldeza.ModelsRepository.BasicData.DwgViewTemplate.IProductInstanceUserDefinedLayer> productInstanceLayers = RefLike type without ToString() method ");
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            System.Diagnostics.Stopwatch __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The list goes to the inner controller exactly as the caller passed it. The
                // wrapper does not read or copy it.
                this.__item0.UpdateIfNeeded(viewId, productInstanceLayers);
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        #endregion
    }
}
