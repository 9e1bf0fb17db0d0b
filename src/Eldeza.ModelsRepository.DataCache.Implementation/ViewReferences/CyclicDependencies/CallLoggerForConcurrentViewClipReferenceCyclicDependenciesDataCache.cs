/*
 * Wraps one cache object and forwards every member of its seven cache interfaces to it, logging
 * each call around the forward. Each wrapper member builds a text of its parameter names and
 * values and logs it at Debug. It then times the inner call with a Stopwatch and logs the result,
 * when there is one, and the elapsed milliseconds at Debug. On an exception it logs at Warning and
 * rethrows unchanged. The constructor casts the wrapped object once per interface and keeps each
 * view in its own field, and it relays the inner DataCacheEntryRequested event to handlers added
 * on the wrapper.
 */
using System;
using Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies;
using System.Diagnostics;
using System.Text;
using Eldeza.ModelsRepository.DataProvider;
using Eldeza.Interceptors;
using Prisarix.Common.Logging;
using Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding bodies instead of stopping
/// inside them.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClassAttribute]
internal sealed class CallLoggerForConcurrentViewClipReferenceCyclicDependenciesDataCache : IConcurrentDataCacheInternal<IViewClipReferenceCyclicDependenciesData>, IConcurrentDataCacheWithCreation<IViewClipReferenceCyclicDependenciesData>, IConcurrentDataCache<IViewClipReferenceCyclicDependenciesData>, IConcurrentDataCacheBase, IConcurrentSimpleDataCache, IConcurrentDataCache, Eldeza.DataCacheControllers.IConcurrentCacheAccess<IViewClipReferenceCyclicDependenciesData>
{
    /// <summary>
    /// Each __item field holds the same wrapped object seen through one interface; a member
    /// forwards through the field typed for the interface that declares it, for example
    /// ContainsDataEntry and DataId through __item3.
    /// </summary>
    private readonly Eldeza.DataCacheControllers.IConcurrentCacheAccess<IViewClipReferenceCyclicDependenciesData> __item0;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item1;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<IViewClipReferenceCyclicDependenciesData> __item2;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item3;
    private readonly Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<IViewClipReferenceCyclicDependenciesData> __item4;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<IViewClipReferenceCyclicDependenciesData> __item5;
    private readonly Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item6;
    /// <summary>
    /// Receives every Debug and Warning entry written by the wrapper members.
    /// </summary>
    private readonly ILogger _logger;
    /// <summary>
    /// Backing delegate for handlers added to the wrapper; the relay method below raises it
    /// whenever the inner cache raises its own DataCacheEntryRequested.
    /// </summary>
    private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    /// <summary>
    /// Explicit implementation, so handlers can only be added through an
    /// IConcurrentDataCacheInternal reference; add and remove change only the wrapper's own
    /// delegate list, never the inner cache's.
    /// </summary>
    event InitializeDataCacheEventHandler Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IViewClipReferenceCyclicDependenciesData>.DataCacheEntryRequested
    {
        add
        {
            // The logged name is that of the wrapped cache class, not this wrapper, so log entries
            // read as if they came from the inner cache.
            var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.add_DataCacheEntryRequested";
            var CallArguments = new StringBuilder();
            // Interpolation uses the handler's ToString, which for a delegate gives its type name,
            // so the text does not show which method the handler targets.
            CallArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
            // Timing starts after the Debug entry is written, so the elapsed time does not count
            // the cost of logging the call.
            var CallTimer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                // Combining with a null handler leaves the list unchanged, so adding null is
                // accepted and has no effect.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                CallTimer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CallMethodName, CallTimer.ElapsedMilliseconds);
            }
            catch (Exception CallException)
            {
                // On failure the stopwatch is never stopped and no elapsed time is logged; only
                // the exception itself is reported, at Warning.
                _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
                // A bare throw rethrows the same exception with its original stack trace, so
                // callers see the failure exactly as the inner call raised it.
                throw;
            }
        }

        // Mirrors add: removing a handler that was never added, or null, leaves the list
        // unchanged.
        remove
        {
            var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.remove_DataCacheEntryRequested";
            var CallArguments = new StringBuilder();
            CallArguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
            var CallTimer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                CallTimer.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CallMethodName, CallTimer.ElapsedMilliseconds);
            }
            catch (Exception CallException)
            {
                _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
                throw;
            }
        }
    }

    /// <summary>
    /// Relay target subscribed to the inner cache in the constructor; it passes the inner event
    /// arguments through unchanged to the wrapper's handlers, and nothing is logged on this path.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        // The null-conditional call reads the delegate field once, so when no handler has been
        // added the inner event is dropped, and a handler removed at the same moment cannot cause
        // a call on null.
        this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }

    /// <summary>
    /// Internal, so instances are created only from within this assembly; __value must implement
    /// all seven interfaces, since each is cast in turn below.
    /// </summary>
    internal CallLoggerForConcurrentViewClipReferenceCyclicDependenciesDataCache(object __value, ILogger logger)
    {
        // Both arguments are checked before any field is set, so a null never reaches the casts.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        // Explicit casts throw InvalidCastException at the first interface the object lacks; an
        // object implementing only IConcurrentDataCache fails on this first cast, before __item1
        // is ever set.
        __item0 = (Eldeza.DataCacheControllers.IConcurrentCacheAccess<IViewClipReferenceCyclicDependenciesData>)__value;
        __item1 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        __item2 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<IViewClipReferenceCyclicDependenciesData>)__value;
        __item3 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        __item4 = (Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<IViewClipReferenceCyclicDependenciesData>)__value;
        __item5 = (Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<IViewClipReferenceCyclicDependenciesData>)__value;
        __item6 = (Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
        // Subscribes once per wrapper so the inner cache's requests reach handlers added later on
        // the wrapper; nothing here removes the subscription, so the inner object keeps a
        // reference to this wrapper for as long as it holds the handler.
        __item4.DataCacheEntryRequested += new InitializeDataCacheEventHandler(this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }

    /// <summary>
    /// Explicit IConcurrentCacheAccess member forwarding through __item0; the public
    /// GetOrAddDataCacheEntry below logs the same method name, so the log cannot tell which
    /// interface was used.
    /// </summary>
    Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IViewClipReferenceCyclicDependenciesData> Eldeza.DataCacheControllers.IConcurrentCacheAccess<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IViewClipReferenceCyclicDependenciesData>.GetOrAddDataCacheEntry(InstanceId id)
    {
        var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.GetOrAddDataCacheEntry";
        var CallArguments = new StringBuilder();
        CallArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
        var CallTimer = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The inner entry is returned as it is and is not wrapped, so later calls made
            // directly on that entry do not pass through this logging.
            var CallResult = __item0.GetOrAddDataCacheEntry(id);
            CallTimer.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CallMethodName, CallResult, CallTimer.ElapsedMilliseconds);
            return CallResult;
        }
        catch (Exception CallException)
        {
            _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
            throw;
        }
    }

    /// <summary>
    /// Non-generic IConcurrentDataCache view through __item1, returning the untyped entry; callers
    /// holding the generic interface reach the public overload below instead.
    /// </summary>
    Eldeza.ModelsRepository.DataCache.IDataCacheEntry Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.GetCacheEntryOrNull";
        var CallArguments = new StringBuilder();
        CallArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
        var CallTimer = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var CallResult = __item1.GetCacheEntryOrNull(instanceId);
            CallTimer.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CallMethodName, CallResult, CallTimer.ElapsedMilliseconds);
            return CallResult;
        }
        catch (Exception CallException)
        {
            _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
            throw;
        }
    }

    /// <summary>
    /// Public typed overload through __item2; its nullable result is passed back without any check,
    /// so a missing entry reaches the caller as null.
    /// </summary>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IViewClipReferenceCyclicDependenciesData>? GetCacheEntryOrNull(InstanceId instanceId)
    {
        var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.GetCacheEntryOrNull";
        var CallArguments = new StringBuilder();
        CallArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
        var CallTimer = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Forwarded through __item2 rather than __item1, so the result keeps its typed entry
            // form.
            var CallResult = __item2.GetCacheEntryOrNull(instanceId);
            CallTimer.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CallMethodName, CallResult, CallTimer.ElapsedMilliseconds);
            return CallResult;
        }
        catch (Exception CallException)
        {
            _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
            throw;
        }
    }

    /// <summary>
    /// Routed through __item3, the IConcurrentDataCacheBase view, since that interface declares it.
    /// </summary>
    public bool ContainsDataEntry(InstanceId instanceId)
    {
        var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.ContainsDataEntry";
        var CallArguments = new StringBuilder();
        CallArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
        var CallTimer = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var CallResult = __item3.ContainsDataEntry(instanceId);
            CallTimer.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CallMethodName, CallResult, CallTimer.ElapsedMilliseconds);
            return CallResult;
        }
        catch (Exception CallException)
        {
            _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item4; nothing is returned, so the success entry logs only the elapsed
    /// time.
    /// </summary>
    public void EnsureCacheEntryCreated(InstanceId id)
    {
        var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.EnsureCacheEntryCreated";
        var CallArguments = new StringBuilder();
        CallArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
        var CallTimer = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item4.EnsureCacheEntryCreated(id);
            CallTimer.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CallMethodName, CallTimer.ElapsedMilliseconds);
        }
        catch (Exception CallException)
        {
            _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
            throw;
        }
    }

    /// <summary>
    /// The data argument may be null, as its nullable type allows; it is forwarded unchanged, and
    /// the nullable entry result is returned as the inner cache gives it.
    /// </summary>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IViewClipReferenceCyclicDependenciesData>? PushData(InstanceId id, Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IViewClipReferenceCyclicDependenciesData? dataCache)
    {
        var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.PushData";
        var CallArguments = new StringBuilder();
        CallArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        // Each parameter gets its own name = value segment, appended in declaration order and
        // ended by a trailing space.
        CallArguments.Append($"Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IViewClipReferenceCyclicDependenciesData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
        var CallTimer = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var CallResult = __item4.PushData(id, dataCache);
            CallTimer.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CallMethodName, CallResult, CallTimer.ElapsedMilliseconds);
            return CallResult;
        }
        catch (Exception CallException)
        {
            _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
            throw;
        }
    }

    /// <summary>
    /// Unlike PushData, neither argument is nullable here; the wrapper makes no checks of its own
    /// and leaves any validation to the inner cache.
    /// </summary>
    public void UpdateData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IViewClipReferenceCyclicDependenciesData> entry, Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IViewClipReferenceCyclicDependenciesData dataCache)
    {
        var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.UpdateData";
        var CallArguments = new StringBuilder();
        CallArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IViewClipReferenceCyclicDependenciesData> entry = {entry} ");
        CallArguments.Append($"Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IViewClipReferenceCyclicDependenciesData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
        var CallTimer = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item4.UpdateData(entry, dataCache);
            CallTimer.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CallMethodName, CallTimer.ElapsedMilliseconds);
        }
        catch (Exception CallException)
        {
            _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
            throw;
        }
    }

    /// <summary>
    /// The two ClearData overloads log the same method name; the argument text, which names the
    /// parameter type, tells them apart in the log.
    /// </summary>
    public void ClearData(Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IViewClipReferenceCyclicDependenciesData> entry)
    {
        var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.ClearData";
        var CallArguments = new StringBuilder();
        CallArguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IViewClipReferenceCyclicDependenciesData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
        var CallTimer = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // Forwarded through __item4, the IConcurrentDataCacheInternal view that declares both
            // ClearData overloads.
            __item4.ClearData(entry);
            CallTimer.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CallMethodName, CallTimer.ElapsedMilliseconds);
        }
        catch (Exception CallException)
        {
            _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
            throw;
        }
    }

    /// <summary>
    /// Clears by id instead of by entry object, again through __item4.
    /// </summary>
    public void ClearData(InstanceId id)
    {
        var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.ClearData";
        var CallArguments = new StringBuilder();
        CallArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
        var CallTimer = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            __item4.ClearData(id);
            CallTimer.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CallMethodName, CallTimer.ElapsedMilliseconds);
        }
        catch (Exception CallException)
        {
            _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
            throw;
        }
    }

    /// <summary>
    /// Generic over the caller's context type, so state can reach the handler without a closure;
    /// the handler itself is forwarded unwrapped, so its invocations by the inner cache are not
    /// logged one by one.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IViewClipReferenceCyclicDependenciesData>> handler, TCallContext callContext)
    {
        var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.ForeachDataBasedOn";
        var CallArguments = new StringBuilder();
        CallArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        CallArguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IViewClipReferenceCyclicDependenciesData>> handler = {handler} ");
        // typeof(TCallContext) fills in the type when the call runs, for example System.String for
        // a string context, because the parameter type text cannot be fixed in advance.
        CallArguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
        var CallTimer = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            // The explicit type argument keeps the inner call bound to the same TCallContext the
            // caller chose.
            __item4.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            CallTimer.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", CallMethodName, CallTimer.ElapsedMilliseconds);
        }
        catch (Exception CallException)
        {
            _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
            throw;
        }
    }

    /// <summary>
    /// Public IConcurrentDataCacheWithCreation member through __item5; it shares its logged name
    /// with the explicit IConcurrentCacheAccess version above.
    /// </summary>
    public Eldeza.ModelsRepository.DataCache.IDataCacheEntry<IViewClipReferenceCyclicDependenciesData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.GetOrAddDataCacheEntry";
        var CallArguments = new StringBuilder();
        CallArguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
        var CallTimer = System.Diagnostics.Stopwatch.StartNew();
        try
        {
            var CallResult = __item5.GetOrAddDataCacheEntry(instanceId);
            CallTimer.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CallMethodName, CallResult, CallTimer.ElapsedMilliseconds);
            return CallResult;
        }
        catch (Exception CallException)
        {
            _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
            throw;
        }
    }

    /// <summary>
    /// The only property wrapped; every read is logged and timed like a method call and is read
    /// through __item3.
    /// </summary>
    public System.Type DataId
    {
        get
        {
            var CallMethodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentViewClipReferenceCyclicDependenciesDataCache.get_DataId";
            var CallArguments = new StringBuilder();
            // With no parameters the argument builder stays empty, so the Debug entry carries an
            // empty Arguments value.
            _logger.Debug("{MethodName} is called {Arguments}", CallMethodName, CallArguments.ToString());
            var CallTimer = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                var CallResult = __item3.DataId;
                CallTimer.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", CallMethodName, CallResult, CallTimer.ElapsedMilliseconds);
                return CallResult;
            }
            catch (Exception CallException)
            {
                _logger.Warning("{MethodName} throws {@Exception}", CallMethodName, CallException);
                throw;
            }
        }
    }
}
