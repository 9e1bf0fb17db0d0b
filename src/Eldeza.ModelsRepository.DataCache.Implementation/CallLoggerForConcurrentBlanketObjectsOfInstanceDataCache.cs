/*
 * Wraps one cache object that implements six related cache interfaces and forwards every member to
 * it, adding call logging around each forward. Each member writes a Debug entry with its name and
 * argument text, then calls the wrapped object. On success it writes a second Debug entry with the
 * return value, if there is one, and the elapsed whole milliseconds. On an exception it writes a
 * Warning and rethrows, so results and failures reach the caller unchanged. The constructor stores
 * the same object under each interface type and subscribes to its DataCacheEntryRequested event,
 * so the wrapper can relay that event to handlers registered on the wrapper itself.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation;

using global::System;
using global::System.Diagnostics;
using global::System.Text;
using global::Eldeza.Interceptors;
using global::Prisarix.Common.Logging;
using global::Eldeza.ModelsRepository.DataProvider;

/// <summary>
/// The debugger steps through this class's code instead of stopping in it, so stepping into a call
/// from a caller lands in the wrapped cache rather than in the logging code.
/// </summary>
[DebuggerStepThrough]
[InterceptorProxyClass]
sealed internal class CallLoggerForConcurrentBlanketObjectsOfInstanceDataCache :
    IConcurrentDataCacheInternal<BlanketObjectsOfInstanceData>,
    IConcurrentDataCacheWithCreation<BlanketObjectsOfInstanceData>,
    IConcurrentDataCache<BlanketObjectsOfInstanceData>,
    IConcurrentDataCacheBase,
    IConcurrentSimpleDataCache,
    IConcurrentDataCache
{
    /// <summary>
    /// The same wrapped object is held under six interface types, all set once by the constructor
    /// from one argument; each forwarding member calls through one of these views, for example
    /// ContainsDataEntry and DataId through __item2 and the entry-changing calls through __item3.
    /// </summary>
    private readonly IConcurrentDataCache __item0;
    private readonly IConcurrentDataCache<BlanketObjectsOfInstanceData> __item1;
    private readonly IConcurrentDataCacheBase __item2;
    private readonly IConcurrentDataCacheInternal<BlanketObjectsOfInstanceData> __item3;
    private readonly IConcurrentDataCacheWithCreation<BlanketObjectsOfInstanceData> __item4;
    private readonly IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every Debug and Warning entry this wrapper writes; it is readonly, so it is fixed
    /// for the wrapper's lifetime.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Holds the handlers added through the wrapper; this list is separate from the wrapped
    /// object's own handler list, and its handlers only hear the event through the relay method
    /// below.
    /// </summary>
    private event InitializeDataCacheEventHandler? Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;
    /// <summary>
    /// Explicit interface event, so it is visible only through an
    /// IConcurrentDataCacheInternal&lt;BlanketObjectsOfInstanceData&gt; reference; add and remove
    /// change only the private event above and are logged like any other call.
    /// </summary>
    event InitializeDataCacheEventHandler? Eldeza.ModelsRepository.DataCache.Implementation.IConcurrentDataCacheInternal<global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData>.DataCacheEntryRequested
    {
        add
        {
            // The logged name refers to ConcurrentBlanketObjectsOfInstanceDataCache, not to this
            // wrapper, so log entries read as calls on the wrapped cache; every member in this
            // class follows the same pattern.
            string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.add_DataCacheEntryRequested";
            StringBuilder __args = new StringBuilder();
            // A handler is formatted by its delegate type name; a null handler formats as empty
            // text, so the entry then ends in "value = ".
            __args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler?)value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // Normal delegate combination applies: adding null leaves the list unchanged, and
                // a handler added twice is invoked twice on each relayed event.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __functionName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                // The stopwatch is left running on this path, so the Warning carries no elapsed
                // time; throw; rethrows with the original stack trace.
                _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
                throw;
            }
        }
        remove
        {
            string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.remove_DataCacheEntryRequested";
            StringBuilder __args = new StringBuilder();
            __args.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {(global::Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler?)value} ");
            _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the list unchanged; if it was
                // added twice, only one occurrence is removed.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __functionName, __stopwatch.ElapsedMilliseconds);
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
                throw;
            }
        }
    }

    /// <summary>
    /// This is the relay target the constructor attaches to the wrapped cache. It passes the same
    /// eventArgs object on to the handlers added through the wrapper; with none added, the
    /// null-conditional call does nothing. The relay itself writes no log entry.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }

    internal CallLoggerForConcurrentBlanketObjectsOfInstanceDataCache(
        object __value,
        ILogger logger)
    {
        // Both arguments go through the Guard checks first. The tuple assignment that follows
        // casts the single __value to each of the six interfaces, and a cast fails with
        // InvalidCastException if the object lacks that interface, so the wrapped object must
        // implement all six.
        Guard.ThrowIf.Argument.IsNull(__value, "__value");
        Guard.ThrowIf.Argument.IsNull(logger, "logger");
        (_logger,
            __item0,
            __item1,
            __item2,
            __item3,
            __item4,
            __item5) = (logger, (IConcurrentDataCache)__value, (IConcurrentDataCache<BlanketObjectsOfInstanceData>)__value, (IConcurrentDataCacheBase)__value, (IConcurrentDataCacheInternal<BlanketObjectsOfInstanceData>)__value, (IConcurrentDataCacheWithCreation<BlanketObjectsOfInstanceData>)__value, (IConcurrentSimpleDataCache)__value);
        // The subscription is made on __item3, the internal-interface view whose event this
        // wrapper re-exposes; from here on, every DataCacheEntryRequested raised by the wrapped
        // cache reaches the relay method.
        __item3.DataCacheEntryRequested +=
            Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
    }

    /// <summary>
    /// Explicit implementation reached only through an IConcurrentDataCache reference. It forwards
    /// to the non-generic lookup on __item0 and returns that possibly null entry untouched. Both
    /// GetCacheEntryOrNull overloads log the same method name, so their entries cannot be told
    /// apart by name.
    /// </summary>
    IDataCacheEntry? IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.GetCacheEntryOrNull";
        StringBuilder __args = new StringBuilder();
        // The id is formatted with its ToString, and this text is built on every call, whatever
        // level the logger uses, before the Debug call is made.
        __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {(global::Eldeza.ModelsRepository.DataProvider.InstanceId)instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        // The stopwatch starts only after the argument text and the first Debug entry, so
        // formatting and logging time is not counted. ElapsedMilliseconds counts whole
        // milliseconds, so a lookup taking 0.7 ms is logged as 0 and one taking 12.9 ms as 12.
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry? __returnValue = __item0.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            // A missing entry is passed to the logger as a null ReturnValue and returned to the
            // caller as null.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __functionName, (global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry?)__returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Public generic lookup, forwarded through __item1; it returns the typed entry or null exactly
    /// as the wrapped cache gives it.
    /// </summary>
    public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData>? GetCacheEntryOrNull(InstanceId instanceId)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.GetCacheEntryOrNull";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {(global::Eldeza.ModelsRepository.DataProvider.InstanceId)instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData>? __returnValue = __item1.GetCacheEntryOrNull(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __functionName, (global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData>?)__returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards through __item2; the bool result is logged and returned unchanged.
    /// </summary>
    public bool ContainsDataEntry(InstanceId instanceId)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.ContainsDataEntry";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {(global::Eldeza.ModelsRepository.DataProvider.InstanceId)instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            bool __returnValue = __item2.ContainsDataEntry(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __functionName, (bool)__returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards through __item3; since nothing is returned, the success entry carries only the
    /// elapsed time.
    /// </summary>
    public void EnsureCacheEntryCreated(InstanceId id)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.EnsureCacheEntryCreated";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {(global::Eldeza.ModelsRepository.DataProvider.InstanceId)id} ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.EnsureCacheEntryCreated(id);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __functionName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// The id and the data object are both rendered with ToString into the argument text before the
    /// push, so any ToString cost on the data is paid on every call; the entry returned by the
    /// wrapped cache is logged and handed back as is.
    /// </summary>
    public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData> PushData(InstanceId id, Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData dataCache)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.PushData";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {(global::Eldeza.ModelsRepository.DataProvider.InstanceId)id} ");
        __args.Append($"Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData dataCache = {(global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData)dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData> __returnValue = __item3.PushData(id, dataCache);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __functionName, (global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData>)__returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Both the entry and the new data are formatted into the argument text, then passed unchanged
    /// to __item3.
    /// </summary>
    public void UpdateData(IDataCacheEntry<Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData> entry, Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData dataCache)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.UpdateData";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData> entry = {(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData>)entry} ");
        __args.Append($"Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData dataCache = {(global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData)dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.UpdateData(entry, dataCache);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __functionName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// The two ClearData overloads log an identical method name; only the argument text, "entry =
    /// …" here and "id = …" in the id overload, tells them apart.
    /// </summary>
    public void ClearData(IDataCacheEntry<Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData> entry)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.ClearData";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData> entry = {(global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData>)entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(entry);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __functionName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Clears by id rather than by entry object, again through __item3.
    /// </summary>
    public void ClearData(InstanceId id)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.ClearData";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {(global::Eldeza.ModelsRepository.DataProvider.InstanceId)id} ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(id);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __functionName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// The handler and callContext are forwarded unchanged, so the handler's invocations happen
    /// inside the wrapped cache and are not logged one by one; the single elapsed time covers all
    /// of them.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData>> handler, TCallContext callContext)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.ForeachDataBasedOn";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {(global::Eldeza.ModelsRepository.DataProvider.InstanceId)instanceId} ");
        // A delegate formats as its type name, so the log shows the Action type, not which method
        // the handler targets.
        __args.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData>> handler = {(global::System.Action<TCallContext, global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData>>)handler} ");
        // typeof(TCallContext) writes the closed type name where the other arguments show a
        // declared type, and a null callContext formats as empty text.
        __args.Append($"{typeof(TCallContext)} callContext = {(TCallContext)callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            __item3.ForeachDataBasedOn<TCallContext>(instanceId, handler, callContext);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", __functionName, __stopwatch.ElapsedMilliseconds);
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// Forwards through __item4, which is the only member that uses that view; the entry the
    /// wrapped cache finds or adds is logged and returned.
    /// </summary>
    public IDataCacheEntry<Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.GetOrAddDataCacheEntry";
        StringBuilder __args = new StringBuilder();
        __args.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {(global::Eldeza.ModelsRepository.DataProvider.InstanceId)instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
        Stopwatch __stopwatch = Stopwatch.StartNew();
        try
        {
            global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData> __returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
            __stopwatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __functionName, (global::Eldeza.ModelsRepository.DataCache.IDataCacheEntry<global::Eldeza.ModelsRepository.DataCache.BlanketObjectsOfInstanceData>)__returnValue, __stopwatch.ElapsedMilliseconds);
            return __returnValue;
        }
        catch (global::System.Exception __exception)
        {
            _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
            throw;
        }
    }

    /// <summary>
    /// The property getter is wrapped the same way as the methods; it has no arguments, so the
    /// logged argument text is empty. The value is read through __item2, the same view that
    /// ContainsDataEntry uses.
    /// </summary>
    public System.Type DataId
    {
        get
        {
            string __functionName = "Eldeza.ModelsRepository.DataCache.Implementation.ConcurrentBlanketObjectsOfInstanceDataCache.get_DataId";
            StringBuilder __args = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", __functionName, __args.ToString());
            Stopwatch __stopwatch = Stopwatch.StartNew();
            try
            {
                System.Type __returnValue = __item2.DataId;
                __stopwatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", __functionName, (System.Type)__returnValue, __stopwatch.ElapsedMilliseconds);
                return __returnValue;
            }
            catch (global::System.Exception __exception)
            {
                _logger.Warning("{MethodName} throws {@Exception}", __functionName, __exception);
                throw;
            }
        }
    }
}
