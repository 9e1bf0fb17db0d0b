/*
 * A logging proxy for a concurrent cache of ProjectDocumentationSetsData: it wraps one object that
 * implements six cache interfaces and forwards every member to it. Each forwarded member logs the
 * call and its arguments at Debug, then the result (if any) and the elapsed milliseconds, or logs
 * any exception at Warning and rethrows it. The constructor casts the one wrapped object to each
 * interface and keeps each view in its own field, and each member forwards through the field of
 * the interface that declares it. The DataCacheEntryRequested event is relayed: the constructor
 * subscribes a private handler to the wrapped object's event, and that handler raises the proxy's
 * own event.
 */
using System;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.Implementation;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Eldeza.ModelsRepository.DataProvider;
using System.Diagnostics;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;

/// <summary>
/// DebuggerStepThrough makes the debugger step over this forwarding and logging code, so stepping
/// reaches the wrapped cache's own code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProjectDocumentationSetsDataCache : IConcurrentDataCacheInternal<ProjectDocumentationSetsData>, IConcurrentDataCacheWithCreation<ProjectDocumentationSetsData>, IConcurrentDataCache<ProjectDocumentationSetsData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache
{
    /// <summary>
    /// The six interface fields all hold the same wrapped object, each typed as one interface. For
    /// example, the non-generic GetCacheEntryOrNull uses __item0, while the generic one uses
    /// __item1.
    /// </summary>
    private readonly IConcurrentDataCache __item0;
    private readonly IConcurrentDataCache<ProjectDocumentationSetsData> __item1;
    private readonly IConcurrentDataCacheBase __item2;
    private readonly IConcurrentDataCacheInternal<ProjectDocumentationSetsData> __item3;
    private readonly IConcurrentDataCacheWithCreation<ProjectDocumentationSetsData> __item4;
    private readonly IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives the Debug entries for calls and returns and the Warning entries for exceptions from
    /// every member below.
    /// </summary>
    private readonly ILogger _logger;

    #region private Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)

    /// <summary>
    /// Backing event for the relay. It is null until a handler is added, and only the private relay
    /// method below raises it.
    /// </summary>
    private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

    /// <summary>
    /// Explicit interface event, so it is reachable only through an
    /// IConcurrentDataCacheInternal&lt;ProjectDocumentationSetsData&gt; reference. Add and remove
    /// change only the proxy's backing event, never the wrapped object's event, which the
    /// constructor subscribes to once.
    /// </summary>
    event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<ProjectDocumentationSetsData>.DataCacheEntryRequested
    {
        [DebuggerStepThrough]
        add
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.add_DataCacheEntryRequested";
            var __argumentsBuilder = new System.Text.StringBuilder();
            // The delegate is formatted through interpolation. A null value formats as an empty
            // string.
            __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            // Logged before the handler is added, so the entry appears even if the add then
            // throws.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Adding null leaves the handler list unchanged, and adding the same handler twice
                // makes it run twice per raise.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                // The stopwatch is stopped before the return entry is written, so logging time is
                // not counted in the reported milliseconds.
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
            }
            catch (Exception __exception)
            {
                // The exception object is passed to the logger as a structured argument. The bare
                // throw then rethrows it with its original stack trace, so callers see the same
                // failure as without the proxy.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
        [DebuggerStepThrough]
        remove
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.remove_DataCacheEntryRequested";
            var __argumentsBuilder = new System.Text.StringBuilder();
            // Same formatting as in add. A null value formats as an empty string.
            __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the list unchanged and does not
                // throw.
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
    /// Target of the constructor's subscription to the wrapped cache's event. It passes on the same
    /// eventArgs the wrapped cache raised, unlogged.
    /// </summary>
    [DebuggerStepThrough]
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        // The null-conditional call means nothing happens when no handler has been added through
        // the proxy.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }

    #endregion

    /// <summary>
    /// The single object is cast to all six interfaces, so it must implement each of them.
    /// </summary>
    [DebuggerStepThrough]
    internal CallLoggerForConcurrentProjectDocumentationSetsDataCache(object __value, ILogger logger)
    {
        // Both arguments are checked before any cast or subscription takes place.
        ThrowIf.Argument.IsNull(__value);
        ThrowIf.Argument.IsNull(logger);
        _logger = logger;
        // Direct casts: if the object lacks any of the interfaces, the constructor throws
        // InvalidCastException and no proxy is created. Each field is readonly and set only here.
        __item0 = (IConcurrentDataCache)__value;
        __item1 = (IConcurrentDataCache<ProjectDocumentationSetsData>)__value;
        __item2 = (IConcurrentDataCacheBase)__value;
        __item3 = (IConcurrentDataCacheInternal<ProjectDocumentationSetsData>)__value;
        __item4 = (IConcurrentDataCacheWithCreation<ProjectDocumentationSetsData>)__value;
        __item5 = (IConcurrentSimpleDataCache)__value;
        // This subscription must come after __item3 is assigned. Through this handler the wrapped
        // object keeps a reference to the proxy, so the proxy stays reachable as long as the
        // wrapped object is and the handler stays subscribed.
        __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
    }

    /// <summary>
    /// Explicit implementation of the non-generic interface, reached only through an
    /// IConcurrentDataCache reference. It returns the non-generic IDataCacheEntry from __item0.
    /// </summary>
    [DebuggerStepThrough]
    IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        // Both GetCacheEntryOrNull variants log under this same name, so the log cannot tell which
        // interface was called.
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.GetCacheEntryOrNull";
        var __argumentsBuilder = new System.Text.StringBuilder();
        // Arguments are rendered through their string form into a single text value, which is then
        // passed as the Arguments placeholder.
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item0.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            // The result is passed as a structured value. A missing entry reaches the logger as
            // null and is then returned unchanged.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Generic lookup through __item1. It may return null when the wrapped cache has no entry for
    /// instanceId.
    /// </summary>
    [DebuggerStepThrough]
    public IDataCacheEntry<ProjectDocumentationSetsData>? GetCacheEntryOrNull(InstanceId instanceId)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.GetCacheEntryOrNull";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item1.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item2, the IConcurrentDataCacheBase view, which also supplies DataId.
    /// </summary>
    [DebuggerStepThrough]
    public bool ContainsDataEntry(InstanceId instanceId)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.ContainsDataEntry";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item2.ContainsDataEntry(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item3. Because the method is void, the return entry carries only the
    /// elapsed time.
    /// </summary>
    [DebuggerStepThrough]
    public void EnsureCacheEntryCreated(InstanceId id)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.EnsureCacheEntryCreated";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.EnsureCacheEntryCreated(id);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Both the id and the data are written into the arguments text, so every push logs the data's
    /// string form.
    /// </summary>
    [DebuggerStepThrough]
    public IDataCacheEntry<ProjectDocumentationSetsData> PushData(InstanceId id, ProjectDocumentationSetsData dataCache)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.PushData";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            // The entry returned by the wrapped cache is logged and then handed back as it is.
            var __result = __item3.PushData(id, dataCache);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item3 with the entry and new data unchanged. Both appear in the
    /// arguments text.
    /// </summary>
    [DebuggerStepThrough]
    public void UpdateData(IDataCacheEntry<ProjectDocumentationSetsData> entry, ProjectDocumentationSetsData dataCache)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.UpdateData";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData> entry = {entry} ");
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.UpdateData(entry, dataCache);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// This overload and the InstanceId overload below log under the same method name. Only the
    /// arguments text (entry versus id) tells them apart.
    /// </summary>
    [DebuggerStepThrough]
    public void ClearData(IDataCacheEntry<ProjectDocumentationSetsData> entry)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.ClearData";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(entry);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Clears by id rather than by entry, again through __item3.
    /// </summary>
    [DebuggerStepThrough]
    public void ClearData(InstanceId id)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.ClearData";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(id);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Generic pass-through. The type argument is forwarded explicitly, so the wrapped cache sees
    /// the same TCallContext.
    /// </summary>
    [DebuggerStepThrough]
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<ProjectDocumentationSetsData>> handler, TCallContext callContext)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.ForeachDataBasedOn";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        __argumentsBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectDocumentationSetsData>> handler = {handler} ");
        // The type of TCallContext is written at run time in place of a fixed type name, for
        // example "System.String callContext = abc" when TCallContext is string.
        __argumentsBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            // Any handler invocations made by the wrapped cache happen inside this call. Their
            // time is counted in the elapsed milliseconds, and any exception that escapes from
            // them is logged here.
            __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopwatch.ElapsedMilliseconds);
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item4, the only field typed as the creation interface.
    /// </summary>
    [DebuggerStepThrough]
    public IDataCacheEntry<ProjectDocumentationSetsData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.GetOrAddDataCacheEntry";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopwatch = Stopwatch.StartNew();
        try
        {
            var __result = __item4.GetOrAddDataCacheEntry(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
            return __result;
        }
        catch (Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Each read is logged like a method call, under the getter's name.
    /// </summary>
    public System.Type DataId
    {
        [DebuggerStepThrough]
        get
        {
            const string __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectDocumentationSetsDataCache.get_DataId";
            var __argumentsBuilder = new System.Text.StringBuilder();
            // The property has no parameters, so the arguments text is always empty.
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopwatch = Stopwatch.StartNew();
            try
            {
                // Read through __item2, the same view used by ContainsDataEntry.
                var __result = __item2.DataId;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __result, __stopwatch.ElapsedMilliseconds);
                return __result;
            }
            catch (Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, __exception);
                throw;
            }
        }
    }
}
