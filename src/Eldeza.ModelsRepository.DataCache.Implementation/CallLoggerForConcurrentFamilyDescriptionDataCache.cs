/*
 * Wraps one concurrent family-description data cache object and forwards each member call to it.
 * Each call is logged at Debug with its arguments, its return value where there is one, and the
 * elapsed whole milliseconds. Any exception is logged at Warning and then rethrown unchanged. The
 * constructor casts the single wrapped object to six cache interfaces and keeps each view in its
 * own field, so every member forwards through the view whose interface declares it. The inner
 * DataCacheEntryRequested event is relayed: the constructor subscribes once to the wrapped object,
 * and a private method re-raises the event to this wrapper's own subscribers. Callers therefore
 * get the same results and exceptions as from the wrapped cache.
 */
using System;
using System.Text;
using System.Diagnostics;
using Eldeza.ModelsRepository.DataCache;
using Eldeza.ModelsRepository.DataCache.PropertyPage;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Logging;
using Prisarix.Common.Guard;

namespace Eldeza.ModelsRepository.DataCache.Implementation;

#pragma warning disable 169

/// <summary>
/// Makes the debugger step over these members, so stepping into a cache call through this wrapper
/// leads straight to the wrapped implementation's code.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[global::Eldeza.Interceptors.InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentFamilyDescriptionDataCache
    : global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData>,
      global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData>,
      global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData>,
      global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase,
      global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache,
      global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache
{
    /// <summary>
    /// Non-generic cache view of the wrapped object; only the explicit non-generic
    /// GetCacheEntryOrNull forwards through it.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache __item0;
    /// <summary>
    /// Generic cache view; the public GetCacheEntryOrNull forwards through it, returning the typed
    /// entry or null.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData> __item1;
    /// <summary>
    /// Base view used by ContainsDataEntry and the DataId getter.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase __item2;
    /// <summary>
    /// Internal view used by most mutating members and by the event relay; the constructor
    /// subscribes to its DataCacheEntryRequested event.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData> __item3;
    /// <summary>
    /// Creation view; only GetOrAddDataCacheEntry forwards through it.
    /// </summary>
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData> __item4;
    private readonly global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every call, return and exception message; set before the casts so it is assigned
    /// whenever construction gets that far.
    /// </summary>
    private readonly global::Prisarix.Common.Logging.ILogger _logger;

    /// <summary>
    /// Holds this wrapper's own subscribers. It is separate from the wrapped object's event, so
    /// handlers added here are reached only through the relay method below.
    /// </summary>
    private event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

    /// <summary>
    /// Explicit interface event. Adding or removing a handler changes only the private event above;
    /// it never touches the wrapped object's event.
    /// </summary>
    event global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData>.DataCacheEntryRequested
    {
        add
        {
            // The logged name is a fixed string naming ConcurrentFamilyDescriptionDataCache, not
            // this class, so log filters keyed on that name also match calls made through the
            // wrapper.
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.add_DataCacheEntryRequested";
            var __argumentsBuilder = new System.Text.StringBuilder();
            // String interpolation calls ToString on the delegate, so the log shows its type name;
            // a null handler leaves nothing after the equals sign.
            __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            // Timing starts after the "is called" message is written, so the time spent building
            // and logging the arguments is not counted.
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                // The watch is stopped only on the success path; when the call throws, no elapsed
                // time is logged, only the exception.
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // The exception is passed as a structured argument, then rethrown with a bare
                // throw, which keeps its original stack trace for the caller.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
        remove
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.remove_DataCacheEntryRequested";
            var __argumentsBuilder = new System.Text.StringBuilder();
            __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the private event unchanged and
                // does not throw.
                this.Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }


    /// <summary>
    /// Called by the wrapped object when it raises DataCacheEntryRequested; it passes the same
    /// event args on to this wrapper's subscribers.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        // The null-conditional reads the delegate once, so when no subscriber exists nothing
        // happens, and a handler removed concurrently cannot cause a null call here.
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }

    /// <summary>
    /// Takes the wrapped cache as a plain object and a logger; both must be non-null.
    /// </summary>
    internal CallLoggerForConcurrentFamilyDescriptionDataCache(
    global::System.Object __value,
    global::Prisarix.Common.Logging.ILogger logger
    )
    {
        // Null checks come before any cast so that a null argument is reported by name rather than
        // as a failed call on a null reference.
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        // Each cast throws InvalidCastException if the object lacks that interface, so the object
        // must implement all six or construction fails.
        __item0 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache)__value;
        __item1 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData>)__value;
        __item2 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheBase)__value;
        __item3 = (global::Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData>)__value;
        __item4 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCacheWithCreation<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData>)__value;
        __item5 = (global::Eldeza.ModelsRepository.DataCache.IConcurrentSimpleDataCache)__value;
        // The relay is wired once per wrapper. From then on the wrapped object holds a delegate to
        // this instance, so its raises reach the wrapper's subscribers even if no one has
        // subscribed yet (the relay then does nothing).
        __item3.DataCacheEntryRequested += new InitializeDataCacheEventHandler(Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested);
    }

    /// <summary>
    /// Explicit implementation for the non-generic interface. It returns the untyped entry and logs
    /// under the same method name as the typed overload, so the log cannot tell the two apart.
    /// </summary>
    global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry global::Eldeza.ModelsRepository.DataCache.IConcurrentDataCache.GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.GetCacheEntryOrNull";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopWatch = Stopwatch.StartNew();
        try
        {
            // Whatever the inner call returns, null included, is logged and returned unchanged.
            var __retVal = __item0.GetCacheEntryOrNull(instanceId);
            __stopWatch.Stop();
            // ElapsedMilliseconds is a truncated whole number, so a call taking 0.4 ms logs 0 and
            // one taking 12.9 ms logs 12.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __retVal, __stopWatch.ElapsedMilliseconds);
            return __retVal;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Typed lookup. The nullable return means a missing entry comes back as null rather than as an
    /// exception, and the log shows an empty return value for it.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData>? GetCacheEntryOrNull(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.GetCacheEntryOrNull";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopWatch = Stopwatch.StartNew();
        try
        {
            var __retVal = __item1.GetCacheEntryOrNull(instanceId);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __retVal, __stopWatch.ElapsedMilliseconds);
            return __retVal;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }

    public bool ContainsDataEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.ContainsDataEntry";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopWatch = Stopwatch.StartNew();
        try
        {
            // Reads through the base view; the result is logged as True or False before it is
            // returned.
            var __retVal = __item2.ContainsDataEntry(instanceId);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __retVal, __stopWatch.ElapsedMilliseconds);
            return __retVal;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Returns nothing, so the success message carries only the elapsed time.
    /// </summary>
    public void EnsureCacheEntryCreated(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.EnsureCacheEntryCreated";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopWatch = Stopwatch.StartNew();
        try
        {
            __item3.EnsureCacheEntryCreated(id);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The log records the id and the data's ToString output before the call; the entry returned by
    /// the wrapped cache is passed back as is.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData> PushData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id, global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData dataCache)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.PushData";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopWatch = Stopwatch.StartNew();
        try
        {
            // The timing covers the whole inner PushData, including any work the wrapped cache
            // does while the call runs.
            var __retVal = __item3.PushData(id, dataCache);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __retVal, __stopWatch.ElapsedMilliseconds);
            return __retVal;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Both the entry and the new data are logged by their ToString output before the call is
    /// forwarded.
    /// </summary>
    public void UpdateData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData> entry, global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData dataCache)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.UpdateData";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData> entry = {entry} ");
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopWatch = Stopwatch.StartNew();
        try
        {
            __item3.UpdateData(entry, dataCache);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The overload taking an entry and the overload taking an id share one logged name; only the
    /// argument text shows which one ran.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData> entry)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.ClearData";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopWatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(entry);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Forwards the id-based clear; any exception for an unknown id comes from the wrapped cache
    /// and is logged and rethrown here.
    /// </summary>
    public void ClearData(global::Eldeza.ModelsRepository.DataProvider.InstanceId id)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.ClearData";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopWatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(id);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The handler and the call context go to the wrapped cache unchanged. Whatever the handler
    /// does when it is invoked runs inside this call, so its time counts in the logged elapsed
    /// time.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId, Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData>> handler, TCallContext callContext)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.ForeachDataBasedOn";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        __argumentsBuilder.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData>> handler = {handler} ");
        // typeof(TCallContext) writes the closed type argument of this call into the argument
        // text, e.g. System.Int32 when the context is an int.
        __argumentsBuilder.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopWatch = Stopwatch.StartNew();
        try
        {
            __item3.ForeachDataBasedOn(instanceId, handler, callContext);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __methodName, __stopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Forwards through the creation view; the returned entry is the one the wrapped cache found or
    /// added.
    /// </summary>
    public global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.PropertyPage.IFamilyDescriptionData> GetOrAddDataCacheEntry(global::Eldeza.ModelsRepository.DataProvider.InstanceId instanceId)
    {
        var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.GetOrAddDataCacheEntry";
        var __argumentsBuilder = new System.Text.StringBuilder();
        __argumentsBuilder.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
        var __stopWatch = Stopwatch.StartNew();
        try
        {
            var __retVal = __item4.GetOrAddDataCacheEntry(instanceId);
            __stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __retVal, __stopWatch.ElapsedMilliseconds);
            return __retVal;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Each read of DataId is logged like a method call, under the accessor name get_DataId.
    /// </summary>
    public System.Type DataId
    {
        get
        {
            var __methodName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentFamilyDescriptionDataCache.get_DataId";
            var __argumentsBuilder = new System.Text.StringBuilder();
            // A getter takes no arguments, so the argument builder stays empty and the message
            // ends right after "is called".
            _logger.Debug("{MethodName} is called {Arguments}", __methodName, __argumentsBuilder.ToString());
            var __stopWatch = Stopwatch.StartNew();
            try
            {
                // The Type comes from the base view and is logged by its ToString output, usually
                // its full name.
                var __retVal = __item2.DataId;
                __stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __methodName, __retVal, __stopWatch.ElapsedMilliseconds);
                return __retVal;
            }
            catch (Exception ex)
            {
                // Getter failures follow the same path as method failures: a Warning with the
                // exception, then a rethrow.
                _logger.Warning("{MethodName} throws {@Exception}", __methodName, ex);
                throw;
            }
        }
    }

}
