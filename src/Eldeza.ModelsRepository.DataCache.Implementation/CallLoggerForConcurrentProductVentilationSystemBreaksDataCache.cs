/*
 * Wraps one product ventilation system breaks data cache object and logs every call made through
 * it. The constructor casts the supplied object to six cache interfaces and keeps one reference
 * per interface. Each member forwards to the reference whose interface declares it. Around that
 * call it writes a Debug line with the arguments before, a Debug line with the result and elapsed
 * milliseconds after, or a Warning with the exception before rethrowing. The inner cache's
 * DataCacheEntryRequested event is relayed: the constructor hooks a forwarder to it, and handlers
 * added through this wrapper land on a private event that the forwarder raises.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.VentilationErrors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these members, so stepping does not stop inside
/// the logging around each forwarded call.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
internal sealed class CallLoggerForConcurrentProductVentilationSystemBreaksDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache {
    /// <summary>
    /// All six fields hold the same object, each cast in the constructor to one interface. A call
    /// goes to the field whose interface declares the member, so only the explicit non-generic
    /// GetCacheEntryOrNull uses this one.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;

    /// <summary>
    /// Generic view, used only by the public GetCacheEntryOrNull.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData> __item1;

    /// <summary>
    /// Base view, used by ContainsDataEntry and the DataId getter.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;

    /// <summary>
    /// Internal view that does most of the work: EnsureCacheEntryCreated, PushData, UpdateData,
    /// both ClearData overloads and ForeachDataBasedOn, plus the event the constructor hooks.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData> __item3;

    /// <summary>
    /// Used only by GetOrAddDataCacheEntry.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData> __item4;

    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives a Debug entry on each call and on each normal return, and a Warning on each
    /// failure.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Handlers subscribed through the internal interface are stored on this wrapper's private
    /// event, not on the inner cache. They still fire because the constructor relays the inner
    /// cache's event into that private one.
    /// </summary>
    event DataCache.Implementation.InitializeDataCacheEventHandler DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData>.DataCacheEntryRequested {

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE0060:Remove unused parameter")]
        add
        {
            // The logged name is that of the wrapped cache class, not this wrapper's, so log lines
            // read as if the inner cache was called directly; every member below follows the same
            // pattern.
            var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.add_DataCacheEntryRequested";
            // The argument text is built on every call, whatever level the logger runs at, because
            // it is formed before Debug is invoked.
            var __invocationMessage = new StringBuilder();
            // Interpolating a delegate gives its ToString, which is the delegate's type name; a
            // null value prints as nothing, giving "value = ".
            __invocationMessage.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
            // Timing starts after the entry line, so it covers only the subscription itself.
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Adding to a field-like event combines delegates atomically, so concurrent adds
                // and removes do not lose handlers. Adding the same handler twice makes it run
                // twice per raise.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                // The @ prefix, in the message-template convention, asks for the exception to be
                // captured as a structured object. The bare throw then rethrows it with its
                // original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Style", "IDE0060:Remove unused parameter")]
        remove
        {
            // Removing a handler that was never added leaves the event unchanged. If the same
            // handler was added twice, one removal drops only its last occurrence.
            var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.remove_DataCacheEntryRequested";
            var __invocationMessage = new StringBuilder();
            __invocationMessage.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
    /// <summary>
    /// Stays null until a handler is added, and returns to null once the last one is removed.
    /// </summary>
    private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

    /// <summary>
    /// Called by the inner cache when it raises its event. The null-conditional Invoke does nothing
    /// when there are no subscribers. Handlers run synchronously on the raising thread, so an
    /// exception from one stops later handlers and propagates back into the inner cache.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs) => Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);

    /// <summary>
    /// __value must implement all six interfaces: each cast is a direct cast, so a missing
    /// interface throws InvalidCastException partway through construction. Both null checks run
    /// before any cast.
    /// </summary>
    internal CallLoggerForConcurrentProductVentilationSystemBreaksDataCache(object? __value, Prisarix.Common.Logging.ILogger logger) {
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        this._logger = logger;
        this.__item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        this.__item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData>)__value;
        this.__item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        this.__item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData>)__value;
        this.__item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData>)__value;
        this.__item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
        // Events the inner cache raised before this line are not relayed. From here on, the inner
        // cache's event holds a reference to this wrapper through the forwarder.
        this.__item3.DataCacheEntryRequested +=  new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }

    /// <summary>
    /// Explicit implementation for callers holding the non-generic interface. It logs the same
    /// method name as the generic overload below, so the two calls look alike in the logs.
    /// </summary>
    global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
        var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.GetCacheEntryOrNull";
        var __invocationMessage = new StringBuilder();
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try {
            var __result = this.__item0.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            // Elapsed time is whole milliseconds from ElapsedMilliseconds, so a call lasting 0.4
            // ms logs 0.
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception) {
            // On failure no elapsed time is logged; the stopwatch is left running and dropped with
            // the method's locals.
            this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Public generic overload, forwarded to __item1; the entry it returns is rendered in the exit
    /// line.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
        var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.GetCacheEntryOrNull";
        var __invocationMessage = new StringBuilder();
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try {
            var __result = this.__item1.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception) {
            this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through the base view; the returned bool appears as ReturnValue in the exit line.
    /// </summary>
    public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
        var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.ContainsDataEntry";
        var __invocationMessage = new StringBuilder();
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try {
            var __result = this.__item2.ContainsDataEntry(instanceId);
            __stopwatch.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception) {
            this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// The exit line has no ReturnValue placeholder because nothing is returned.
    /// </summary>
    public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id) {
        var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.EnsureCacheEntryCreated";
        var __invocationMessage = new StringBuilder();
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try {
            this.__item3.EnsureCacheEntryCreated(id);
            __stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception) {
            this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// The parameter named dataCache is the data payload, formatted with its own ToString in the
    /// entry line. The entry returned by the internal view is logged on exit and passed back
    /// unchanged.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData dataCache) {
        var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.PushData";
        var __invocationMessage = new StringBuilder();
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData dataCache = {dataCache} ");
        this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try {
            var __result = this.__item3.PushData(id, dataCache);
            __stopwatch.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception) {
            this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Both the entry and the new data are formatted into the argument text before the call, so
    /// their ToString runs even when the update then fails.
    /// </summary>
    public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData> entry, global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData dataCache) {
        var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.UpdateData";
        var __invocationMessage = new StringBuilder();
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData> entry = {entry} ");
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData dataCache = {dataCache} ");
        this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try {
            this.__item3.UpdateData(entry, dataCache);
            __stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception) {
            this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Both ClearData overloads log the same method name; only the argument text, "entry =" or "id
    /// =", tells them apart.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData> entry) {
        var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.ClearData";
        var __invocationMessage = new StringBuilder();
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData> entry = {entry} ");
        this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try {
            this.__item3.ClearData(entry);
            __stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception) {
            this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Clears by id through the same internal view as the entry-based overload above.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id) {
        var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.ClearData";
        var __invocationMessage = new StringBuilder();
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try {
            this.__item3.ClearData(id);
            __stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception) {
            this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// The handler is logged only as its delegate type name. The timing covers the whole delegated
    /// call, so it includes handler time whenever the inner cache runs the handler before
    /// returning.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData>> handler, TCallContext callContext) {
        var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.ForeachDataBasedOn";
        var __invocationMessage = new StringBuilder();
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        __invocationMessage.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData>> handler = {handler} ");
        // For a TCallContext of int and a callContext of 5, this appends "System.Int32 callContext
        // = 5 ".
        __invocationMessage.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try {
            // An exception from the handler that escapes the inner call is logged here as a
            // Warning under ForeachDataBasedOn and rethrown.
            this.__item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            __stopwatch.Stop();
            this._logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception) {
            this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// The only member forwarded to __item4; the entry it returns is logged and passed back.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductVentilationSystemBreaksData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId) {
        var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.GetOrAddDataCacheEntry";
        var __invocationMessage = new StringBuilder();
        __invocationMessage.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try {
            var __result = this.__item4.GetOrAddDataCacheEntry(instanceId);
            __stopwatch.Stop();
            this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception) {
            this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// The getter is logged like a method under the name get_DataId. It has no arguments, so its
    /// invocation text is empty. Each read of DataId writes two Debug lines, or one Debug line and
    /// one Warning if it throws.
    /// </summary>
    public System.Type DataId {
        get {
            var __methodName = $"Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductVentilationSystemBreaksDataCache.get_DataId";
            var __invocationMessage = new StringBuilder();
            this._logger.Debug("{MethodName} is called {Arguments}", __methodName, __invocationMessage.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try {
                var __result = this.__item2.DataId;
                __stopwatch.Stop();
                this._logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception) {
                this._logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
