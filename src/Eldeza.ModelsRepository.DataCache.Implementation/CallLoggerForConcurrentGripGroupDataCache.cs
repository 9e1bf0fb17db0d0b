/*
 * Wraps one grip-group data cache object so that every call through its cache interfaces is
 * written to a logger, then passed to that object unchanged. Each member follows the same path:
 * build a text of its arguments, log a Debug entry, start a stopwatch, call the wrapped object
 * through the matching interface view, then log the result and elapsed milliseconds. If the call
 * throws, a Warning entry with the exception is logged and the same exception is rethrown, so
 * callers see exactly what the wrapped cache produced. Events raised by the wrapped cache are
 * relayed to this wrapper's own subscribers.
 */
using Eldeza.ModelsRepository.BasicData.Grips;
using Eldeza.ModelsRepository.DataCache.Synchronization;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// The debugger steps over this class, so stepping into a cache call from calling code lands in the
/// wrapped implementation rather than in the logging code.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentGripGroupDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
{
    /// <summary>
    /// All six fields hold the same object passed to the constructor, each typed as one interface;
    /// each member calls through the field whose interface declares it, so explicit interface
    /// implementations on the wrapped object are reached correctly.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;

    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup> __item1;

    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;

    private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup> __item3;

    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup> __item4;

    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every entry this wrapper writes: a Debug entry before and after each successful
    /// call, and a Warning entry on each exception.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Backing store for the wrapper's own DataCacheEntryRequested subscribers; it stays separate
    /// from the wrapped cache's event and is only filled by the accessors below.
    /// </summary>
    event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

    /// <summary>
    /// Subscribing here does not touch the wrapped cache; the handler is stored locally and reached
    /// through the relay that the constructor attached to the wrapped cache's event.
    /// </summary>
    event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup>.DataCacheEntryRequested
    {
        add
        {
            // The logged name refers to ConcurrentGripGroupDataCache, not to this wrapper, so log
            // entries read as if the wrapped cache had logged them.
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.add_DataCacheEntryRequested";
            var argBuilder = new global::System.Text.StringBuilder();
            // Interpolating the delegate calls its ToString, which for a delegate gives its type
            // name, so the log shows the handler type rather than the target method.
            argBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
            // The stopwatch is stopped only on the success path, so a failing call logs no elapsed
            // time.
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Adding null leaves the list unchanged, and adding the same handler twice makes
                // it run twice per raised event.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                // The bare throw keeps the original stack trace, so logging never changes which
                // exception or trace the caller sees.
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }

        remove
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.remove_DataCacheEntryRequested";
            var argBuilder = new global::System.Text.StringBuilder();
            argBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Removing a handler that was added twice takes away only its last occurrence;
                // removing one that was never added leaves the list unchanged.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }

    /// <summary>
    /// Relay attached to the wrapped cache's event in the constructor; it forwards the same event
    /// arguments object to this wrapper's subscribers without logging.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
    {
        // The null-conditional call makes a raised event a no-op while nobody has subscribed to
        // the wrapper, and the subscribers run on whatever thread the wrapped cache raises the
        // event on.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }

    /// <summary>
    /// Takes the wrapped cache as object and casts it to each interface, so the object must
    /// implement all six interfaces or the matching cast throws an InvalidCastException before the
    /// wrapper is usable.
    /// </summary>
    internal CallLoggerForConcurrentGripGroupDataCache(object __value, ILogger logger)
    {
        // Both arguments go through the null guard before the logger is stored or any cast runs.
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value);
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // Every cast targets the same reference, so all interface views share the wrapped object's
        // state and no data is copied.
        __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup>)__value;
        __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup>)__value;
        __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup>)__value;
        __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
        // The relay is attached once here and for the whole life of the wrapper; the wrapped cache
        // holds a reference to this wrapper through that handler.
        __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }

    /// <summary>
    /// Non-generic view of the lookup, used when the caller holds the wrapper as
    /// IConcurrentDataCache; it logs under the same method name as the generic overload below, so
    /// log entries do not show which one ran.
    /// </summary>
    global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.GetCacheEntryOrNull";
        var argBuilder = new global::System.Text.StringBuilder();
        argBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Whatever the wrapped cache returns, null included, is logged and returned as is; the
            // method name suggests null when no entry exists for the id.
            var result = __item0.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Typed lookup routed through the generic interface view, returning the entry as
    /// IDataCacheEntry of GripGroup.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.GetCacheEntryOrNull";
        var argBuilder = new global::System.Text.StringBuilder();
        argBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item1.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Answered by the base interface view; the boolean result is logged before it is returned.
    /// </summary>
    public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.ContainsDataEntry";
        var argBuilder = new global::System.Text.StringBuilder();
        argBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item2.ContainsDataEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Goes through the internal interface view and returns nothing, so only the call, its
    /// arguments and its duration reach the log.
    /// </summary>
    public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.EnsureCacheEntryCreated";
        var argBuilder = new global::System.Text.StringBuilder();
        argBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.EnsureCacheEntryCreated(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Stores dataCache for id in the wrapped cache and returns the entry it produces, which the
    /// log shows through its ToString.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup dataCache)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.PushData";
        var argBuilder = new global::System.Text.StringBuilder();
        argBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        // The argument text holds both arguments, one after the other, each formatted by its own
        // ToString.
        argBuilder.Append($"Eldeza.ModelsRepository.BasicData.Grips.GripGroup dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item3.PushData(id, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Hands an existing entry and new data to the wrapped cache; no result, so only the call, its
    /// arguments and its duration reach the log.
    /// </summary>
    public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup> entry, global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup dataCache)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.UpdateData";
        var argBuilder = new global::System.Text.StringBuilder();
        argBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup> entry = {entry} ");
        argBuilder.Append($"Eldeza.ModelsRepository.BasicData.Grips.GripGroup dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.UpdateData(entry, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Entry-based ClearData overload; it logs under the same name as the id-based overload below,
    /// and the argument text is the only way to tell them apart.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup> entry)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.ClearData";
        var argBuilder = new global::System.Text.StringBuilder();
        argBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.ClearData(entry);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Id-based ClearData overload, routed through the same internal interface view as the
    /// entry-based one.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.ClearData";
        var argBuilder = new global::System.Text.StringBuilder();
        argBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.ClearData(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The handler runs inside the wrapped call, so the elapsed time logged afterwards includes all
    /// handler work and any exception from the handler is logged here as a Warning before it is
    /// rethrown.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup>> handler, TCallContext callContext)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.ForeachDataBasedOn";
        var argBuilder = new global::System.Text.StringBuilder();
        argBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        argBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.BasicData.Grips.GripGroup>> handler = {handler} ");
        // typeof(TCallContext) puts the type argument of this particular call into the text, for
        // example System.Int32 callContext = 5 when the method is called with an int context of 5.
        argBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The type argument is passed on unchanged, so the wrapped cache runs the same generic
            // instantiation the caller asked for.
            __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// The only member routed through the creation interface view; it returns whatever entry the
    /// wrapped cache gives back for the id.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.BasicData.Grips.GripGroup> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.GetOrAddDataCacheEntry";
        var argBuilder = new global::System.Text.StringBuilder();
        argBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
        var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item4.GetOrAddDataCacheEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }

    /// <summary>
    /// Even this property read is logged and timed, so each access to DataId writes two Debug
    /// entries on success.
    /// </summary>
    public global::System.Type DataId
    {
        get
        {
            var methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentGripGroupDataCache.get_DataId";
            var argBuilder = new global::System.Text.StringBuilder();
            // No arguments are appended for a property getter, so the Arguments field of this
            // entry carries nothing.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argBuilder.ToString());
            var stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var result = __item2.DataId;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
}
