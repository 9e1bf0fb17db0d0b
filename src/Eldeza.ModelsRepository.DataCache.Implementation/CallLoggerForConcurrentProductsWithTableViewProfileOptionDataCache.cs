/*
 * Wraps one concurrent data cache object in a proxy that logs and times each call made through it.
 * The constructor casts the wrapped object to each interface the proxy implements and keeps each
 * cast in its own field. Each forwarding member builds text describing its arguments and logs it
 * at Debug. It then starts a stopwatch and calls the matching field, and either logs the result
 * and elapsed milliseconds or logs a warning and rethrows. The wrapped cache's
 * DataCacheEntryRequested event is relayed: the constructor subscribes a private handler that
 * re-raises the event to handlers added through the proxy.
 */
#nullable enable

using System;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// DebuggerStepThrough tells the debugger to step over these wrapper bodies, so stepping into a
/// call does not stop in the logging code around each forwarded call.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class
        CallLoggerForConcurrentProductsWithTableViewProfileOptionDataCache
    : IConcurrentDataCacheInternal<IProductsWithTableViewProfileOptionData>,
        IConcurrentDataCacheWithCreation<IProductsWithTableViewProfileOptionData>,
        IConcurrentDataCache<IProductsWithTableViewProfileOptionData>,
        IConcurrentDataCacheBase,
        IConcurrentSimpleDataCache,
        IConcurrentDataCache
{
    
    /// <summary>
    /// All six item fields refer to the same wrapped object, cast once in the constructor. Each
    /// member forwards through the field typed as the interface that declares it, so explicit
    /// interface implementations on the wrapped object are reached.
    /// </summary>
    private readonly
        IConcurrentDataCache
        __item0;
    private readonly
        IConcurrentDataCache<IProductsWithTableViewProfileOptionData>
        __item1;
    private readonly
        IConcurrentDataCacheBase
        __item2;
    private readonly
        IConcurrentDataCacheInternal<IProductsWithTableViewProfileOptionData>
        __item3;
    private readonly
        IConcurrentDataCacheWithCreation<IProductsWithTableViewProfileOptionData>
        __item4;
    private readonly
        IConcurrentSimpleDataCache
        __item5;
    /// <summary>
    /// Receives the Debug records for calls and returns, and the Warning records for failures,
    /// written by the forwarding members and event accessors.
    /// </summary>
    private readonly
        Prisarix.Common.Logging.ILogger
        _logger;
    
    /// <summary>
    /// Holds the proxy's own subscriber list for DataCacheEntryRequested, separate from the wrapped
    /// cache's event; handlers reach it only through the explicit accessors below.
    /// </summary>
    private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    
    /// <summary>
    /// The explicit implementation uses custom accessors so that adding and removing handlers is
    /// logged and timed like the forwarding methods. The handlers are stored on this proxy, not
    /// handed to the wrapped cache.
    /// </summary>
    event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<IProductsWithTableViewProfileOptionData>.DataCacheEntryRequested
    {
        add
        {
            // The logged name refers to ConcurrentProductsWithTableViewProfileOptionDataCache
            // rather than this proxy class, here and in every other member, so searches in the log
            // must use that name.
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.add_DataCacheEntryRequested";
            var argumentsBuilder = new System.Text.StringBuilder();
            // Interpolating the delegate calls its ToString, which gives a type name rather than
            // the target method; a null value is written as empty text.
            argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Combining with += on the private field keeps the handler on the proxy; a null
                // value leaves the list unchanged.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                // Stopping before the Debug call keeps the logging itself out of the measured
                // time; elapsed time is logged only on the success path.
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                    methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName, __exception);
                // A bare throw rethrows the same exception with its original stack trace after the
                // warning, so callers see the failure unchanged.
                throw;
            }
        }
        remove
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.remove_DataCacheEntryRequested";
            var argumentsBuilder = new System.Text.StringBuilder();
            argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added, or a null one, leaves the list as it is
                // without throwing.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                    methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName, __exception);
                throw;
            }
        }
    }
    
    /// <summary>
    /// This is the relay target subscribed to the wrapped cache in the constructor. It passes the
    /// wrapped cache's event arguments unchanged to the proxy's subscribers and writes no log. The
    /// null-conditional invoke reads the list once, so it does nothing when no one has subscribed
    /// to the proxy.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
    {
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }
    
    /// <summary>
    /// Takes the cache to wrap as object, so a wrong type is caught only at run time: each cast
    /// below throws InvalidCastException if the object lacks that interface.
    /// </summary>
    internal CallLoggerForConcurrentProductsWithTableViewProfileOptionDataCache(
        object
            __value,
        Prisarix.Common.Logging.ILogger
            logger)
    {
        // Both arguments are checked before any field is assigned or any cast runs.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = 
            (IConcurrentDataCache)
            __value;
        __item1 = 
            (IConcurrentDataCache<IProductsWithTableViewProfileOptionData>)
            __value;
        __item2 = 
            (IConcurrentDataCacheBase)
            __value;
        __item3 = 
            (IConcurrentDataCacheInternal<IProductsWithTableViewProfileOptionData>)
            __value;
        __item4 = 
            (IConcurrentDataCacheWithCreation<IProductsWithTableViewProfileOptionData>)
            __value;
        __item5 = 
            (IConcurrentSimpleDataCache)
            __value;
        // Subscribing after all casts have succeeded links the wrapped cache's event to the relay
        // method. Through this subscription the wrapped cache keeps a reference to this proxy.
        __item3.DataCacheEntryRequested += 
            new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }
    
    /// <summary>
    /// The non-generic GetCacheEntryOrNull forwards through __item0 and returns the untyped entry.
    /// It logs the same method name as the generic overload below, so the log lines alone do not
    /// tell the two apart.
    /// </summary>
    Eldeza.ModelsRepository.DataCache.IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.GetCacheEntryOrNull";
        var argumentsBuilder = new System.Text.StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
        // Timing starts after the argument text is built and logged, so formatting and the first
        // Debug call are not counted in the elapsed milliseconds.
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result =                 __item0.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",
                methodName, __exception);
            throw;
        }
    }
    
    /// <summary>
    /// The public typed overload forwards through __item1 and returns the entry typed for this data
    /// kind, logging it before returning it.
    /// </summary>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IProductsWithTableViewProfileOptionData> GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.GetCacheEntryOrNull";
        var argumentsBuilder = new System.Text.StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result =                 __item1.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",
                methodName, __exception);
            throw;
        }
    }
    
    /// <summary>
    /// Forwards through __item2, the base interface, and logs the boolean answer together with the
    /// elapsed time.
    /// </summary>
    public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.ContainsDataEntry";
        var argumentsBuilder = new System.Text.StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result =                 __item2.ContainsDataEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",
                methodName, __exception);
            throw;
        }
    }
    
    /// <summary>
    /// Forwards the id to __item3; with nothing to return, only the call, its id and its duration
    /// are logged.
    /// </summary>
    public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.EnsureCacheEntryCreated";
        var argumentsBuilder = new System.Text.StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.EnsureCacheEntryCreated(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",
                methodName, __exception);
            throw;
        }
    }
    
    /// <summary>
    /// Forwards to __item3 and returns the entry the wrapped cache gives back. Both id and data are
    /// written into the argument text through their ToString.
    /// </summary>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IProductsWithTableViewProfileOptionData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.IProductsWithTableViewProfileOptionData dataCache)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.PushData";
        var argumentsBuilder = new System.Text.StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithTableViewProfileOptionData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result =                 __item3.PushData(id, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",
                methodName, __exception);
            throw;
        }
    }
    
    /// <summary>
    /// Passes the entry and new data unchanged to __item3; the argument text spells out the full
    /// generic entry type name.
    /// </summary>
    public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IProductsWithTableViewProfileOptionData> entry, Eldeza.ModelsRepository.DataCache.IProductsWithTableViewProfileOptionData dataCache)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.UpdateData";
        var argumentsBuilder = new System.Text.StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithTableViewProfileOptionData> entry = {entry} ");
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IProductsWithTableViewProfileOptionData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.UpdateData(entry, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",
                methodName, __exception);
            throw;
        }
    }
    
    /// <summary>
    /// The two ClearData overloads log under the same method name; only the argument text, an entry
    /// here and an id below, tells them apart in the log.
    /// </summary>
    public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IProductsWithTableViewProfileOptionData> entry)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.ClearData";
        var argumentsBuilder = new System.Text.StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithTableViewProfileOptionData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.ClearData(entry);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",
                methodName, __exception);
            throw;
        }
    }
    
    /// <summary>
    /// Forwards the id to the same __item3 object as the entry-based overload, with identical
    /// logging and timing.
    /// </summary>
    public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.ClearData";
        var argumentsBuilder = new System.Text.StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.ClearData(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",
                methodName, __exception);
            throw;
        }
    }
    
    /// <summary>
    /// The handler and context are passed straight to __item3, so the handler runs inside the
    /// wrapped call and its running time is part of the logged elapsed milliseconds. If an
    /// exception from the handler escapes the wrapped call, it is logged here as a warning and
    /// rethrown.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IProductsWithTableViewProfileOptionData>> handler, TCallContext callContext)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.ForeachDataBasedOn";
        var argumentsBuilder = new System.Text.StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        argumentsBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.IProductsWithTableViewProfileOptionData>> handler = {handler} ");
        // Interpolating typeof(TCallContext) writes the type argument of this particular call,
        // which is only known at run time, in place of a fixed type name.
        argumentsBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms",
                methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",
                methodName, __exception);
            throw;
        }
    }
    
    /// <summary>
    /// This is the only member routed through __item4; it returns whatever entry the wrapped cache
    /// finds or adds for the id.
    /// </summary>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IProductsWithTableViewProfileOptionData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.GetOrAddDataCacheEntry";
        var argumentsBuilder = new System.Text.StringBuilder();
        argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
        var stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result =                 __item4.GetOrAddDataCacheEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                methodName, __result, stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}",
                methodName, __exception);
            throw;
        }
    }
    
    
    /// <summary>
    /// DataId is read through __item2 on each access and is not cached in the proxy, so every read
    /// is logged and timed.
    /// </summary>
    public System.Type DataId
    {
        get
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithTableViewProfileOptionDataCache.get_DataId";
            var argumentsBuilder = new System.Text.StringBuilder();
            // A getter has no arguments to append, so the Arguments placeholder is logged as empty
            // text.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentsBuilder.ToString());
            var stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result =                 __item2.DataId;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms",
                    methodName, __result, stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}",
                    methodName, __exception);
                throw;
            }
        }
    }
}
