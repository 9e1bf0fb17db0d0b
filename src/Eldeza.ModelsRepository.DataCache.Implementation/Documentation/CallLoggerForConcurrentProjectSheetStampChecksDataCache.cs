/*
 * Wraps one cache object for ProjectSheetStampChecksData and forwards each member to it unchanged.
 * Each member first logs the call and its arguments at debug level. After the call it logs the
 * return value, if any, and the elapsed milliseconds. If the call throws, it logs the exception as
 * a warning and rethrows it. The constructor casts the wrapped object once to each of six
 * interfaces and keeps each cast in its own field, so each member calls through the interface it
 * belongs to. The DataCacheEntryRequested event is relayed: a private method subscribed to the
 * wrapped cache's event raises a private event that holds the handlers added to this wrapper.
 */
namespace Eldeza.ModelsRepository.DataCache.Implementation.Documentation;
using System;
using System.Diagnostics;
using System.Text;
using Eldeza.Interceptors;
using Eldeza.ModelsRepository.DataCache.Documentation;
using Eldeza.ModelsRepository.DataProvider;
using Prisarix.Common.Guard;
using Prisarix.Common.Logging;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these forwarding bodies, so stepping into a
/// cache call goes on into the wrapped implementation's code, if it is not also marked, rather than
/// stopping here.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
[InterceptorProxyClass]
internal sealed class CallLoggerForConcurrentProjectSheetStampChecksDataCache : IConcurrentDataCacheInternal<ProjectSheetStampChecksData>, IConcurrentDataCacheWithCreation<ProjectSheetStampChecksData>
{
    /// <summary>
    /// The six __item fields all point to the same object passed to the constructor. Each is typed
    /// to one interface so a forwarded call reaches that interface's member, including explicitly
    /// implemented ones.
    /// </summary>
    private readonly IConcurrentDataCache __item0;
    private readonly IConcurrentDataCache<ProjectSheetStampChecksData> __item1;
    private readonly IConcurrentDataCacheBase __item2;
    private readonly IConcurrentDataCacheInternal<ProjectSheetStampChecksData> __item3;
    private readonly IConcurrentDataCacheWithCreation<ProjectSheetStampChecksData> __item4;
    private readonly IConcurrentSimpleDataCache __item5;
    /// <summary>
    /// Receives every entry and exit line written by this wrapper.
    /// </summary>
    private readonly ILogger _logger;

    /// <summary>
    /// Handlers added here are stored on the private event below and never on the wrapped cache.
    /// The wrapped cache therefore holds only the single subscription made in the constructor, and
    /// this wrapper fans each raise out to its own handlers.
    /// </summary>
    event InitializeDataCacheEventHandler IConcurrentDataCacheInternal<ProjectSheetStampChecksData>.DataCacheEntryRequested
    {
        add
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.add_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            // The handler is formatted through string interpolation. A null value adds no text
            // after "value = ".
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // Adding a null delegate to an event leaves the invocation list unchanged and does
                // not throw, so a null value only produces the log lines.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested += value;
                stopWatch.Stop();
                // ElapsedMilliseconds is a whole number, truncated. A subscription that takes 0.4
                // ms is logged as 0 ms.
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                // A bare throw rethrows the same exception object with its original stack trace,
                // so callers see the failure as if the wrapper were not there.
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
        remove
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.remove_DataCacheEntryRequested";
            var arguments = new StringBuilder();
            arguments.Append($"Eldeza.ModelsRepository.DataCache.Implementation.InitializeDataCacheEventHandler? value = {value} ");
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // Removing a handler that was never added leaves the list unchanged without
                // throwing. Only handlers added through this wrapper can be removed here.
                Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested -= value;
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
    }

    /// <summary>
    /// Holds the handlers added through the explicit event above. It is null while no handler is
    /// attached.
    /// </summary>
    private event InitializeDataCacheEventHandler Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested;

    /// <summary>
    /// This is the single handler the constructor attaches to the wrapped cache. It passes the same
    /// eventArgs object on, and the null-conditional Invoke makes a raise with no local handlers do
    /// nothing. Handlers run one after another on the raising thread. An exception from one of them
    /// stops the remaining handlers and goes back to the wrapped cache's raise without being logged
    /// here.
    /// </summary>
    private void Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested(InitializeDataCacheEventArgs eventArgs)
    {
        Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_DataCacheEntryRequested?.Invoke(eventArgs);
    }

    /// <summary>
    /// Each cast throws InvalidCastException if the object lacks one of the six interfaces, so
    /// construction fails unless the object implements all of them.
    /// </summary>
    internal CallLoggerForConcurrentProjectSheetStampChecksDataCache(object __value, ILogger logger)
    {
        Guard.ThrowIf.Argument.IsNull(__value, nameof(__value));
        Guard.ThrowIf.Argument.IsNull(logger, nameof(logger));
        _logger = logger;
        __item0 = (IConcurrentDataCache)__value;
        __item1 = (IConcurrentDataCache<ProjectSheetStampChecksData>)__value;
        __item2 = (IConcurrentDataCacheBase)__value;
        __item3 = (IConcurrentDataCacheInternal<ProjectSheetStampChecksData>)__value;
        __item4 = (IConcurrentDataCacheWithCreation<ProjectSheetStampChecksData>)__value;
        __item5 = (IConcurrentSimpleDataCache)__value;
        // The subscription is made last, after every field is set, so a raise cannot reach this
        // wrapper half-built. Through this delegate the wrapped cache keeps the wrapper reachable
        // for as long as the cache itself is reachable.
        __item3.DataCacheEntryRequested += Eldeza_ModelsRepository_DataCache_Implementation_IConcurrentDataCacheInternal_InitializeDataCacheEventHandler_DataCacheEntryRequested;
    }

    /// <summary>
    /// This is the explicit implementation of the non-generic interface's method and forwards
    /// through __item0. It logs the same MethodName as the generic overload below, so log lines do
    /// not tell the two apart.
    /// </summary>
    IDataCacheEntry IConcurrentDataCache.GetCacheEntryOrNull(InstanceId instanceId)
    {
        const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.GetCacheEntryOrNull";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        // The argument string is built on every call, whether or not debug output is enabled, so
        // ToString on each argument always runs.
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item0.GetCacheEntryOrNull(instanceId);
            stopWatch.Stop();
            // The returned entry goes into the log line as it is. A null result is logged and
            // returned without any check.
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, stopWatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The public generic overload, forwarded through __item1. Callers holding the class or the
    /// generic interface reach this one rather than the explicit one above.
    /// </summary>
    public IDataCacheEntry<ProjectSheetStampChecksData> GetCacheEntryOrNull(InstanceId instanceId)
    {
        const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.GetCacheEntryOrNull";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item1.GetCacheEntryOrNull(instanceId);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, stopWatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item2. The boolean answer is logged along with the elapsed time.
    /// </summary>
    public bool ContainsDataEntry(InstanceId instanceId)
    {
        const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.ContainsDataEntry";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item2.ContainsDataEntry(instanceId);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, stopWatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item3. It returns nothing, so the exit line carries only the elapsed
    /// time.
    /// </summary>
    public void EnsureCacheEntryCreated(InstanceId id)
    {
        const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.EnsureCacheEntryCreated";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
            __item3.EnsureCacheEntryCreated(id);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Both the id and the data are formatted into the entry log line before the call. The entry
    /// produced by the wrapped cache is logged and returned.
    /// </summary>
    public IDataCacheEntry<ProjectSheetStampChecksData> PushData(InstanceId id, ProjectSheetStampChecksData dataCache)
    {
        const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.PushData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetStampChecksData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item3.PushData(id, dataCache);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, stopWatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Entry and data are passed to __item3 exactly as given. The exit line has no return value.
    /// </summary>
    public void UpdateData(IDataCacheEntry<ProjectSheetStampChecksData> entry, ProjectSheetStampChecksData dataCache)
    {
        const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.UpdateData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetStampChecksData> entry = {entry} ");
        arguments.Append($"Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetStampChecksData dataCache = {dataCache} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
            __item3.UpdateData(entry, dataCache);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// This overload and the one taking an InstanceId share one MethodName, so only the logged
    /// argument text shows which one ran.
    /// </summary>
    public void ClearData(IDataCacheEntry<ProjectSheetStampChecksData> entry)
    {
        const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.ClearData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetStampChecksData> entry = {entry} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(entry);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item3 with the id unchanged.
    /// </summary>
    public void ClearData(InstanceId id)
    {
        const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.ClearData";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId id = {id} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
            __item3.ClearData(id);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// The handler is handed to the wrapped cache as it is, not wrapped. Anything the wrapped cache
    /// does with it is therefore not logged separately, and the elapsed time covers the whole
    /// forwarded call, including any handler runs made during it.
    /// </summary>
    public void ForeachDataBasedOn<TCallContext>(InstanceId instanceId, Action<TCallContext, IDataCacheEntry<ProjectSheetStampChecksData>> handler, TCallContext callContext)
    {
        const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.ForeachDataBasedOn";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        // Interpolating a delegate uses the default ToString, which gives the delegate's type name
        // rather than the method it points to.
        arguments.Append($"System.Action<TCallContext, Eldeza.ModelsRepository.DataCache.IDataCacheEntry<Eldeza.ModelsRepository.DataCache.Documentation.ProjectSheetStampChecksData>> handler = {handler} ");
        // typeof(TCallContext) puts the concrete type argument of this call into the log text
        // before the call context value.
        arguments.Append($"{typeof(TCallContext)} callContext = {callContext} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
            __item3.ForeachDataBasedOn(instanceId, handler, callContext);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns for {ElapsedTime} ms", MethodName, stopWatch.ElapsedMilliseconds);
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Forwarded through __item4, the interface that declares entry creation. The entry returned by
    /// the wrapped cache is logged and passed back.
    /// </summary>
    public IDataCacheEntry<ProjectSheetStampChecksData> GetOrAddDataCacheEntry(InstanceId instanceId)
    {
        const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.GetOrAddDataCacheEntry";
        var arguments = new StringBuilder();
        arguments.Append($"Eldeza.ModelsRepository.DataProvider.InstanceId instanceId = {instanceId} ");
        _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
        var stopWatch = Stopwatch.StartNew();
        try
        {
            var returnValue = __item4.GetOrAddDataCacheEntry(instanceId);
            stopWatch.Stop();
            _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, stopWatch.ElapsedMilliseconds);
            return returnValue;
        }
        catch (Exception ex)
        {
            _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
            throw;
        }
    }

    /// <summary>
    /// Even this property read is logged and timed. Its argument string stays empty, so the entry
    /// line ends right after "is called".
    /// </summary>
    public System.Type DataId
    {
        get
        {
            const string MethodName = "Eldeza.ModelsRepository.DataCache.Implementation.Documentation.ConcurrentProjectSheetStampChecksDataCache.get_DataId";
            var arguments = new StringBuilder();
            _logger.Debug("{MethodName} is called {Arguments}", MethodName, arguments.ToString());
            var stopWatch = Stopwatch.StartNew();
            try
            {
                // Read through __item2 on every access. The wrapper keeps no copy of the value.
                var returnValue = __item2.DataId;
                stopWatch.Stop();
                _logger.Debug("{MethodName} returns {ReturnValue} for {ElapsedTime} ms", MethodName, returnValue, stopWatch.ElapsedMilliseconds);
                return returnValue;
            }
            catch (Exception ex)
            {
                _logger.Warning("{MethodName} throws {@Exception}", MethodName, ex);
                throw;
            }
        }
    }
}
