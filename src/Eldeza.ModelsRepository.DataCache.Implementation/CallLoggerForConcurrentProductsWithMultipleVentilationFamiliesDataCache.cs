/*
 * Wraps one cache object and forwards every member call to it, logging each call without changing
 * its result. Each member writes a Debug entry with its arguments before the call. After the call
 * it writes a Debug entry with the return value (if any) and the elapsed milliseconds. If the call
 * throws, it writes a Warning with the exception and rethrows it. The constructor casts the same
 * object to six cache interfaces and keeps one field per interface, and each member calls through
 * the field whose interface declares it. The wrapper also subscribes to the inner cache's
 * DataCacheEntryRequested event and re-raises it to handlers registered on the wrapper, so those
 * handlers receive the inner cache's event arguments unchanged.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation;

/// <summary>
/// The debugger does not stop inside these members when stepping, so stepping into a cache call
/// moves past the logging code.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClassAttribute()]
internal sealed class CallLoggerForConcurrentProductsWithMultipleVentilationFamiliesDataCache : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>
{
    /// <summary>
    /// Fields __item0 to __item5 all point at the same object passed to the constructor, each typed
    /// as a different interface. A method must use the field whose interface declares it, because
    /// several interfaces declare members with the same name but different return types.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData> __item1;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
    private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData> __item3;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData> __item4;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every Debug entry for calls and returns and every Warning for exceptions; assigned
    /// once in the constructor and never null after it returns.
    /// </summary>
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Takes the cache as object and casts it to each interface. An object that lacks any of the
    /// six fails here with an InvalidCastException, so a wrapper never exists with only some of its
    /// fields set.
    /// </summary>
    internal CallLoggerForConcurrentProductsWithMultipleVentilationFamiliesDataCache(object __value, Prisarix.Common.Logging.ILogger logger)
    {
        // These checks must stay ahead of the casts: a C# reference cast of null succeeds and
        // yields null, so without them a null cache would only fail later, on the first forwarded
        // call.
        global::Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        global::Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>)__value;
        __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>)__value;
        __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>)__value;
        __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
        // Links the inner cache's event to this wrapper's handler, which re-raises it. From here
        // on the inner cache holds a delegate that references this wrapper.
        __item3.DataCacheEntryRequested += new global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }

    /// <summary>
    /// Explicit implementation of the non-generic interface, reachable only through an
    /// IConcurrentDataCache reference; it returns the non-generic entry type. It logs the same
    /// method name as the public generic overload below, so log lines alone do not show which of
    /// the two ran.
    /// </summary>
    global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.GetCacheEntryOrNull";
        // The argument text is built before the Debug call, so the interpolation and the
        // InstanceId formatting run on every call whatever the logger's level.
        var __builder = new System.Text.StringBuilder();
        __builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        // The stopwatch starts after the entry log and stops before the return log, so the
        // reported time covers only the inner call. For example, if the inner lookup takes 12 ms,
        // the log shows 12 however long the logging takes.
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            // The result object is handed to the logger as a property rather than formatted here,
            // so how it appears depends on the logger.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (System.Exception __exception)
        {
            // On failure the stopwatch is never stopped or reported, so exception entries carry no
            // elapsed time.
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            // A bare throw rethrows the original exception with its stack trace intact, so callers
            // see exactly what the inner cache threw.
            throw;
        }

    }

    /// <summary>
    /// The public generic lookup, forwarded through the generic IConcurrentDataCache field; it
    /// returns the typed entry rather than the non-generic one above.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData> GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.GetCacheEntryOrNull";
        var __builder = new System.Text.StringBuilder();
        __builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item1.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }

    }

    /// <summary>
    /// Forwarded through the IConcurrentDataCacheBase field, the only interface here that supplies
    /// ContainsDataEntry and DataId. The bool result is logged as the return value.
    /// </summary>
    public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.ContainsDataEntry";
        var __builder = new System.Text.StringBuilder();
        __builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item2.ContainsDataEntry(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }

    }

    /// <summary>
    /// Forwarded through the internal interface field. Because the method returns nothing, its
    /// return entry uses a template without a ReturnValue slot.
    /// </summary>
    public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.EnsureCacheEntryCreated";
        var __builder = new System.Text.StringBuilder();
        __builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.EnsureCacheEntryCreated(id);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }

    }

    /// <summary>
    /// Both arguments are written into the entry log through their string forms. The entry the
    /// inner cache returns is logged and passed back as is.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData dataCache)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.PushData";
        var __builder = new System.Text.StringBuilder();
        __builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        // The data argument is formatted with its own ToString, so the text depends on that type's
        // implementation.
        __builder.Append($"Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item3.PushData(id, dataCache);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }

    }

    /// <summary>
    /// Forwards the entry and new data unchanged. Which entry is updated, and how, is decided
    /// entirely by the inner cache.
    /// </summary>
    public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData> entry, global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData dataCache)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.UpdateData";
        var __builder = new System.Text.StringBuilder();
        __builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData> entry = {entry} ");
        __builder.Append($"Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.UpdateData(entry, dataCache);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }

    }

    /// <summary>
    /// This overload and the next both log the name ClearData; the argument text tells them apart,
    /// since it starts with "entry =" here and "id =" there.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData> entry)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.ClearData";
        var __builder = new System.Text.StringBuilder();
        __builder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.ClearData(entry);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }

    }

    /// <summary>
    /// Clears by instance id rather than by entry object, forwarded through the same internal
    /// interface field as the other ClearData overload.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.ClearData";
        var __builder = new System.Text.StringBuilder();
        __builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.ClearData(id);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }

    }

    /// <summary>
    /// Forwards the handler and call context together to the inner cache, which receives the
    /// context to pass to the handler along with each entry. The elapsed time includes everything
    /// the inner call does, including any handler calls it makes.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>> handler, TCallContext callContext)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.ForeachDataBasedOn";
        var __builder = new System.Text.StringBuilder();
        __builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        __builder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>> handler = {handler} ");
        // typeof writes the closed generic argument at run time; for example, calling with
        // TCallContext set to int produces "System.Int32 callContext = 5".
        __builder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }

    }

    /// <summary>
    /// Forwarded through the IConcurrentDataCacheWithCreation field, the only interface here that
    /// declares the get-or-add operation.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.GetOrAddDataCacheEntry";
        var __builder = new System.Text.StringBuilder();
        __builder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
        var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var __result = __item4.GetOrAddDataCacheEntry(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }

    }

    /// <summary>
    /// A property getter is wrapped in the same way as a method, logged under the accessor name
    /// get_DataId.
    /// </summary>
    public global::System.Type DataId
    {
        get
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.get_DataId";
            var __builder = new System.Text.StringBuilder();
            // The getter takes no arguments, so nothing is appended and the Arguments slot holds
            // an empty builder's text.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var __result = __item2.DataId;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }

        }
    }

    /// <summary>
    /// Backing store for handlers registered on the wrapper through the internal interface; it is
    /// separate from the inner cache's own event.
    /// </summary>
    event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    /// <summary>
    /// Explicit event implementation: add and remove change only the backing field above, never the
    /// inner cache's subscriptions, and each change is logged.
    /// </summary>
    event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.VentilationErrors.IProductsWithMultipleVentilationFamiliesData>.DataCacheEntryRequested
    {
        add
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.add_DataCacheEntryRequested";
            var __builder = new System.Text.StringBuilder();
            // The value may be null; combining a null delegate leaves the handler list unchanged,
            // so a null add is logged but has no effect.
            __builder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }

        }

        remove
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentProductsWithMultipleVentilationFamiliesDataCache.remove_DataCacheEntryRequested";
            var __builder = new System.Text.StringBuilder();
            __builder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __builder.ToString());
            var __stopwatch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Removing a delegate that is not in the list leaves the list unchanged without
                // throwing, so unmatched removes show up only in the log.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }

        }
    }
    /// <summary>
    /// Receives the inner cache's event and passes the same event arguments on to the wrapper's
    /// handlers in the order they were added. With no handlers, the null-conditional call does
    /// nothing. This relay is not logged, and an exception from a handler propagates back into the
    /// inner cache's raise.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventArgs eventArgs)
    {
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }
}
