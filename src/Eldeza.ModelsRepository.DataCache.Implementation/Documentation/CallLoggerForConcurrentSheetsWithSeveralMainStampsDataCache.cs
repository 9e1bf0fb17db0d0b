/*
 * Wraps one cache object for SheetsWithSeveralMainStampsData in a logging proxy that implements
 * six cache interfaces and forwards its methods and the DataId property to that object. The
 * constructor casts the wrapped object once to each interface and keeps the typed references, so
 * each forwarding member calls through the interface that declares it. Every forwarding member
 * follows the same pattern: log the call and its formatted arguments at Debug, time the inner call
 * with a Stopwatch, log the result (if any) and the elapsed milliseconds at Debug, and on an
 * exception log it at Warning and rethrow it. The DataCacheEntryRequested event is relayed rather
 * than forwarded: the proxy subscribes once to the wrapped cache's event and re-raises each
 * notification to handlers registered on the proxy.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these members, so stepping into a call through
/// the proxy stops in the code it calls rather than in the logging code.
/// </summary>
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentSheetsWithSeveralMainStampsDataCache : Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
{
    /// <summary>
    /// Backing event for handlers registered on the proxy, separate from the wrapped cache's own
    /// event, so adding or removing handlers here never changes the wrapped cache's subscriber
    /// list; only the relay method below raises it.
    /// </summary>
    private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    /// <summary>
    /// Explicit implementation of the internal interface's event, so it is reachable only through
    /// IConcurrentDataCacheInternal; its accessors log, time and update the local backing event.
    /// </summary>
    event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData>.DataCacheEntryRequested
    {
        // Standard delegate combination applies: adding null leaves the list unchanged, and adding
        // the same handler twice makes it run twice per notification.
        add
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.add_DataCacheEntryRequested";
            // The argument text is built before the Debug call on every invocation, so its
            // formatting cost is paid whether or not Debug output is enabled.
            System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
            // Interpolating a delegate uses its ToString, which yields the delegate type name
            // rather than the target method; a null value leaves the text after "=" empty.
            __sbArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
            // The stopwatch starts after the "is called" entry, so argument formatting and that
            // first log write are not part of the measured time.
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception ex)
            {
                // The Warning entry carries the exception but no elapsed time; the bare throw that
                // follows rethrows it with its original stack trace, so callers see the same
                // exception the inner code raised.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        // Remove mirrors add; removing a handler that was never added leaves the list unchanged,
        // and removing one that was added twice drops only one occurrence.
        remove
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.remove_DataCacheEntryRequested";
            System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
            __sbArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }
    /// <summary>
    /// Relay target subscribed to the wrapped cache's event; it passes the received arguments on as
    /// the same value, and unlike the other members it is neither logged nor timed.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
    {
        // The null-conditional call reads the backing event once, so notifications are dropped
        // when the proxy has no handlers, and a concurrent removal of the last handler cannot
        // cause a NullReferenceException between the check and the call.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }
    /// <summary>
    /// All six fields hold the same object reference, typed as different interfaces; the field a
    /// member uses decides which interface member is called, for example __item0 and __item1 for
    /// the two GetCacheEntryOrNull variants.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData> __item1;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
    private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData> __item3;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData> __item4;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every entry the proxy writes: Debug for calls and returns, Warning for exceptions.
    /// </summary>
    private readonly global::Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// The wrapped cache is taken as object, so the compiler does not check its type; it must
    /// implement all six interfaces or the constructor fails on the first cast that does not match.
    /// </summary>
    internal CallLoggerForConcurrentSheetsWithSeveralMainStampsDataCache(object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        // Both arguments are checked for null before anything is stored or cast.
        global::Guard.ThrowIf.Argument.IsNull(__value, "__value");
        global::Guard.ThrowIf.Argument.IsNull(logger, "logger");
        _logger = logger;
        // Explicit reference casts throw InvalidCastException when the object lacks the interface;
        // casting once here spares each call a type check.
        __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData>)__value;
        __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData>)__value;
        __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData>)__value;
        __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
        // Subscribing comes last, after every cast has succeeded, so a constructor that fails on a
        // cast leaves no handler attached to the wrapped cache; the event is reached through
        // __item3 because it is declared on the internal interface.
        __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }
    /// <summary>
    /// Explicit implementation for the non-generic IConcurrentDataCache, returning the untyped
    /// entry from __item0; it logs the same method name as the typed overload below, so log lines
    /// do not show which of the two was called.
    /// </summary>
    Eldeza.ModelsRepository.DataCache.IDataCacheEntry Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.GetCacheEntryOrNull";
        System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
        __sbArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Only this line does cache work; the surrounding lines log and time it.
            Eldeza.ModelsRepository.DataCache.IDataCacheEntry __result = __item0.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            // The result and elapsed time go to the logger as template arguments, not preformatted
            // text, so their rendering is left to the logger.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }
    /// <summary>
    /// Public typed variant, which callers using the class type get by default; it forwards to
    /// __item1 and may return null, as its nullable return type allows.
    /// </summary>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData>? GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.GetCacheEntryOrNull";
        System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
        __sbArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData>? __result = __item1.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }
    /// <summary>
    /// Answers through __item2, the IConcurrentDataCacheBase view, and logs the boolean it returns,
    /// such as "returns False for 0 ms" on a miss that takes under a millisecond.
    /// </summary>
    public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.ContainsDataEntry";
        System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
        __sbArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // ElapsedMilliseconds is a whole number that truncates, so a call taking 0.7 ms is
            // logged as 0.
            bool __result = __item2.ContainsDataEntry(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }
    /// <summary>
    /// Forwarded through the internal interface; it returns nothing, so the return log line carries
    /// only the elapsed time.
    /// </summary>
    public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.EnsureCacheEntryCreated";
        System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
        __sbArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Any exception from the wrapped cache reaches the catch below, which logs it and
            // rethrows it to the caller.
            __item3.EnsureCacheEntryCreated(id);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }
    /// <summary>
    /// Forwards an identifier and a data value through the internal interface and returns the entry
    /// the wrapped cache hands back, logging it at Debug.
    /// </summary>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData dataCache)
    {
        string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.PushData";
        System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
        __sbArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        // The data value is formatted with its ToString; a type that does not override it appears
        // in the log only as its type name.
        __sbArguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The returned entry is the wrapped cache's own object, passed back to the caller as
            // received.
            Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData> __result = __item3.PushData(id, dataCache);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }
    /// <summary>
    /// Both the entry and the new data value go to the wrapped cache as received; the proxy does
    /// not check that the entry belongs to this cache.
    /// </summary>
    public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData> entry, Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData dataCache)
    {
        string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.UpdateData";
        System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
        __sbArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData> entry = {entry} ");
        __sbArguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Void call, so only timing is logged on success.
            __item3.UpdateData(entry, dataCache);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }
    /// <summary>
    /// Overload that clears by entry; both ClearData overloads log the same method name and differ
    /// only in the argument text, which names "entry" here and "id" below.
    /// </summary>
    public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData> entry)
    {
        string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.ClearData";
        System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
        __sbArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Forwarded through __item3 like the other internal-interface members.
            __item3.ClearData(entry);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }
    /// <summary>
    /// Overload that clears by identifier rather than by entry object.
    /// </summary>
    public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.ClearData";
        System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
        __sbArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Same logging and timing pattern as the entry overload; only the argument passed
            // differs.
            __item3.ClearData(id);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }
    /// <summary>
    /// Generic pass-through: the handler and call context go to the wrapped cache as received; if
    /// the wrapped cache invokes the handler during the call, the handler's running time is
    /// included in the logged elapsed time.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData>> handler, TCallContext callContext)
    {
        string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.ForeachDataBasedOn";
        System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
        __sbArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        // The handler is formatted with its ToString, so the log shows its delegate type name, not
        // the method it targets.
        __sbArguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData>> handler = {handler} ");
        // The type label is taken from typeof at run time because the generic argument cannot be
        // written into a fixed string; with TCallContext as int and callContext 5 this appends
        // "System.Int32 callContext = 5 ".
        __sbArguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Generic inference carries TCallContext through to the wrapped call unchanged.
            __item3.ForeachDataBasedOn(instanceId, handler, callContext);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }
    /// <summary>
    /// Forwards through __item4, the only field used for IConcurrentDataCacheWithCreation, and logs
    /// the entry it returns.
    /// </summary>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.GetOrAddDataCacheEntry";
        System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
        __sbArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
        global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Whether the entry is found or newly created is decided by the wrapped cache; the
            // proxy logs both outcomes the same way.
            Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.SheetsWithSeveralMainStampsData> __result = __item4.GetOrAddDataCacheEntry(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (System.Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }
    /// <summary>
    /// Read-only property forwarded through __item2; each read is logged and timed like a method
    /// call.
    /// </summary>
    public System.Type DataId
    {
        get
        {
            string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentSheetsWithSeveralMainStampsDataCache.get_DataId";
            System.Text.StringBuilder __sbArguments = new System.Text.StringBuilder();
            // A getter has no parameters, so the argument text is always empty here and the entry
            // ends after "is called".
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __sbArguments.ToString());
            global::System.Diagnostics.Stopwatch __stopwatch = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The returned Type is logged as the ReturnValue template argument and returned to
                // the caller as received.
                System.Type __result = __item2.DataId;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }
}
