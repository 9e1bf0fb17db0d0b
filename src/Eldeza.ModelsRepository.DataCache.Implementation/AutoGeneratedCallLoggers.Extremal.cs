/*
 * Wraps one cache object, passed in as a plain object, in a logging proxy that implements the same
 * six cache interfaces for leader graphic data of simple leaders. The constructor casts that
 * object once per interface and keeps each view in its own field. Each member logs its name and
 * formatted arguments at Debug level, times the forwarded call with a stopwatch, logs the result
 * and elapsed milliseconds, and returns the result unchanged. Failures are logged as warnings and
 * rethrown. The entry-requested event is relayed: the proxy subscribes to the wrapped object's
 * event once, at construction, and re-raises it to its own subscribers.
 */
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.ModelsRepository.BasicData.Leaders;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// Every member has the same shape: build an argument string, log the call, start a stopwatch,
    /// forward to the matching field, then stop the timer and log the result; on failure it logs a
    /// warning and rethrows. The debugger attribute makes the debugger step over these members, so
    /// stepping into a call passes straight through to the wrapped object's code. Logged method
    /// names refer to ConcurrentSimpleLeaderGraphicDataCache, not to this class.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentSimpleLeaderGraphicDataCache: global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// Handler attached to the wrapped object's event in the constructor. It re-raises the same
        /// event arguments on this proxy's private event. The null-conditional Invoke means nothing
        /// happens while no one has subscribed through the proxy. This relay is not logged, unlike
        /// the add and remove accessors.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }
        /// <summary>
        /// __value must implement all six interfaces listed on the class. Each cast below is an
        /// explicit reference cast and throws InvalidCastException otherwise. All six fields end up
        /// pointing at the same object.
        /// </summary>
        internal CallLoggerForConcurrentSimpleLeaderGraphicDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments go through the null guard before the casts. Without it, a null
            // __value would cast to null without error and would only fail at the event
            // subscription below.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, "__value");
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, "logger");
            _logger = logger;
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // Subscribing only after all casts have succeeded means a failed cast leaves nothing
            // attached to the wrapped object. The delegate captures this proxy, so the wrapped
            // object keeps the proxy reachable for as long as the subscription stays in place.
            __item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }
        /// <summary>
        /// Backing event for subscribers that attach through the proxy; it is null until the first
        /// add. Handlers added here are not passed on to the wrapped object, which only ever sees
        /// the single relay handler from the constructor.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Explicit interface implementation, so the event can only be reached through a reference
        /// typed as the internal cache interface. The custom accessors log each subscribe and
        /// unsubscribe and store the handler on the private backing event.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>>.DataCacheEntryRequested
        {
            add
            {
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.add_DataCacheEntryRequested";
                var __arguments = new System.Text.StringBuilder();
                // A delegate does not override ToString, so the logged value is the handler's type
                // name, not its target method. A null value renders as empty text, which gives
                // "value =  ".
                __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                // The stopwatch covers only the forwarded operation, not the argument formatting
                // or the first log call.
                var __timer = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Combining with a null value leaves the event unchanged, so a null add is
                    // logged but has no effect.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __timer.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timer.ElapsedMilliseconds);
                    return;
                }
                catch (Exception exception)
                {
                    // On failure the timer is left running and no elapsed time is logged. The @ in
                    // the template asks for the exception to be captured as a structured object,
                    // and the bare throw rethrows it with its original stack trace.
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
            remove
            {
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.remove_DataCacheEntryRequested";
                var __arguments = new System.Text.StringBuilder();
                __arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                var __timer = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removing a handler that was never added, or null, leaves the event
                    // unchanged. If the same handler was added twice, one removal drops only its
                    // last occurrence.
                    Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __timer.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timer.ElapsedMilliseconds);
                    return;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Explicit implementation of the non-generic interface member, reached only through an
        /// IConcurrentDataCache reference. It forwards to the __item0 view and returns the untyped
        /// entry, or null, exactly as the wrapped object returns it.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry? global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.GetCacheEntryOrNull";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry? result = __item0.GetCacheEntryOrNull(instanceId);
                __timer.Stop();
                // ElapsedMilliseconds is a whole number truncated toward zero, so a call taking
                // 0.8 ms is logged as 0 and one taking 12.9 ms as 12.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __timer.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Public typed counterpart of the member above; it forwards through __item1. Both members
        /// reach the same wrapped object and log under the same method name, so a log line alone
        /// does not show which interface the call came through.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.GetCacheEntryOrNull";
            var __arguments = new System.Text.StringBuilder();
            // InstanceId is formatted through its own ToString, so the logged text is whatever
            // that type renders.
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>>? result = __item1.GetCacheEntryOrNull(instanceId);
                __timer.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __timer.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Forwards through the base-interface view __item2, the same view that serves DataId.
        /// </summary>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.ContainsDataEntry";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                bool result = __item2.ContainsDataEntry(instanceId);
                __timer.Stop();
                // The bool result is rendered by the logger's template, so it appears as a true or
                // false value next to the elapsed time.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __timer.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// One of several members routed through __item3, the internal-interface view. The
        /// parameter is named id here and instanceId elsewhere, and the label in the argument text
        /// follows the parameter name.
        /// </summary>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.EnsureCacheEntryCreated";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.EnsureCacheEntryCreated(id);
                __timer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timer.ElapsedMilliseconds);
                return;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Both the id and the data object are formatted into the argument text before forwarding.
        /// The data's ToString therefore runs on every call, whatever the logger then does with the
        /// Debug message.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader> dataCache)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.PushData";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader> dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>> result = __item3.PushData(id, dataCache);
                __timer.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __timer.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// The entry and the data are passed straight through, so any rule tying the entry to this
        /// cache is enforced, if at all, by the wrapped object.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>> entry, global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader> dataCache)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.UpdateData";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>> entry = {entry} ");
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader> dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                __timer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timer.ElapsedMilliseconds);
                return;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// ClearData has two overloads, by entry and by id. Both go to __item3 and log under the
        /// same name; only the argument label in the message differs, "entry =" versus "id =".
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>> entry)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.ClearData";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                __timer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timer.ElapsedMilliseconds);
                return;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.ClearData";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                __timer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timer.ElapsedMilliseconds);
                return;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// The handler and context are forwarded unchanged, so the handler runs inside the wrapped
        /// object's iteration. The stopwatch time includes every handler invocation. The whole loop
        /// is logged as one call, and individual handler runs are not logged.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>>> handler, TCallContext callContext)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.ForeachDataBasedOn";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>>> handler = {handler} ");
            // typeof(TCallContext) supplies the closed type at run time. With an int context of 5
            // the fragment reads "System.Int32 callContext = 5 ".
            __arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ForeachDataBasedOn(instanceId, handler, callContext);
                __timer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __timer.ElapsedMilliseconds);
                return;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// The only member routed through __item4, the creation view; the returned entry is logged
        /// and returned unchanged.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.GetOrAddDataCacheEntry";
            var __arguments = new System.Text.StringBuilder();
            __arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
            var __timer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>> result = __item4.GetOrAddDataCacheEntry(instanceId);
                __timer.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __timer.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                throw;
            }
        }
        /// <summary>
        /// Property getter wrapped the same way as the methods and logged as get_DataId. It has no
        /// parameters, so the argument builder stays empty and the call log carries an empty
        /// Arguments value.
        /// </summary>
        public System.Type DataId
        {
            get
            {
                const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentSimpleLeaderGraphicDataCache.get_DataId";
                var __arguments = new System.Text.StringBuilder();
                _logger.Debug("{MethodName} is called {Arguments}", __methodName, __arguments.ToString());
                var __timer = System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    System.Type result = __item2.DataId;
                    __timer.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, result, __timer.ElapsedMilliseconds);
                    return result;
                }
                catch (Exception exception)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", __methodName, exception);
                    throw;
                }
            }
        }
        /// <summary>
        /// Logger shared by every member; only the Debug and Warning levels are used.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// __item0 through __item5 all hold the same wrapped object. Each is typed as one
        /// interface, so calls bind to that interface's member without further casts at call time.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.ILeaderGraphicData<global::Eldeza.ModelsRepository.BasicData.Leaders.ISimpleLeader>> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    }
}
