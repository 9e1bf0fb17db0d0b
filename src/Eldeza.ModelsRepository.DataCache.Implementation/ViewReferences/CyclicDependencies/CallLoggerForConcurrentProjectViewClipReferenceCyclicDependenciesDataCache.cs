/*
 * Wraps a concurrent data cache of IProjectViewClipReferenceCyclicDependenciesData so that each
 * call through the cache interfaces is logged, timed and then forwarded to one wrapped object.
 * Every member follows the same steps: it logs a Debug entry with its arguments, starts a
 * Stopwatch, calls the matching interface field, and logs a Debug exit with the result, if any,
 * and the elapsed milliseconds. If the call throws, it logs a Warning with the exception and
 * rethrows it unchanged, so callers see the same failure as without the wrapper. The
 * DataCacheEntryRequested event is relayed: the constructor subscribes to the wrapped cache, and
 * raised events are passed on to handlers registered on this wrapper.
 */
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using System;
using System.Diagnostics;
using System.Text;

namespace Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding members, so stepping into a
/// cache call lands in the wrapped implementation.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProjectViewClipReferenceCyclicDependenciesDataCache : IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData>, IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData>
{
    /// <summary>
    /// Both arguments are null-checked before __value is cast, so a null argument fails the guard
    /// rather than a cast. The object must implement all six interfaces; if any cast fails,
    /// construction throws InvalidCastException and no wrapper is created. Each interface view is
    /// stored in its own field so that every member dispatches through the interface it implements,
    /// which matters when the wrapped class implements members explicitly.
    /// </summary>
    internal CallLoggerForConcurrentProjectViewClipReferenceCyclicDependenciesDataCache(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentDataCache)__value;
        __item1 = (IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData>)__value;
        __item2 = (IConcurrentDataCacheBase)__value;
        __item3 = (IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData>)__value;
        __item4 = (IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData>)__value;
        __item5 = (IConcurrentSimpleDataCache)__value;
        // Registering here, after every field is set, means events from the wrapped cache reach
        // this wrapper for its whole lifetime. The subscription is never removed in this class, so
        // the wrapped cache keeps a reference to the wrapper.
        __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
    }
    /// <summary>
    /// Holds the handlers registered through this wrapper. It is separate from the wrapped cache's
    /// own event, and the wrapped cache reaches these handlers only through the relay method.
    /// </summary>
    private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    /// <summary>
    /// Explicit implementation, so subscribing needs a reference typed as
    /// IConcurrentDataCacheInternal. Adding and removing handlers is logged; raising the event is
    /// not.
    /// </summary>
    event InitializeDataCacheEventHandler? IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData>.DataCacheEntryRequested
    {
        add
        {
            // The logged method name is the wrapped implementation's type name, not this
            // wrapper's, so log entries read as calls on the cache itself.
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.add_DataCacheEntryRequested";
            var argumentString = new StringBuilder();
            // Interpolating a delegate uses its ToString, which gives the delegate's type name
            // rather than the target method. A null value interpolates as an empty string.
            argumentString.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Only the private event is changed. The wrapper's own subscription to the wrapped
                // cache is not affected, so the relay keeps running even when no handlers remain.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
        remove
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.remove_DataCacheEntryRequested";
            var argumentString = new StringBuilder();
            argumentString.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the invocation list as it is and
                // does not throw.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// Passes the same event-args instance on to this wrapper's handlers. With no handlers
    /// registered, the null-conditional call does nothing. An exception thrown by a handler
    /// propagates back into the wrapped cache's raise site.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }
    /// <summary>
    /// Explicit IConcurrentDataCache member that returns the non-generic entry through __item0. It
    /// logs the same method name as the generic overload below, so the log does not tell the two
    /// apart.
    /// </summary>
    IDataCacheEntry? IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.GetCacheEntryOrNull";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // A null result is a normal outcome and is logged as an ordinary return, not as a
            // warning.
            var result = __item0.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            // ElapsedMilliseconds is a whole number that drops fractions, so a call taking 0.7 ms
            // is logged as 0 ms.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            // The exit Debug line is skipped on failure, so a failed call shows an entry line
            // followed by this Warning, with no elapsed time. The @ prefix asks the logger to
            // record the exception as a structured object.
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            // A bare throw keeps the original stack trace, so the failure looks the same to the
            // caller as an unwrapped call.
            throw;
        }
    }
    /// <summary>
    /// Generic overload, reached through __item1, that returns a typed entry or null.
    /// </summary>
    public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData>? GetCacheEntryOrNull(InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.GetCacheEntryOrNull";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item1.GetCacheEntryOrNull(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Goes through __item2, the base interface view, which is where ContainsDataEntry is declared.
    /// </summary>
    public bool ContainsDataEntry(InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.ContainsDataEntry";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item2.ContainsDataEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Returns nothing, so the exit log records only the elapsed time.
    /// </summary>
    public void EnsureCacheEntryCreated(InstanceId id)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.EnsureCacheEntryCreated";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.EnsureCacheEntryCreated(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Both the id and the pushed data appear in the entry log through their ToString, so their log
    /// text depends on those types' implementations.
    /// </summary>
    public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData> PushData(InstanceId id, Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData dataCache)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.PushData";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        argumentString.Append($"Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            // The entry that __item3.PushData returns is passed through unchanged, and it is also
            // written to the exit log.
            var result = __item3.PushData(id, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Forwards the caller's entry object as given. This wrapper neither checks that the entry
    /// belongs to the wrapped cache nor makes a copy of it.
    /// </summary>
    public void UpdateData(IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData> entry, Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData dataCache)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.UpdateData";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData> entry = {entry} ");
        argumentString.Append($"Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.UpdateData(entry, dataCache);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// One of two ClearData overloads. Both log the same method name, so only the argument text, an
    /// entry or an id, tells them apart in the log.
    /// </summary>
    public void ClearData(IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData> entry)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.ClearData";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(entry);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Clears by instance id instead of by entry object and forwards to the matching overload on
    /// __item3.
    /// </summary>
    public void ClearData(InstanceId id)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.ClearData";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(id);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// The handler and call context go to the wrapped cache without being wrapped, so calls to the
    /// handler are not logged here. Any time spent in the handler is counted in the elapsed time
    /// logged for this call.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData>> handler, TCallContext callContext)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.ForeachDataBasedOn";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        argumentString.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData>> handler = {handler} ");
        // typeof(TCallContext) gives the closed generic argument, for example System.Int32 when
        // called with an int context. A null callContext interpolates as an empty string.
        argumentString.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.ForeachDataBasedOn(instanceId, handler, callContext);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", methodName, stopwatch.ElapsedMilliseconds);
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// The only member that uses __item4, the creation interface. The returned entry is logged
    /// whether it was found or newly added.
    /// </summary>
    public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.GetOrAddDataCacheEntry";
        var argumentString = new StringBuilder();
        argumentString.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
        var stopwatch = Stopwatch.StartNew();
        try
        {
            var result = __item4.GetOrAddDataCacheEntry(instanceId);
            stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
            return result;
        }
        catch (Exception exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
            throw;
        }
    }
    /// <summary>
    /// Property getter that is logged like a method, using the get_DataId name.
    /// </summary>
    public Type DataId
    {
        get
        {
            const string methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ViewReferences.CyclicDependencies.ConcurrentProjectViewClipReferenceCyclicDependenciesDataCache.get_DataId";
            var argumentString = new StringBuilder();
            // The getter takes no arguments, so the Arguments placeholder is filled with an empty
            // string.
            _logger.Debug("{MethodName} is called {Arguments}", methodName, argumentString.ToString());
            var stopwatch = Stopwatch.StartNew();
            try
            {
                var result = __item2.DataId;
                stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", methodName, result, stopwatch.ElapsedMilliseconds);
                return result;
            }
            catch (Exception exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", methodName, exception);
                throw;
            }
        }
    }
    /// <summary>
    /// __item0 to __item5 all refer to the same object passed to the constructor, each typed as a
    /// different interface. They are readonly, so the wrapped cache cannot be swapped after
    /// construction.
    /// </summary>
    private readonly IConcurrentDataCache __item0;
    private readonly IConcurrentDataCache<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData> __item1;
    private readonly IConcurrentDataCacheBase __item2;
    private readonly IConcurrentDataCacheInternal<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData> __item3;
    private readonly IConcurrentDataCacheWithCreation<Eldeza.ModelsRepository.DataCache.ViewReferences.CyclicDependencies.IProjectViewClipReferenceCyclicDependenciesData> __item4;
    private readonly IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// The sink for all entry, exit and failure logs written by this wrapper.
    /// </summary>
    private readonly ILogger _logger;
}
