/*
 * Wraps one concurrent data cache object behind the same set of interfaces and logs each call made
 * through it. The constructor casts the single wrapped object to each interface and keeps the
 * results in the __item fields. Each member then logs its name and arguments at Debug, times the
 * forwarded call with a Stopwatch, and logs the result and elapsed milliseconds at Debug. On an
 * exception it logs the exception at Warning and rethrows it. The inner object's
 * DataCacheEntryRequested event is relayed: the constructor subscribes to it, and the relay
 * re-raises the wrapper's own event, so handlers added to the wrapper see the inner cache's
 * requests.
 */
using Eldeza.ModelsRepository;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.DataCache;
using System;
using Prisarix.Common.Logging;
using System.Diagnostics;
using System.Text;
namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over this wrapper's code and into the wrapped
    /// calls. Instances come only through the internal constructor, which takes the object to wrap
    /// and a logger.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentVCSDataCache : IConcurrentDataCacheInternal<IVCSData>, IConcurrentDataCacheWithCreation<IVCSData>, IConcurrentDataCache<IVCSData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
    {
        /// <summary>
        /// __item0 to __item5 all hold the same object passed to the constructor, each typed as one
        /// interface. Because calls go through an interface-typed reference, the wrapped object's
        /// implementation for that interface is the one reached, including any explicit
        /// implementations it has.
        /// </summary>
        private readonly IConcurrentDataCache __item0;
        private readonly IConcurrentDataCache<IVCSData> __item1;
        private readonly IConcurrentDataCacheBase __item2;
        private readonly IConcurrentDataCacheInternal<IVCSData> __item3;
        private readonly IConcurrentDataCacheWithCreation<IVCSData> __item4;
        private readonly IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Shared by all members; every entry passes MethodName as a separate template property, so
        /// log lines can be filtered per member.
        /// </summary>
        private readonly ILogger _logger;
        /// <summary>
        /// Backing event for handlers that subscribe through the wrapper. It is separate from the
        /// inner cache's event, which only the constructor subscribes to.
        /// </summary>
        private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit implementation, so this event is reachable only through an
        /// IConcurrentDataCacheInternal&lt;IVCSData&gt; reference. Adding and removing handlers are
        /// themselves logged and timed like any other call.
        /// </summary>
        event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<IVCSData>.DataCacheEntryRequested
        {
            add
            {
                // The logged name points at ConcurrentVCSDataCache rather than this class, so log
                // entries read as calls on the wrapped cache.
                string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.add_DataCacheEntryRequested";
                System.Text.StringBuilder __args = new System.Text.StringBuilder();
                // String interpolation formats the handler with the delegate's ToString, which
                // gives its type name, and prints nothing when value is null.
                __args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
                // The Stopwatch starts after the entry log, so the elapsed time excludes building
                // and writing that entry.
                global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Adds the handler to the wrapper's private backing event, not to the inner
                    // cache. Adding the same handler twice makes it run twice per raise.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __stopwatch.Stop();
                    LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameOnceForLogging, __stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __ex)
                {
                    // Only a failure of the subscription itself reaches here. The exception goes
                    // into the Warning entry, and the bare throw keeps the original exception and
                    // stack trace for the caller.
                    LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                    throw;
                }
            }
            remove
            {
                string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.remove_DataCacheEntryRequested";
                System.Text.StringBuilder __args = new System.Text.StringBuilder();
                __args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
                global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Delegate removal takes out the last matching occurrence, and removing a
                    // handler that was never added changes nothing. The relay subscription on the
                    // inner cache made in the constructor stays in place.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __stopwatch.Stop();
                    LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameOnceForLogging, __stopwatch.ElapsedMilliseconds);
                }
                catch (System.Exception __ex)
                {
                    LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Relay target subscribed to the inner cache in the constructor. It re-raises the same
        /// eventArgs on the wrapper's backing event, and the null-conditional Invoke makes a raise
        /// with no wrapper subscribers do nothing. An exception from a wrapper subscriber
        /// propagates back into the inner cache's raise, and the relay itself is not logged.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// Takes an untyped object so one instance can serve all six interfaces. Each explicit cast
        /// throws InvalidCastException if __value lacks that interface, so a wrong object fails at
        /// construction rather than on its first call.
        /// </summary>
        internal CallLoggerForConcurrentVCSDataCache(object __value, ILogger logger)
        {
            // Both null checks run before any field is set or any cast is performed.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            __item0 = (IConcurrentDataCache)__value;
            __item1 = (IConcurrentDataCache<IVCSData>)__value;
            __item2 = (IConcurrentDataCacheBase)__value;
            __item3 = (IConcurrentDataCacheInternal<IVCSData>)__value;
            __item4 = (IConcurrentDataCacheWithCreation<IVCSData>)__value;
            __item5 = (IConcurrentSimpleDataCache)__value;
            // Subscribing only after all six casts have succeeded means a failed cast leaves no
            // relay attached to the inner cache.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }
        /// <summary>
        /// Explicit implementation returning the non-generic entry; it is chosen only when the
        /// caller holds an IConcurrentDataCache reference, and it forwards through __item0. It logs
        /// the same method name as the generic overload below, so log text alone does not tell the
        /// two apart.
        /// </summary>
        IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.GetCacheEntryOrNull";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            // instanceId is formatted through its ToString. The argument text is built before
            // Debug is called, whatever the log level.
            __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza.ModelsRepository.DataCache.IDataCacheEntry __returnValueOnceForLogging = this.__item0.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();
                // The Stopwatch was stopped just before this line, so the logged time covers only
                // the inner call. The returned entry is handed to the logger as is, and the logger
                // decides how to render it.
                LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameOnceForLogging, __returnValueOnceForLogging, __stopwatch.ElapsedMilliseconds);
                return __returnValueOnceForLogging;
            }
            catch (System.Exception __ex)
            {
                // The elapsed time is not recorded on this path, and the Stopwatch is left
                // running. The bare throw hands the caller the original exception with its stack
                // trace.
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
        /// <summary>
        /// Public generic overload; it forwards through __item1, the
        /// IConcurrentDataCache&lt;IVCSData&gt; view, and returns the inner entry unchanged.
        /// </summary>
        public IDataCacheEntry<@Eldeza.ModelsRepository.DataCache.IVCSData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.GetCacheEntryOrNull";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza.ModelsRepository.DataCache.IDataCacheEntry<@Eldeza.ModelsRepository.DataCache.IVCSData> __returnValueOnceForLogging = this.__item1.GetCacheEntryOrNull(instanceId);
                __stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameOnceForLogging, __returnValueOnceForLogging, __stopwatch.ElapsedMilliseconds);
                return __returnValueOnceForLogging;
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
        /// <summary>
        /// Forwards through __item2, the IConcurrentDataCacheBase view. The bool result is logged
        /// before it is returned.
        /// </summary>
        public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.ContainsDataEntry";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                bool __returnValueOnceForLogging = this.__item2.ContainsDataEntry(instanceId);
                __stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameOnceForLogging, __returnValueOnceForLogging, __stopwatch.ElapsedMilliseconds);
                return __returnValueOnceForLogging;
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
        /// <summary>
        /// Returns nothing, so its completion entry carries only the elapsed time; the call
        /// forwards through __item3.
        /// </summary>
        public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.EnsureCacheEntryCreated";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.EnsureCacheEntryCreated(id);
                __stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameOnceForLogging, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
        /// <summary>
        /// Both the id and the IVCSData value are interpolated into the argument text, so
        /// dataCache's ToString runs whenever dataCache is not null. The entry returned by __item3
        /// is passed back unchanged.
        /// </summary>
        public IDataCacheEntry<@Eldeza.ModelsRepository.DataCache.IVCSData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.IVCSData dataCache)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.PushData";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            __args.Append($"Eldeza.ModelsRepository.DataCache.IVCSData dataCache = {dataCache} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza.ModelsRepository.DataCache.IDataCacheEntry<@Eldeza.ModelsRepository.DataCache.IVCSData> __returnValueOnceForLogging = this.__item3.PushData(id, dataCache);
                __stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameOnceForLogging, __returnValueOnceForLogging, __stopwatch.ElapsedMilliseconds);
                return __returnValueOnceForLogging;
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
        /// <summary>
        /// Both arguments are rendered into one Arguments string, entry first, and are forwarded to
        /// __item3 without change.
        /// </summary>
        public void UpdateData(IDataCacheEntry<@Eldeza.ModelsRepository.DataCache.IVCSData> entry, Eldeza.ModelsRepository.DataCache.IVCSData dataCache)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.UpdateData";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IVCSData> entry = {entry} ");
            __args.Append($"Eldeza.ModelsRepository.DataCache.IVCSData dataCache = {dataCache} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.UpdateData(entry, dataCache);
                __stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameOnceForLogging, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
        /// <summary>
        /// This overload and the InstanceId overload below log the same method name. Only the
        /// argument text, entry versus id, distinguishes them in the log.
        /// </summary>
        public void ClearData(IDataCacheEntry<@Eldeza.ModelsRepository.DataCache.IVCSData> entry)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.ClearData";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IVCSData> entry = {entry} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(entry);
                __stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameOnceForLogging, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
        /// <summary>
        /// Overload resolution picks this one for an InstanceId argument; it clears by id through
        /// __item3.
        /// </summary>
        public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.ClearData";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ClearData(id);
                __stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameOnceForLogging, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
        /// <summary>
        /// The argument text names TCallContext via typeof, shows the handler only as its delegate
        /// type name, and formats callContext with ToString. The elapsed time covers everything
        /// __item3 does before it returns, including any handler calls it makes before then.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, IDataCacheEntry<@Eldeza.ModelsRepository.DataCache.IVCSData>> handler, TCallContext callContext)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.ForeachDataBasedOn";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __args.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IVCSData>> handler = {handler} ");
            __args.Append($"{typeof(TCallContext).ToString()} callContext = {callContext} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                this.__item3.ForeachDataBasedOn(instanceId, handler, callContext);
                __stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns for {ElapsedTime} ms", __methodNameOnceForLogging, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
        /// <summary>
        /// Forwards through __item4, the IConcurrentDataCacheWithCreation&lt;IVCSData&gt; view, and
        /// logs the entry it returns.
        /// </summary>
        public IDataCacheEntry<@Eldeza.ModelsRepository.DataCache.IVCSData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.GetOrAddDataCacheEntry";
            System.Text.StringBuilder __args = new System.Text.StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza.ModelsRepository.DataCache.IDataCacheEntry<@Eldeza.ModelsRepository.DataCache.IVCSData> __returnValueOnceForLogging = this.__item4.GetOrAddDataCacheEntry(instanceId);
                __stopwatch.Stop();
                LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameOnceForLogging, __returnValueOnceForLogging, __stopwatch.ElapsedMilliseconds);
                return __returnValueOnceForLogging;
            }
            catch (System.Exception __ex)
            {
                LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                throw;
            }
        }
        /// <summary>
        /// The property getter is wrapped like a method: the log name is get_DataId, and the
        /// Arguments text is empty because a getter takes no parameters. Each read produces two
        /// Debug entries and goes through __item2.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                string __methodNameOnceForLogging = @"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentVCSDataCache.get_DataId";
                System.Text.StringBuilder __args = new System.Text.StringBuilder();
                LoggerExtensions.Debug(_logger, "{MethodName} is called {Arguments}", __methodNameOnceForLogging, __args.ToString());
                global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    System.Type __returnValueOnceForLogging = this.__item2.DataId;
                    __stopwatch.Stop();
                    LoggerExtensions.Debug(_logger, "{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodNameOnceForLogging, __returnValueOnceForLogging, __stopwatch.ElapsedMilliseconds);
                    return __returnValueOnceForLogging;
                }
                catch (System.Exception __ex)
                {
                    LoggerExtensions.Warning(_logger, "{MethodName} throws {@Exception}", __methodNameOnceForLogging, __ex);
                    throw;
                }
            }
        }
    }
}
