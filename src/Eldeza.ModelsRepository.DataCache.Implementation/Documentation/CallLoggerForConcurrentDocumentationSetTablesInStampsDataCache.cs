/*
 * Wraps one cache object and forwards each cache member it implements to that object, logging
 * around every call. Each member logs a Debug line with its name and argument text, times the
 * forwarded call with a stopwatch, then logs the result (if any) and the elapsed milliseconds. If
 * the call throws, it logs a Warning with the exception and rethrows it. The constructor casts the
 * single wrapped object to six interfaces, keeps one reference per interface, and calls each
 * member through the interface that declares it. It also relays the wrapped object's
 * DataCacheEntryRequested event to subscribers attached through this proxy.
 */
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrapper bodies, so stepping into a call
/// lands in the wrapped cache rather than in the logging code.
/// </summary>
[global::Eldeza.Interceptors.InterceptorProxyClass]
[global::System.Diagnostics.DebuggerStepThrough]
internal sealed class CallLoggerForConcurrentDocumentationSetTablesInStampsDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData>, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
{
    /// <summary>
    /// All six __item fields refer to the same wrapped object, each typed as a different interface,
    /// so every forwarding member can call the declaring interface's member directly.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData> __item1;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
    private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData> __item3;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData> __item4;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every Debug and Warning line written by this proxy; it is non-null because the
    /// constructor rejects null.
    /// </summary>
    private readonly Prisarix.Common.Logging.ILogger _logger;
    /// <summary>
    /// Holds only the handlers added through this proxy, not those on the wrapped object. It stays
    /// null until the first add, which is why raising it uses a null-conditional invoke.
    /// </summary>
    private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    /// <summary>
    /// The explicit add and remove change only the proxy's own handler list. The wrapped object's
    /// list keeps just the single relay handler subscribed in the constructor.
    /// </summary>
    event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData>.DataCacheEntryRequested
    {
        add
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.add_DataCacheEntryRequested";
            var __builder = new global::System.Text.StringBuilder();
            // Interpolating the delegate uses its ToString, and a null value interpolates as empty
            // text. This argument text is built before the try block, so it is produced on every
            // call whether or not Debug output is enabled.
            __builder.Append($@"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
            // The stopwatch spans only the delegate combine, so the logged time measures the
            // subscription itself.
            var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Delegate combination appends to the invocation list, so adding the same handler
                // twice makes it run twice per raise.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                __stopWatch0.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch0.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception0)
            {
                // The plain throw rethrows the caught exception with its original stack trace
                // after the Warning is written, so callers see the same failure as without the
                // proxy.
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
                throw;
            }
        }
        remove
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.remove_DataCacheEntryRequested";
            var __builder = new global::System.Text.StringBuilder();
            __builder.Append($@"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
            var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Delegate removal takes out the last matching occurrence, and removing a handler
                // that was never added leaves the list unchanged without throwing.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                __stopWatch0.Stop();
                _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch0.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception0)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
                throw;
            }
        }
    }
    /// <summary>
    /// Relay target subscribed to the wrapped cache's event. It runs on whatever thread the wrapped
    /// cache raises the event from and passes the same eventArgs object to the proxy's subscribers.
    /// With no subscribers it does nothing.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
    {
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }
    /// <summary>
    /// Accepts the wrapped object as a plain object and casts it to each interface in turn. Both
    /// arguments are checked for null first, so a failed cast can only mean the object lacks one of
    /// the interfaces.
    /// </summary>
    internal CallLoggerForConcurrentDocumentationSetTablesInStampsDataCache(global::System.Object __value, global::Prisarix.Common.Logging.ILogger logger)
    {
        // Rejecting null here keeps the casts below from quietly storing null references, which
        // would otherwise surface later as failures in the forwarding members.
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Prisarix.Common.Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        // Each cast throws InvalidCastException if the object does not implement that interface.
        // In that case construction stops before the event subscription below is made.
        __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData>)__value;
        __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData>)__value;
        __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData>)__value;
        __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
        // The subscription comes last, after every cast has succeeded. From then on the wrapped
        // object holds a delegate to this proxy, which keeps the proxy reachable for as long as
        // the wrapped object is; nothing in this class unsubscribes it.
        __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }
    /// <summary>
    /// Non-generic explicit implementation that forwards through __item0. It logs the same method
    /// name as the public generic overload below, so log lines from the two cannot be told apart by
    /// name.
    /// </summary>
    global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.GetCacheEntryOrNull";
        var __builder = new global::System.Text.StringBuilder();
        // The InstanceId is rendered through its own ToString inside the argument text; the text
        // ends with a trailing space.
        __builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
        var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item0.GetCacheEntryOrNull(instanceId);
            __stopWatch0.Stop();
            // The result is passed to the logger as a structured ReturnValue before being returned
            // unchanged, so a null result reaches the caller as null.
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopWatch0.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception __exception0)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
            throw;
        }
    }
    /// <summary>
    /// Public typed overload forwarding through __item1. It returns the entry typed for
    /// DocumentationSetTablesInStampsData rather than the non-generic entry interface.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.GetCacheEntryOrNull";
        var __builder = new global::System.Text.StringBuilder();
        __builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
        var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item1.GetCacheEntryOrNull(instanceId);
            __stopWatch0.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopWatch0.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception __exception0)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
            throw;
        }
    }
    /// <summary>
    /// Forwards through __item2 and logs the boolean answer together with the elapsed time.
    /// </summary>
    public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.ContainsDataEntry";
        var __builder = new global::System.Text.StringBuilder();
        __builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
        var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item2.ContainsDataEntry(instanceId);
            __stopWatch0.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopWatch0.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception __exception0)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
            throw;
        }
    }
    /// <summary>
    /// Forwards through __item3. Because the call returns nothing, the closing Debug line carries
    /// only the elapsed time.
    /// </summary>
    public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.EnsureCacheEntryCreated";
        var __builder = new global::System.Text.StringBuilder();
        __builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
        var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.EnsureCacheEntryCreated(id);
            __stopWatch0.Stop();
            _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch0.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception0)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
            throw;
        }
    }
    /// <summary>
    /// Forwards through __item3. Both arguments are rendered with ToString into the argument text
    /// before the stopwatch starts, so formatting a large data value is not counted in the logged
    /// time.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData dataCache)
    {
        var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.PushData";
        var __builder = new global::System.Text.StringBuilder();
        __builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        __builder.Append($@"Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData dataCache = {dataCache} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
        var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The entry returned by the wrapped cache is logged and then handed back as is.
            var result = __item3.PushData(id, dataCache);
            __stopWatch0.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopWatch0.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception __exception0)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
            throw;
        }
    }
    /// <summary>
    /// Forwards through __item3. The argument text renders both the entry and the new data, in that
    /// order, with their ToString.
    /// </summary>
    public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData> entry, global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData dataCache)
    {
        var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.UpdateData";
        var __builder = new global::System.Text.StringBuilder();
        __builder.Append($@"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData> entry = {entry} ");
        __builder.Append($@"Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData dataCache = {dataCache} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
        var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.UpdateData(entry, dataCache);
            __stopWatch0.Stop();
            _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch0.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception0)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
            throw;
        }
    }
    /// <summary>
    /// One of two ClearData overloads sharing a method name. The logged argument text tells them
    /// apart, showing either an entry value or an InstanceId.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData> entry)
    {
        var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.ClearData";
        var __builder = new global::System.Text.StringBuilder();
        __builder.Append($@"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData> entry = {entry} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
        var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.ClearData(entry);
            __stopWatch0.Stop();
            _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch0.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception0)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
            throw;
        }
    }
    /// <summary>
    /// Overload keyed by InstanceId instead of an entry object; it forwards through __item3 just
    /// like the entry overload.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.ClearData";
        var __builder = new global::System.Text.StringBuilder();
        __builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
        var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.ClearData(id);
            __stopWatch0.Stop();
            _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch0.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception0)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
            throw;
        }
    }
    /// <summary>
    /// Forwards the handler and context unchanged to __item3. The stopwatch surrounds the whole
    /// forwarded call, so the logged time includes any handler invocations the wrapped cache makes
    /// during it.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData>> handler, TCallContext callContext)
    {
        var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.ForeachDataBasedOn";
        var __builder = new global::System.Text.StringBuilder();
        __builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        __builder.Append($@"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData>> handler = {handler} ");
        // typeof(TCallContext) is rendered as the closed type's full name; for example, with
        // TCallContext as int the text reads System.Int32 callContext = 5 for a context of 5.
        __builder.Append($@"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
        var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The explicit type argument keeps the closed generic type flowing to the wrapped
            // cache exactly as the caller supplied it.
            __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            __stopWatch0.Stop();
            _logger.Debug(@"{MethodName} returns for {ElapsedTime} ms", methodName, __stopWatch0.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception0)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
            throw;
        }
    }
    /// <summary>
    /// Forwards through __item4 and logs the entry it returns.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.Documentation.DocumentationSetTablesInStampsData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.GetOrAddDataCacheEntry";
        var __builder = new global::System.Text.StringBuilder();
        __builder.Append($@"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
        var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var result = __item4.GetOrAddDataCacheEntry(instanceId);
            __stopWatch0.Stop();
            _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopWatch0.ElapsedMilliseconds);
            return result;
        }
        catch (global::System.Exception __exception0)
        {
            _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
            throw;
        }
    }
    /// <summary>
    /// Getter forwards through __item2. Every read of the property is logged and timed like a
    /// method call.
    /// </summary>
    public global::System.Type DataId
    {
        get
        {
            var methodName = @"Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentDocumentationSetTablesInStampsDataCache.get_DataId";
            var __builder = new global::System.Text.StringBuilder();
            // With no arguments the builder stays empty, so the Arguments placeholder is logged as
            // an empty string.
            _logger.Debug(@"{MethodName} is called {Arguments}", methodName, __builder.ToString());
            var __stopWatch0 = global::System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The returned Type is logged through the ReturnValue placeholder before being
                // handed back unchanged.
                var result = __item2.DataId;
                __stopWatch0.Stop();
                _logger.Debug(@"{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, __stopWatch0.ElapsedMilliseconds);
                return result;
            }
            catch (global::System.Exception __exception0)
            {
                _logger.Warning(@"{MethodName} throws {@Exception}", methodName, __exception0);
                throw;
            }
        }
    }
}
