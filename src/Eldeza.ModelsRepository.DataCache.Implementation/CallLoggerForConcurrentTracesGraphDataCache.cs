/*
 * Wraps one TracesGraph data cache object and logs each member call made through it. The
 * constructor casts a single supplied instance to six cache interfaces and keeps each view in its
 * own field. Every property, method and event accessor then follows the same path: it builds a
 * text of its arguments and logs it at Debug level, then starts a stopwatch and calls the matching
 * member on one of those views. On success it logs the result and elapsed milliseconds at Debug
 * level; on failure it logs the exception at Warning level and rethrows it. Event subscribers are
 * kept by the wrapper itself, and the wrapped cache's event reaches them through a relay handler
 * that the constructor attaches once.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Diagnostics;
using global::System.Linq;
using global::System.Text;
using global::System.Threading.Tasks;
using global::Prisarix.Common.Logging;
using global::Eldeza.ModelsRepository.DataProvider;
using global::Eldeza.AssociativityObjects;
using global::Eldeza.ModelsRepository.Graph.Adjusting;

namespace Eldeza.ModelsRepository.DataCache.Implementation
{
    /// <summary>
    /// The debugger steps over the members of this type instead of stopping inside them.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
    internal sealed class CallLoggerForConcurrentTracesGraphDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.AssociativityObjects.TracesGraph>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.AssociativityObjects.TracesGraph>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.AssociativityObjects.TracesGraph>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
    {
        /// <summary>
        /// __item0 to __item5 all reference the same wrapped object, each typed as one implemented
        /// interface. Each member forwards through the view whose interface declares it, so
        /// explicit interface implementations on the wrapped object are reached: the non-generic
        /// GetCacheEntryOrNull goes through __item0 and the generic one through __item1.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.AssociativityObjects.TracesGraph> __item1;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
        /// <summary>
        /// Six of the eleven forwarding members use this view, and the constructor subscribes the
        /// relay to its DataCacheEntryRequested event.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.AssociativityObjects.TracesGraph> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.AssociativityObjects.TracesGraph> __item4;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
        /// <summary>
        /// Receives every Debug and Warning entry written by this wrapper; it is assigned once,
        /// after the null guard.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Explicit implementation of the internal interface's event. Subscribers are not handed to
        /// the wrapped cache; they are stored in the private event below. They receive the wrapped
        /// cache's notifications only through the relay attached in the constructor. Both accessors
        /// log and time the change like any other member.
        /// </summary>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.AssociativityObjects.TracesGraph>.DataCacheEntryRequested
        {
            add
            {
                const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.add_DataCacheEntryRequested";
                var sb = new global::System.Text.StringBuilder();
                // A null handler interpolates as empty text, so the logged argument then ends in
                // "value = " followed by the trailing space.
                _ = sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
                var sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Delegate combination keeps duplicates, so adding the same handler twice
                    // makes it run twice for each raised event.
                    Eldeza_ModelsRepository_DataCache_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, sw.ElapsedMilliseconds);
                }
                catch (global::System.Exception ex)
                {
                    // The exception is logged with the method name and rethrown with a bare throw,
                    // which keeps the original exception and stack trace for the caller; on this
                    // path no elapsed time is logged.
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                    throw;
                }
            }

            remove
            {
                const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.remove_DataCacheEntryRequested";
                var sb = new global::System.Text.StringBuilder();
                _ = sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
                var sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Removes the last matching occurrence of the delegate; removing a handler
                    // that was never added leaves the list unchanged and raises no error.
                    Eldeza_ModelsRepository_DataCache_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, sw.ElapsedMilliseconds);
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                    throw;
                }
            }
        }
        /// <summary>
        /// Backing event for the wrapper's own subscribers; it stays null while nobody is
        /// subscribed.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_IConcurrentDataCacheInternal_DataCacheEntryRequested;
        /// <summary>
        /// Relay handler that the constructor attaches to the wrapped cache. When the wrapped cache
        /// raises DataCacheEntryRequested, the same event arguments are passed unchanged to the
        /// wrapper's subscribers. The relay itself writes no log entries.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
        {
            // The null-conditional call makes a raise with no subscribers do nothing. The delegate
            // is read once, so an unsubscribe racing between the check and the call cannot cause a
            // null reference.
            Eldeza_ModelsRepository_DataCache_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <summary>
        /// Takes the cache as object so that one instance can serve every implemented interface.
        /// </summary>
        internal CallLoggerForConcurrentTracesGraphDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
        {
            // Both arguments pass through the null guard before the logger or any view is stored.
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            _logger = logger;
            // These are explicit casts, not as-conversions, so an instance that lacks one of the
            // interfaces throws InvalidCastException here at construction instead of leaving a
            // null view. Because the casts come before the event subscription, a failed
            // construction never attaches the relay.
            __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.AssociativityObjects.TracesGraph>)__value;
            __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.AssociativityObjects.TracesGraph>)__value;
            __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.AssociativityObjects.TracesGraph>)__value;
            __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            // Attached last, after every view is assigned. Nothing here removes this subscription,
            // so the wrapped cache keeps a reference to this wrapper through it.
            __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
        }

        /// <summary>
        /// Non-generic lookup reachable only through the IConcurrentDataCache interface. It logs
        /// under the same method name as the generic overload below, so the log lines alone do not
        /// tell the two apart.
        /// </summary>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.GetCacheEntryOrNull";
            var sb = new global::System.Text.StringBuilder();
            _ = sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            // The argument text is built on each call before the logger is invoked, so
            // InstanceId's ToString runs even when the entry is not written.
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item0.GetCacheEntryOrNull(instanceId);
                sw.Stop();
                // The result object is passed to the logger for formatting. Elapsed time is whole
                // milliseconds, so a call taking 0.7 ms is logged as 0.
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Public typed lookup forwarding to __item1; the result is returned as received, including
        /// when it is null.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.AssociativityObjects.TracesGraph> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.GetCacheEntryOrNull";
            var sb = new global::System.Text.StringBuilder();
            _ = sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item1.GetCacheEntryOrNull(instanceId);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }

        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.ContainsDataEntry";
            var sb = new global::System.Text.StringBuilder();
            _ = sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // __item2 is the base interface view; it also serves DataId.
                var __result = __item2.ContainsDataEntry(instanceId);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }

        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.EnsureCacheEntryCreated";
            var sb = new global::System.Text.StringBuilder();
            _ = sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The call has no return value, so the success entry below carries only the
                // elapsed time.
                __item3.EnsureCacheEntryCreated(id);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Forwards the id and graph to the wrapped cache and returns the entry it reports.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.AssociativityObjects.TracesGraph> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.AssociativityObjects.TracesGraph dataCache)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.PushData";
            var sb = new global::System.Text.StringBuilder();
            _ = sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            // The graph is interpolated before the push, so its ToString runs on every call and
            // the logged text reflects its state before the data reaches the cache.
            _ = sb.Append($"Eldeza.AssociativityObjects.TracesGraph dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item3.PushData(id, dataCache);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Forwards an existing entry and the replacement graph to the wrapped cache.
        /// </summary>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.AssociativityObjects.TracesGraph> entry, global::Eldeza.AssociativityObjects.TracesGraph dataCache)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.UpdateData";
            var sb = new global::System.Text.StringBuilder();
            // Both values are formatted before the update runs, so the logged entry text shows its
            // state from before the call.
            _ = sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.AssociativityObjects.TracesGraph> entry = {entry} ");
            _ = sb.Append($"Eldeza.AssociativityObjects.TracesGraph dataCache = {dataCache} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.UpdateData(entry, dataCache);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Clears by entry. It shares its logged method name with the id overload below; only the
        /// argument text, "entry =" versus "id =", separates the two in the log.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.AssociativityObjects.TracesGraph> entry)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.ClearData";
            var sb = new global::System.Text.StringBuilder();
            _ = sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.AssociativityObjects.TracesGraph> entry = {entry} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(entry);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Clears by id through the same __item3 view as the entry overload.
        /// </summary>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.ClearData";
            var sb = new global::System.Text.StringBuilder();
            _ = sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                __item3.ClearData(id);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Generic pass-through: TCallContext, the handler and the context are forwarded unchanged,
        /// and the wrapper neither sees nor logs the individual handler invocations.
        /// </summary>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.AssociativityObjects.TracesGraph>> handler, TCallContext callContext)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.ForeachDataBasedOn";
            var sb = new global::System.Text.StringBuilder();
            _ = sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            // A delegate formats through its ToString, which shows its delegate type instead of
            // its target method.
            _ = sb.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.AssociativityObjects.TracesGraph>> handler = {handler} ");
            // typeof(TCallContext) prints the closed type argument, for example System.Int32 when
            // TCallContext is int. A null callContext prints as empty text.
            _ = sb.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Any time the wrapped cache spends calling the handler before this call returns
                // is included in the elapsed milliseconds. A handler exception that the wrapped
                // cache lets through is logged and rethrown here like any other.
                __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
                sw.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, sw.ElapsedMilliseconds);
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }

        /// <summary>
        /// Forwards to __item4, the creation view, and returns whatever entry that view yields for
        /// the id.
        /// </summary>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.AssociativityObjects.TracesGraph> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.GetOrAddDataCacheEntry";
            var sb = new global::System.Text.StringBuilder();
            _ = sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
            var sw = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item4.GetOrAddDataCacheEntry(instanceId);
                sw.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, sw.ElapsedMilliseconds);
                return __result;
            }
            catch (global::System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }

        /// <summary>
        /// A property getter that is logged like a method under the name get_DataId, so each read
        /// produces two Debug entries on success.
        /// </summary>
        public global::System.Type DataId
        {
            get
            {
                const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentTracesGraphDataCache.get_DataId";
                var sb = new global::System.Text.StringBuilder();
                // The getter has no arguments, so the builder stays empty and the Arguments
                // placeholder is filled with an empty string.
                _logger.Debug("{MethodName} is called {Arguments}", MethodName, sb.ToString());
                var sw = global::System.Diagnostics.Stopwatch.StartNew();
                try
                {
                    // Read through __item2, the same base view that ContainsDataEntry uses.
                    var __result = __item2.DataId;
                    sw.Stop();
                    _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, __result, sw.ElapsedMilliseconds);
                    return __result;
                }
                catch (global::System.Exception ex)
                {
                    _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                    throw;
                }
            }
        }
    }
}
