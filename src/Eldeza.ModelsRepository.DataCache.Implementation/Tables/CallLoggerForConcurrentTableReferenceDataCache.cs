/*
 * Wraps a single cache object and passes every call through to it unchanged, logging around each
 * call. The constructor casts that one object to six cache interfaces and keeps each view in its
 * own field. Each method, property or event accessor follows the same steps. It builds an argument
 * text, logs it at debug, times the forwarded call with a stopwatch, and logs the result and
 * elapsed milliseconds at debug. If the call throws, it logs a warning and rethrows. The inner
 * cache's DataCacheEntryRequested event is relayed through a private event, so handlers attached
 * here are called when the inner cache raises it.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.Tables;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these wrapper bodies, so stepping into a call
/// here lands in the wrapped cache's own code.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentTableReferenceDataCache : Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData>, Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase, Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache, Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
{
    /// <summary>
    /// These six fields are all the same wrapped object, each seen through a different interface.
    /// The casts happen once in the constructor, so each forwarded call only picks the field whose
    /// interface declares the member it needs.
    /// </summary>
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData> __item1;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
    private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData> __item3;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData> __item4;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// This logger receives the debug lines for calls and returns and the warning lines for
    /// exceptions. It is never null after construction.
    /// </summary>
    private readonly Prisarix.Common.Logging.ILogger _logger;

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData}.DataCacheEntryRequested"/>
    event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData>.DataCacheEntryRequested
    {
        // Attaching a handler only touches this wrapper's private event. The subscription to the
        // inner cache was made once in the constructor, so the number of handlers added here does
        // not change how often the inner cache is subscribed to.
        add
        {
            // Each operation name is a fixed string that labels the log entries. It names a cache
            // type rather than this wrapper, so log lines from this wrapper carry that type's
            // name.
            string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.add_DataCacheEntryRequested";
            var __sb = new System.Text.StringBuilder();
            // String interpolation calls ToString on the handler, which for a delegate normally
            // gives its type name. A null value leaves nothing after the equals sign.
            __sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
            // The stopwatch starts after the call log is written, so the logged time covers only
            // the forwarded work and not the logging.
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Combining into a delegate-backed event has no effect when value is null. Adding
                // the same handler twice makes it run twice per raise.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                // The stopwatch is stopped and the return logged only when the forwarded step
                // succeeds. On failure no elapsed time is logged.
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __operationName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                // The exception is logged at warning level and then rethrown with a bare throw,
                // which keeps its original stack trace for the caller.
                _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
                throw;
            }
        }
        // Detaching removes one instance of the handler from the private event. Removing a handler
        // that was never added does nothing.
        remove
        {
            string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.remove_DataCacheEntryRequested";
            var __sb = new System.Text.StringBuilder();
            __sb.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");

            _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Only the local relay event changes here. The constructor's subscription on the
                // inner cache stays in place.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __operationName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
                throw;
            }
        }
    }
    /// <summary>
    /// This event holds the handlers attached through the explicit interface event above. Only the
    /// relay method below raises it.
    /// </summary>
    private event Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

    /// <summary>
    /// Relay target subscribed to the inner cache's DataCacheEntryRequested. It passes the inner
    /// cache's event arguments on unchanged to this wrapper's handlers, and this path itself is not
    /// logged.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
    {
        // The null-conditional invoke makes a raise with no attached handlers a no-op instead of a
        // null reference exception.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }

    /// <summary>
    /// The value parameter is untyped, so the wrapped object's fitness is only checked at run time
    /// by the casts below.
    /// </summary>
    internal CallLoggerForConcurrentTableReferenceDataCache(
        object __value,
        Prisarix.Common.Logging.ILogger logger)
    {
        // Both arguments are checked before any field is set, so a null argument stops
        // construction before any cast or subscription happens.
        Guard.ThrowIf.Argument.IsNull(__value);
        Guard.ThrowIf.Argument.IsNull(logger);

        _logger = logger;
        // Each direct cast throws InvalidCastException if the wrapped object lacks that interface.
        // Construction therefore succeeds only for an object implementing all six.
        __item0 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        __item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData>)__value;
        __item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        __item3 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData>)__value;
        __item4 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData>)__value;
        __item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;

        // The subscription is made last, after every field is assigned. From then on the inner
        // cache holds a reference back to this wrapper through the relay delegate.
        __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
    }

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull"/>
    Eldeza.ModelsRepository.DataCache.IDataCacheEntry? Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        // This is the non-generic explicit implementation. It logs the same operation name as the
        // public generic overload, so log lines do not show which of the two was called.
        string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.GetCacheEntryOrNull";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The non-generic view returns the untyped entry interface. A null result is passed
            // back as is, and the return log shows it as empty.
            var __result = __item0.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operationName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.IConcurrentDataCache{Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData}.GetCacheEntryOrNull"/>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData>? GetCacheEntryOrNull(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        // The public generic overload returns the typed entry and goes through the generic
        // interface view instead of the non-generic one.
        string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.GetCacheEntryOrNull";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // A missing entry comes back as null from the inner cache and is returned without
            // change.
            var __result = __item1.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operationName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase.ContainsDataEntry"/>
    public bool ContainsDataEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.ContainsDataEntry";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The check is passed through the base-interface view. The boolean result is logged
            // and returned as it is.
            var __result = __item2.ContainsDataEntry(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operationName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData}.EnsureCacheEntryCreated"/>
    public void EnsureCacheEntryCreated(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.EnsureCacheEntryCreated";
        var __sb = new System.Text.StringBuilder();
        // With one argument the text is that argument's name, an equals sign, its ToString value
        // and a trailing space.
        __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

        _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Entry creation is done entirely by the inner cache. This wrapper keeps no entries of
            // its own.
            __item3.EnsureCacheEntryCreated(id);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __operationName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData}.PushData"/>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData> PushData(Eldeza.ModelsRepository.DataProvider.InstanceId id, Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData dataCache)
    {
        string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.PushData";
        var __sb = new System.Text.StringBuilder();
        // Each Append ends with a space, so two arguments yield "... id = A ... dataCache = B " on
        // one line. Here A and B stand for the ToString values.
        __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        __sb.Append($"Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData dataCache = {dataCache} ");

        _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The entry returned by the inner cache is handed back as is. Because the result is
            // logged before it is returned, its ToString is called on every push.
            var __result = __item3.PushData(id, dataCache);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operationName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData}.UpdateData"/>
    public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData> entry, Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData dataCache)
    {
        string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.UpdateData";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData> entry = {entry} ");
        __sb.Append($"Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData dataCache = {dataCache} ");

        _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The entry and data go to the inner cache untouched, so any check that the entry
            // belongs to that cache happens there.
            __item3.UpdateData(entry, dataCache);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __operationName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData}.ClearData"/>
    public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData> entry)
    {
        // Both ClearData overloads log under the same operation name. Only the argument text tells
        // an entry-based clear from an id-based one.
        string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.ClearData";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData> entry = {entry} ");

        _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.ClearData(entry);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __operationName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData}.ClearData"/>
    public void ClearData(Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.ClearData";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");

        _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The id-based overload forwards to the inner cache's id overload and is logged
            // separately from the entry-based one.
            __item3.ClearData(id);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __operationName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal{Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData}.ForeachDataBasedOn"/>
    public void ForeachDataBasedOn<TCallContext>(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData>> handler, TCallContext callContext)
    {
        string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.ForeachDataBasedOn";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        __sb.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData>> handler = {handler} ");
        // Since TCallContext is generic, typeof gives the actual type used at the call site, and
        // the interpolation prints that type's name before the value.
        __sb.Append($"{typeof(TCallContext)} callContext = {callContext} ");

        _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The handler is passed on without wrapping, so its calls are not logged one by one.
            // Any handler calls made before the inner method returns are still counted in the
            // single elapsed time logged below.
            __item3.ForeachDataBasedOn(instanceId, handler, callContext);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __operationName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation{Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData}.GetOrAddDataCacheEntry"/>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Tables.ITableReferenceData> GetOrAddDataCacheEntry(Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.GetOrAddDataCacheEntry";
        var __sb = new System.Text.StringBuilder();
        __sb.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");

        _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Creation goes through the view of the interface that declares it. Whether the entry
            // is found or created is decided by the inner cache, and this wrapper logs both cases
            // the same way.
            var __result = __item4.GetOrAddDataCacheEntry(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operationName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
            throw;
        }
    }

    /// <inheritdoc cref="Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache.DataId"/>
    public System.Type DataId
    {
        get
        {
            string __operationName = @"Eldeza.ModelsRepository.DataCache.Implementation.Tables.ConcurrentTableReferenceDataCache.get_DataId";
            // The getter has no arguments, so the builder stays empty and the call log shows an
            // empty argument text.
            var __sb = new System.Text.StringBuilder();

            _logger.Debug("{MethodName} is called {Arguments}", __operationName, __sb.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // The value is read through the base-interface view, even though the doc reference
                // names the simple cache interface. The Type is logged and returned unchanged.
                var __result = __item2.DataId;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __operationName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __operationName, __ex);
                throw;
            }
        }
    }
}
