/*
 * Wraps a single cache object in a logging proxy. Each method and the property forward to that
 * same object through one of the interface-typed fields. Each call logs the method name and its
 * arguments at debug level before the call. After the call it logs the elapsed milliseconds, and
 * the return value where there is one. If the call throws, it logs the exception at warning level
 * and rethrows it unchanged. The event accessors log in the same way but change a private event,
 * which the constructor feeds from the wrapped object's own event.
 */
using Eldeza.ModelsRepository.BasicData;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.Implementation.Documentation;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Extensions;
using System;
using N = Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation
{
    /// <summary>
    /// DebuggerStepThrough makes the debugger step over these members into the wrapped object.
    /// Every logged method name uses ConcurrentStampMarkerMapCache rather than this class's name,
    /// so log entries read as if they came from the wrapped cache itself.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [Eldeza.Interceptors.InterceptorProxyClassAttribute]
    internal sealed class CallLoggerForConcurrentStampMarkerMapCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap>, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase {
        /// <summary>
        /// All of the typed fields below hold the same object as differently typed views. This one
        /// serves the event subscription, EnsureCacheEntryCreated, PushData, UpdateData, both
        /// ClearData overloads and ForeachDataBasedOn.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> __item0;
        /// <summary>
        /// Used only by the public, generic GetCacheEntryOrNull.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> __item1;
        /// <summary>
        /// Used only by the explicit non-generic IConcurrentDataCache.GetCacheEntryOrNull.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item2;
        /// <summary>
        /// Used only by GetOrAddDataCacheEntry.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> __item3;
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item4;
        /// <summary>
        /// Serves ContainsDataEntry and the DataId getter.
        /// </summary>
        private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item5;
        /// <summary>
        /// Receives the debug entry and exit lines and the warning line for every call made through
        /// this proxy.
        /// </summary>
        private readonly global::Prisarix.Common.Logging.ILogger _logger;
        /// <summary>
        /// Takes the target as object and casts it once per interface. A target must therefore
        /// implement all six interfaces, or construction fails part way.
        /// </summary>
        internal CallLoggerForConcurrentStampMarkerMapCache(object __value, global::Prisarix.Common.Logging.ILogger logger) {
            // The null checks run before any cast, because casting null to an interface succeeds
            // and would otherwise leave every field null.
            Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
            Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
            this._logger = logger;
            // An explicit interface cast throws InvalidCastException when the object lacks that
            // interface, so a wrong target type fails here rather than on first use.
            this.__item0 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap>)__value;
            this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap>)__value;
            this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
            this.__item3 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap>)__value;
            this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
            this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
            // Subscribing here makes the proxy relay the inner object's event to its own
            // subscribers. The inner object's invocation list then holds a reference to this proxy
            // for as long as the subscription stays, and this class never removes it.
            this.__item0.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
        }

        /// <inheritdoc/>
        event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap>.DataCacheEntryRequested {
            add {
                string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.add_DataCacheEntryRequested";
                System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
                // Interpolating a delegate writes its ToString result, which for delegates is the
                // delegate type name, not the target method.
                __Arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
                // The stopwatch starts after the entry log line, so the logging itself is not
                // counted in the elapsed time.
                System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try {
                    // Combining with a null value leaves the invocation list unchanged, so adding
                    // null is logged but has no effect.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                    __Stopwatch.Stop();
                    this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __Stopwatch.ElapsedMilliseconds);
                } catch (global::System.Exception __ex) {
                    this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                    throw;
                }
            }
            // Mirrors the add accessor against the same private event.
            remove {
                string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.remove_DataCacheEntryRequested";
                System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
                __Arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
                this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
                System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try {
                    // Removing a handler that was never added leaves the invocation list unchanged
                    // without an error.
                    this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                    __Stopwatch.Stop();
                    this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __Stopwatch.ElapsedMilliseconds);
                } catch (global::System.Exception __ex) {
                    this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                    throw;
                }
            }
        }

        /// <summary>
        /// Holds the handlers attached through the proxy's explicit event. It is null until the
        /// first add.
        /// </summary>
        private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

        /// <summary>
        /// Relays each event raised by the inner object to the proxy's subscribers, unlogged. The
        /// null-conditional call means an event with no subscribers is dropped silently. Handlers
        /// run synchronously in attach order inside the inner object's raise. An exception from one
        /// handler stops the remaining handlers and propagates back to the raiser.
        /// </summary>
        private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs) {
            this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
        }

        /// <inheritdoc/>
        global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            // Uses the same method name as the generic overload below, so log lines from the two
            // overloads cannot be told apart.
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.GetCacheEntryOrNull";
            // The argument text is built on every call, before the logger is asked, so the
            // argument ToString calls run even when debug output is filtered out.
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                // Goes through the non-generic view, so callers holding only IConcurrentDataCache
                // get the untyped entry. The value is logged and returned exactly as received,
                // null included.
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry __ReturnValue = this.__item2.GetCacheEntryOrNull(instanceId: instanceId);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __ReturnValue, __Stopwatch.ElapsedMilliseconds);

                return __ReturnValue;
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.GetCacheEntryOrNull";
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                // The typed lookup result is passed back unchanged after being logged.
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> __ReturnValue = this.__item1.GetCacheEntryOrNull(instanceId: instanceId);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __ReturnValue, __Stopwatch.ElapsedMilliseconds);

                return __ReturnValue;
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.ContainsDataEntry";
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                // Answered through the base-interface view, the same reference that also serves
                // DataId.
                bool __ReturnValue = this.__item5.ContainsDataEntry(instanceId: instanceId);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __ReturnValue, __Stopwatch.ElapsedMilliseconds);

                return __ReturnValue;
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id) {
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.EnsureCacheEntryCreated";
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                // Forwarded with the named argument id, as in the interface signature.
                this.__item0.EnsureCacheEntryCreated(id: id);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __Stopwatch.ElapsedMilliseconds);
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap dataCache) {
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.PushData";
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            __Arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap dataCache = {dataCache} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                // The entry returned by the inner object is logged and handed back unchanged to
                // the caller.
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> __ReturnValue = this.__item0.PushData(id: id, dataCache: dataCache);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __ReturnValue, __Stopwatch.ElapsedMilliseconds);

                return __ReturnValue;
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> entry, global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap dataCache) {
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.UpdateData";
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> entry = {entry} ");
            __Arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap dataCache = {dataCache} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                // Any exception from the update is logged as a warning and rethrown by the catch
                // block.
                this.__item0.UpdateData(entry: entry, dataCache: dataCache);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __Stopwatch.ElapsedMilliseconds);
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> entry) {
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.ClearData";
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> entry = {entry} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                this.__item0.ClearData(entry: entry);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __Stopwatch.ElapsedMilliseconds);
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id) {
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.ClearData";
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                this.__item0.ClearData(id: id);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __Stopwatch.ElapsedMilliseconds);
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap>> handler, TCallContext callContext) {
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.ForeachDataBasedOn";
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            __Arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap>> handler = {handler} ");
            // The context type comes from typeof because its name is unknown until the method is
            // instantiated. A null callContext interpolates as empty text.
            __Arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                this.__item0.ForeachDataBasedOn<TCallContext>(instanceId: instanceId, handler: handler, callContext: callContext);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __MethodName, __Stopwatch.ElapsedMilliseconds);
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
            string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.GetOrAddDataCacheEntry";
            System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
            __Arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
            this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
            System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try {
                global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.StampMarkerMap> __ReturnValue = this.__item3.GetOrAddDataCacheEntry(instanceId: instanceId);
                __Stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __ReturnValue, __Stopwatch.ElapsedMilliseconds);

                return __ReturnValue;
            } catch (global::System.Exception __ex) {
                this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                throw;
            }
        }

        /// <inheritdoc/>
        public global::System.Type DataId {
            get {
                string __MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentStampMarkerMapCache.get_DataId";
                // The getter has no arguments, so an empty builder is logged as the argument text.
                System.Text.StringBuilder __Arguments = new System.Text.StringBuilder();
                this._logger.Debug("{MethodName} is called {Arguments}", __MethodName, __Arguments.ToString());
                System.Diagnostics.Stopwatch __Stopwatch = System.Diagnostics.Stopwatch.StartNew();
                try {
                    global::System.Type __ReturnValue = this.__item5.DataId;
                    __Stopwatch.Stop();
                    this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __MethodName, __ReturnValue, __Stopwatch.ElapsedMilliseconds);

                    return __ReturnValue;
                } catch (global::System.Exception __ex) {
                    this._logger.Warning("{MethodName} throws {@Exception}", __MethodName, __ex);
                    throw;
                }
            }
        }
    }
}
